/*
 * Opens each Conference screen through the UI and checks the rows loaded from the test backend
 * and, when it is down, from the offline store. Loaded waits until a list has rows, and
 * PullToRefresh waits until refreshing ends. Several tests clear a static data list before
 * refreshing, to show that the rows come back from a new fetch. The constructor only starts the
 * backend and clears the screen log, so each test that needs a DelegateID sets it itself.
 */
using System;
using System.IO;
using System.Linq;
using Plugin.Settings;
using UXDivers.Norvivo.Mirimex;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class ConferenceTests
    {
        public ConferenceTests()
        {
            Backend.Start();
            Screen.Clear();
        }

        static ListView Loaded(Page page)
        {
            var list = Ui.List(page);
            Ui.WaitUntil(() => list.ItemsSource != null && Ui.Rows(list).Count > 0);
            return list;
        }

        static void PullToRefresh(ListView list)
        {
            list.BeginRefresh();
            Ui.WaitUntil(() => !list.IsRefreshing);
        }

        [Fact]
        public void AgendaListsSessionsByStartTimeThenSortOrder()
        {
            var rows = Ui.Rows(Loaded(Ui.Open("Conference", "Agenda")));

            Assert.Equal(new[] { "Opening keynote", "Panel: The year ahead", "Lunch" }, rows.Select(r => ((Agenda)r.BindingContext).Title));
            var keynote = (StackLayout)((ViewCell)rows[0]).View;
            var time = (Label)keynote.Children[0];
            Assert.True(time.IsVisible);
            // The expected time is built from the UTC start and converted to local time, so the
            // assertion holds in any time zone.
            Assert.Equal(new DateTime(2026, 3, 10, 9, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("HH:mm"), time.Text);
            Assert.Equal(Color.FromHex("#E8F5E9"), keynote.BackgroundColor);
            Assert.Equal(Color.FromHex("#1B5E20"), time.TextColor);
            var panel = (StackLayout)((ViewCell)rows[1]).View;
            // The second row hides its time label and keeps the default colors, unlike the
            // highlighted first row.
            Assert.False(panel.Children[0].IsVisible);
            Assert.Equal(Color.Default, panel.BackgroundColor);
            Assert.Equal(Color.Accent, ((Label)panel.Children[1]).TextColor);
        }

        [Fact]
        public void MyAgendaListsOnlyTheSignedInDelegatesRows()
        {
            CrossSettings.Current.AddOrUpdateValue("DelegateID", "d1");

            var rows = Ui.Rows(Loaded(Ui.Open("Conference", "My Agenda")));

            // The ids are sorted before the comparison, so the order the screen uses does not
            // matter here.
            Assert.Equal(new[] { "m1", "m3" }, rows.Select(r => ((myAgenda)r.BindingContext).id).OrderBy(id => id));
        }

        [Fact]
        public void GuestSpeakersShowNamesAndBiosOpenDetailAndRefresh()
        {
            var page = Ui.Open("Conference", "Guest Speakers");
            var list = Loaded(page);

            Assert.Equal(new[] { "Jonas Berg", "Maria Lopez" }, Ui.Rows(list).Select(r => ((Message)r.BindingContext).From.Name));
            Assert.Contains("Jonas designs mobile apps for events.", Ui.Texts(Ui.Rows(list)[0]));
            Assert.Equal(Keys.SpeakerProfileimage + "s1", ((Message)Ui.Rows(list)[0].BindingContext).From.Avatar);

            // With the static list cleared, the two rows after the refresh can only come from a
            // new fetch and not from the first load.
            SpeakersData.SpeakersList.Clear();
            PullToRefresh(list);
            Assert.Equal(2, Ui.Rows(list).Count);
            Assert.False(Ui.Find<ActivityIndicator>(page).IsVisible);

            Ui.Tap(list, 1);
            var detail = (MessagesDetail)Ui.Main.CurrentPage;
            Assert.Contains("Maria leads engineering at a logistics start-up.", Ui.Texts(Ui.Rows(Ui.List(detail))[0]));
        }

        [Fact]
        public void ExhibitorsAreListedByNameWithLogosAndOpenArticles()
        {
            var list = Loaded(Ui.Open("Conference", "Exhibitors"));

            var posts = Ui.Rows(list).Select(r => (Post)r.BindingContext).ToList();
            Assert.Equal(new[] { "Acme Audio", "Zenith Displays" }, posts.Select(p => p.Title));
            Assert.Equal(Keys.ExhibitorLogoimage + "e1", posts[0].BackgroundImage);

            ExhibitorData.myPosts.Clear();
            PullToRefresh(list);
            Assert.Equal(2, ExhibitorData.myPosts.Count);

            Ui.Tap(list, 0);
            Ui.WaitUntil(() => Ui.Main.CurrentPage is ArticleView);
            Assert.Contains("Sound systems for halls of every size.", Ui.Texts(Ui.Main.CurrentPage));
        }

        [Fact]
        public void NotificationsAreNewestFirstWithRelativeDates()
        {
            var list = Loaded(Ui.Open("Conference", "Notifications"));

            var messages = Ui.Rows(list).Select(r => (Message)r.BindingContext).ToList();
            Assert.Equal(new[] { "Room change", "Welcome" }, messages.Select(m => m.Title));
            Assert.All(messages, m => Assert.EndsWith(" ago", m.When));

            MessageData.MessageList.Clear();
            PullToRefresh(list);
            Assert.Equal(2, Ui.Rows(list).Count);

            Ui.Tap(list, 0);
            var detail = Ui.List((MessagesDetail)Ui.Main.CurrentPage);
            Assert.Contains("The panel moves to Hall B.", Ui.Texts(Ui.Rows(detail)[0]));

            Ui.Tap(detail, 0);
            // Tapping the row in the detail list returns to the notifications list.
            Ui.WaitUntil(() => Ui.Main.CurrentPage is MessagesList);
        }

        [Fact]
        public void ListsAreEmptyWhenTheServerFails()
        {
            // The backend is restarted on a new empty temporary folder, and each list must still
            // get an ItemsSource, only with no rows.
            var empty = Directory.CreateTempSubdirectory().FullName;
            Backend.Stop();
            Backend.Start(empty);
            try
            {
                foreach (var screen in new[] { "Guest Speakers", "Exhibitors", "Notifications" })
                {
                    var list = Ui.List(Ui.Open("Conference", screen));
                    Ui.WaitUntil(() => list.ItemsSource != null);
                    Assert.Empty(Ui.Rows(list));
                }
            }
            finally
            {
                // The default backend is started again so that later tests find their data, and
                // Directory.Delete without recursion needs the folder to be empty still.
                Backend.Stop();
                Directory.Delete(empty);
                Backend.Start();
            }
        }

        [Fact]
        public void OfflineListsShowWhatTheLastSyncStored()
        {
            CrossSettings.Current.AddOrUpdateValue("DelegateID", "d2");
            var screens = new[] { "Agenda", "My Agenda", "Guest Speakers", "Exhibitors", "Notifications" };
            // The online pass opens every screen once, so the last sync has stored its rows before
            // the backend is stopped.
            var online = screens.Select(s => Ui.Rows(Loaded(Ui.Open("Conference", s))).Count).ToList();

            Backend.Stop();
            try
            {
                var offline = screens.Select(s => Ui.Rows(Loaded(Ui.Open("Conference", s))).Count).ToList();
                Assert.Equal(online, offline);
                // With DelegateID d2 the counts are 3 agenda rows, 1 My Agenda row, and 2 each of
                // speakers, exhibitors and notifications.
                Assert.Equal(new[] { 3, 1, 2, 2, 2 }, offline);
            }
            finally
            {
                Backend.Start();
            }
        }
    }
}
