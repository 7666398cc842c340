/*
 * Checks the Android head of the app. The tests cover what the first launch shows and registers,
 * how beacon messages become notifications that reopen the app with an alert, and how the custom
 * renderers style labels, editors, search bars, table headers and text cells. Each test signs out
 * and clears the screen log first, so Launch starts on Login. Show pushes a page holding a view
 * and returns the renderer the platform made for it.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using UXDivers.Norvivo.Mirimex;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using FormsColor = Xamarin.Forms.Color;

namespace Tests
{
    public class HeadTests
    {
        public HeadTests()
        {
            AccountService.Instance.SignOut();
            Screen.Clear();
        }

        [Fact]
        public void LaunchShowsLoginFirstAndRegistersForPush()
        {
            Ui.Launch();

            // Only the first printed page line is checked, so a later move to another page does
            // not fail the test.
            Assert.StartsWith("page: Login", Screen.Text.Split('\n').First(l => l.StartsWith("page:")));
            Assert.IsType<Login>(Ui.Main.CurrentPage);
            Assert.Contains("push registration: sender id " + Keys.AndroidSenderID, Screen.Text);
        }

        [Fact]
        public void BeaconPostsNotificationThatOpensAnAlert()
        {
            var activity = Ui.Launch();

            MessagingCenter.Send((App)Application.Current, "Beacon", "Visit stand B12");

            var manager = (NotificationManager)activity.GetSystemService(Context.NotificationService);
            var notification = manager.Shown[1];
            Assert.Equal("Visit stand B12", notification.ContentText);
            Assert.Equal("Visit stand B12", notification.ContentIntent.Intent.GetStringExtra("param"));

            // A second beacon before the first notification is opened.
            MessagingCenter.Send((App)Application.Current, "Beacon", "Talk in Hall A");
            // Index 1 is read again after the second beacon, so the entry there must now carry the
            // newer text and not the first.
            notification = manager.Shown[1];
            Assert.Equal("Talk in Hall A", notification.ContentIntent.Intent.GetStringExtra("param"));

            // Relaunching with the notification's intent hands its param extra to the app, which
            // shows it as an alert.
            Ui.Launch(notification.ContentIntent.Intent);
            Assert.Contains("alert: X-change: Talk in Hall A", Screen.Text);
        }

        static T Show<T>(View view) where T : class, IVisualElementRenderer
        {
            Ui.Main.PushAsync(new ContentPage { Content = new StackLayout { Children = { view } } });
            return (T)Platform.GetRenderer(view);
        }

        [Fact]
        public void FontAwesomeLabelsGetTheAssetTypeface()
        {
            Ui.Launch();
            var icon = new Label { Text = "\uf004", FontFamily = FontAwesome.FontName };
            Assert.Equal(NorvivoLabelRenderer.FontAwesomeFile, Show<NorvivoLabelRenderer>(icon).Control.Typeface.Asset);

            var mixed = new Label { FormattedText = new FormattedString { Spans = { new Span { Text = "\uf004 ", FontFamily = FontAwesome.FontName }, new Span { Text = "22" } } } };
            var text = (SpannableStringBuilder)Show<NorvivoLabelRenderer>(mixed).Control.TextFormatted;
            var typefaces = text.Spans.Where(s => s.Item1 is TypefaceSpan).ToList();
            Assert.Equal("\uf004 22", text.ToString());
            Assert.Single(typefaces);
            // The icon span covers the glyph and the space after it, characters 0 to 2, and not
            // the digits.
            Assert.Equal((0, 2), (typefaces[0].Item2, typefaces[0].Item3));
            // A label without the icon font gets no typeface from the renderer.
            Assert.Null(Show<NorvivoLabelRenderer>(new Label { Text = "plain" }).Control.Typeface);
        }

        [Fact]
        public void EditorAndSearchBarAreTintedBelowApi21Only()
        {
            Ui.Launch();
            try
            {
                // Kitkat is below API 21, so the editor and the search plate get an accent color
                // filter, while at Lollipop the editor gets none.
                Build.VERSION.SdkInt = BuildVersionCodes.Kitkat;
                var accent = ColorCache.AccentColor.ToAndroid();
                Assert.Equal(accent, Show<NorvivoEditorRenderer>(new Editor()).Control.Background.ColorFilter.Item1);
                var search = Show<NorvivoSearchBarRenderer>(new SearchBar()).Control;
                var plate = search.FindViewById(search.Context.Resources.GetIdentifier("android:id/search_plate", null, null));
                Assert.Equal(accent, plate.Background.ColorFilter.Item1);

                Build.VERSION.SdkInt = BuildVersionCodes.Lollipop;
                Assert.Null(Show<NorvivoEditorRenderer>(new Editor()).Control.Background.ColorFilter);
            }
            finally
            {
                // SdkInt is static, so it is put back to Lollipop even when an assertion fails,
                // keeping later tests off the pre-21 path.
                Build.VERSION.SdkInt = BuildVersionCodes.Lollipop;
            }
        }

        [Fact]
        public void TableViewHeaderTakesHeaderFooterTextColor()
        {
            Ui.Launch();
            var table = new TableView { Root = new TableRoot { new TableSection("Sessions") { new SwitchCell { Text = "Remind me" } } } };
            TableViewProperties.SetHeaderFooterTextColor(table, FormsColor.Red);

            var header = (LinearLayout)Show<NorvivoTableViewRenderer>(table).Control.GetChildAt(0);
            // The title TextView sits at a fixed nesting inside the header's first child, and the
            // header's second child has its background colored with the same value.
            var title = (TextView)((LinearLayout)((LinearLayout)header.GetChildAt(0)).GetChildAt(1)).GetChildAt(0);
            Assert.Equal("Sessions", title.Text);
            Assert.Equal(FormsColor.Red.ToAndroid(), title.TextColor);
            Assert.Equal(FormsColor.Red.ToAndroid(), ((ColorDrawable)header.GetChildAt(1).Background).Color);
        }

        [Fact]
        public void TextCellsTakeListViewItemTextColor()
        {
            var menu = Ui.LaunchMenu();
            Ui.Tap(Ui.List(menu), 0);

            var row = Ui.Rows(Ui.List(Ui.Main.CurrentPage)).First();
            var view = (BaseCellView)Platform.GetCellView(row);
            // The row's default main text color must come from the ListViewItemTextColor
            // application resource.
            Assert.Equal((FormsColor)Application.Current.Resources["ListViewItemTextColor"], view.DefaultMainTextColor);
        }
    }
}
