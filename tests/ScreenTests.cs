/*
 * Drives the sample app end to end through the Ui helpers, opening each screen as a user would
 * from the menu and checking what it shows and how it reacts to taps, clicks and typed text. xUnit
 * builds a new instance for each test, so the constructor runs before every test. Because
 * Backend.Start returns early once the server is up, only the first test pays for starting it.
 * Every test relaunches through Ui.Open or Ui.LaunchMenu, so no test depends on where another left
 * the navigation stacks.
 */
using System.Linq;
using UXDivers.Norvivo.Mirimex;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// Clearing the captured output here means Screen.Text assertions see only what the current
        /// test printed.
        /// </summary>
        public ScreenTests()
        {
            Backend.Start();
            Screen.Clear();
        }

        [Fact]
        public void MenuListsCategoriesAndEveryEntryOpensItsPage()
        {
            // Skip(1) drops the first label of each row, so the expected sequence is each
            // category's name followed by its screen count, row after row.
            var menu = Ui.List(Ui.LaunchMenu());
            Assert.Equal(new[] { "Conference", "7 screens", "Articles", "3 screens", "Navigation", "6 screens", "Theme", "2 screens" },
                Ui.Rows(menu).SelectMany(r => Ui.Texts(r).Skip(1)));

            // Each sample gets a fresh launch through Ui.Open, so a modal left open by one sample
            // cannot hide the menu from the next.
            foreach (var category in SamplesDefinition.SamplesCategoryList)
            {
                foreach (var sample in category.SamplesList)
                {
                    var page = Ui.Open(category.Name, sample.Name);
                    Assert.IsType(sample.PageType, page);
                    // A modal sample must be on the modal stack, and a pushed one must not be.
                    Assert.Equal(sample.IsModal, Ui.Main.Navigation.ModalStack.Contains(page));
                }
            }
        }

        [Theory]
        [InlineData("Categories Flat")]
        [InlineData("Categories With Images")]
        public void CategoryListVariantsOpenACategory(string variant)
        {
            var list = Ui.List(Ui.Open("Navigation", variant));
            // The second label of each row holds the category name.
            Assert.Equal(new[] { "Conference", "Articles", "Navigation", "Theme" }, Ui.Rows(list).Select(r => Ui.Texts(r)[1]));

            // Row index 1 is "Articles", so the opened category page should carry that title.
            Ui.Tap(list, 1);
            Ui.WaitUntil(() => Ui.Main.CurrentPage is SamplesListFromCategory);
            Assert.Equal("Articles", Ui.Main.CurrentPage.Title);
        }

        [Fact]
        public void ArticlesFeedOpensArticleWithComments()
        {
            var list = Ui.List(Ui.Open("Articles", "Articles Feed"));
            // Rows are compared through their binding contexts, so order and count must match
            // SampleData.Posts exactly.
            Assert.Equal(SampleData.Posts.Select(p => p.Title), Ui.Rows(list).Select(r => ((Post)r.BindingContext).Title));

            // Tapping row 1 opens the second post, which is why Posts[1].Quote is expected.
            Ui.Tap(list, 1);
            Ui.WaitUntil(() => Ui.Main.CurrentPage is ArticleView);
            var texts = Ui.Texts(Ui.Main.CurrentPage);
            Assert.Contains(SampleData.Posts[1].Quote, texts);
            Assert.Contains(SampleData.Comments[0].Body, texts);
            // Every comment should get one CommentItemTemplate.
            Assert.Equal(SampleData.Comments.Count, Ui.Main.CurrentPage.LogicalChildren().OfType<CommentItemTemplate>().Count());
        }

        [Fact]
        public void ProductImageOpensFullScreenAndATapClosesIt()
        {
            var page = Ui.Open("Articles", "Product Detail");
            Assert.Contains(SampleData.Products[0].Name, Ui.Texts(page));

            // The first Image in the tree is taken, and its first gesture recognizer must be a
            // TapGestureRecognizer or the cast throws.
            var image = Ui.Find<Image>(page);
            ((TapGestureRecognizer)image.GestureRecognizers[0]).SendTapped(image);
            // Top looks through a modal NavigationPage wrapper, so this sees the full-screen page
            // itself.
            Ui.WaitUntil(() => Ui.Top is ProductImageFullScreen);

            var full = Ui.Find<Image>(Ui.Top);
            // Both images must point at the same file.
            Assert.Equal(((FileImageSource)image.Source).File, ((FileImageSource)full.Source).File);
            ((TapGestureRecognizer)full.GestureRecognizers[0]).SendTapped(full);
            Ui.WaitUntil(() => Ui.Main.Navigation.ModalStack.Count == 0);
        }

        [Fact]
        public void ChatPutsFirstSenderOnTheLeft()
        {
            // The bubbles are the children of a StackLayout, one per message, not ListView rows.
            var bubbles = ((StackLayout)Ui.Open("Articles", "Chat Messages").FindByName("ChatMessagesListView")).Children;

            Assert.Equal(SampleData.ChatMessagesList.Count, bubbles.Count);
            // A message from the first message's sender must use the left template, and any other
            // sender's must not.
            Assert.All(bubbles, b => Assert.Equal(((Message)b.BindingContext).From == SampleData.ChatMessagesList[0].From, b is ChatLeftMessageItemTemplate));
            // This guards against a pass where every message shares one sender.
            Assert.Contains(bubbles, b => b is ChatRightMessageItemTemplate);
        }

        [Theory]
        [InlineData("Walkthrough")]
        [InlineData("Walkthrough Variant")]
        public void WalkthroughNextAdvancesAndFinishCloses(string screen)
        {
            // The cast throws if the screen is not a CarouselPage.
            var carousel = (CarouselPage)Ui.Open("Navigation", screen);

            // Each step checks that the carousel shows the expected child, then clicks that page's
            // only button. Single throws on zero or several buttons. With three children, the
            // first two clicks advance, and the third is expected to close the modal.
            for (int step = 0; step < carousel.Children.Count; step++)
            {
                Assert.Same(carousel.Children[step], carousel.CurrentPage);
                carousel.CurrentPage.LogicalChildren().OfType<Button>().Single().SendClicked();
            }

            Ui.WaitUntil(() => Ui.Main.Navigation.ModalStack.Count == 0);
            // The last page's button must read "Finish!".
            Assert.Equal("Finish!", Ui.Find<Button>(carousel.Children.Last()).Text);
        }

        [Fact]
        public void PasswordRecoveryValidatesEmailAndCloses()
        {
            var page = Ui.Open("Navigation", "Password Recovery");
            var entry = Ui.Find<Entry>(page);
            // The error label is matched by its exact text, surrounding spaces included. If none
            // matches, Find returns null and the next assertion throws.
            var error = Ui.Find<Label>(page, l => l.Text == " Please enter a valid e-mail ");

            // These assertions come right after each assignment with no wait, so validation must
            // run on the Text change itself.
            entry.Text = "not an address";
            Assert.True(error.IsVisible);
            entry.Text = "ana@example.com";
            Assert.False(error.IsVisible);

            // The close control is the first label that carries any gesture recognizer.
            var close = Ui.Find<Label>(page, l => l.GestureRecognizers.Count > 0);
            Assert.Equal("\uf00d", close.Text);
            ((TapGestureRecognizer)close.GestureRecognizers[0]).SendTapped(close);
            Ui.WaitUntil(() => Ui.Main.Navigation.ModalStack.Count == 0);
        }

        [Fact]
        public void ContactUsLinksOpenMailAndPhone()
        {
            var page = Ui.Open("Conference", "Contact Us");

            // Each tap is expected to print an "open" line with its mailto or tel URI into the
            // captured output.
            foreach (var name in new[] { "lblFirstEmail", "lblFirstCell", "lblSecondEmail", "lblSecondCell" })
            {
                var label = page.FindByName<Label>(name);
                ((TapGestureRecognizer)label.GestureRecognizers[0]).SendTapped(label);
            }

            Assert.Contains("open mailto:conference@events.example", Screen.Text);
            Assert.Contains("open tel:0835550101", Screen.Text);
            Assert.Contains("open mailto:john.sample@vendor.example", Screen.Text);
            Assert.Contains("open tel:0825550102", Screen.Text);
        }

        [Fact]
        public void ShowcasePagesOpenWithTheirResources()
        {
            var about = Ui.Open("Conference", "About");
            Assert.Equal("About", about.Title);
            // The WebView must load the site URL from Keys.
            Assert.Equal(Keys.WebsiteURL, ((UrlWebViewSource)Ui.Find<WebView>(about).Source).Url);

            var common = Ui.Open("Theme", "Common Views");
            Assert.Contains("Custom NavBar", Ui.Texts(common));
            Assert.Contains("7+", Ui.Texts(Ui.Find<Badge>(common)));
            Assert.Contains("X-Change", Ui.Texts(common));

            var renderers = Ui.Open("Theme", "Custom Renderers");
            // Four CircleImage views are expected anywhere in the page's tree.
            Assert.Equal(4, renderers.LogicalChildren().OfType<CircleImage>().Count());
            Assert.Contains(" Please enter required information ", Ui.Texts(renderers));

            Assert.Contains("Custom NavBar", Ui.Texts(Ui.Open("Navigation", "Custom Nav Bar")));
            // The leading spaces are part of the expected output line.
            Assert.Contains("  label: Custom NavBar", Screen.Text);
        }
    }
}
