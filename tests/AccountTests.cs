/*
 * Exercises sign-in and sign-out through the Login page against the test backend. xUnit makes a
 * new instance for each test, and the constructor signs out, starts the backend and clears the
 * screen log, so no account saved by an earlier test sends Launch straight to the menu. SignIn
 * fills the named entries, clicks the button and waits for the loading indicator to be hidden.
 * Each test then checks the current page, the saved settings, the secure login cache or the
 * printed alerts.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using UXDivers.Norvivo.Mirimex;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    public class AccountTests
    {
        public AccountTests()
        {
            AccountService.Instance.SignOut();
            Backend.Start();
            Screen.Clear();
        }

        static Login SignIn(string username, string password)
        {
            Ui.Launch();
            var login = (Login)Ui.Main.CurrentPage;
            login.FindByName<Entry>("txtUsername").Text = username;
            login.FindByName<Entry>("txtPassword").Text = password;
            login.FindByName<Button>("btnLogin").SendClicked();
            Ui.WaitUntil(() => Screen.Text.Contains("loading hidden"));
            return login;
        }

        [Fact]
        public async Task SignInSavesProfileAndShowsMenu()
        {
            SignIn("ana@example.com", "secret1");

            Ui.WaitUntil(() => Ui.Main.CurrentPage is CategoriesListWithIcons);
            Assert.Equal("Ana Silva", CrossSettings.Current.GetValueOrDefault<string>("profileName"));
            Assert.Equal("d1", CrossSettings.Current.GetValueOrDefault<string>("DelegateID"));
            Assert.Equal("Mirimex", CrossSettings.Current.GetValueOrDefault<string>("profileCompany"));
            Assert.True(CrossSettings.Current.GetValueOrDefault<bool>("isDietary"));
            var login = await Akavache.BlobCache.Secure.GetLoginAsync("default");
            Assert.Equal(("ana@example.com", "secret1"), (login.UserName, login.Password));
        }

        [Fact]
        public async Task WrongPasswordAlertsAndStaysOnLogin()
        {
            var login = SignIn("ana@example.com", "wrong");

            Ui.WaitUntil(() => Screen.Text.Contains("alert: Login: The e-mail or password is wrong."));
            Assert.Same(login, Ui.Main.CurrentPage);
            // A failed sign-in must leave ReadyToSignIn false.
            Assert.False(AccountService.Instance.ReadyToSignIn);

            // cleo@example.com has no attendee link, as the account given to Login has none.
            Assert.False(await AccountService.Instance.Login(new UXDivers.Norvivo.Mirimex.Delegate { Username = "ana@example.com", Password = "wrong" }));
            Assert.Null(CrossSettings.Current.GetValueOrDefault<string>("profileName"));
        }

        [Fact]
        public async Task UnreachableBackendAlertsAndStaysOnLogin()
        {
            // Stopping the backend affects only this test, since the next test's constructor
            // starts it again.
            Backend.Stop();

            Assert.False(await AccountService.Instance.Login(new UXDivers.Norvivo.Mirimex.Delegate { Username = "ana@example.com", Password = "secret1" }));
            var login = SignIn("ana@example.com", "secret1");
            Ui.WaitUntil(() => Screen.Text.Contains("alert: Login:"));
            Assert.Same(login, Ui.Main.CurrentPage);
        }

        [Fact]
        public void SavedSignInShowsMenuUntilSignOut()
        {
            SignIn("ben@example.com", "secret2");
            Ui.WaitUntil(() => Ui.Main.CurrentPage is CategoriesListWithIcons);

            // A second launch still shows Login first and only then moves on to the menu, on the
            // strength of the first sign-in.
            Ui.Launch();
            Assert.IsType<Login>(Ui.Main.CurrentPage);
            Ui.WaitUntil(() => Ui.Main.CurrentPage is CategoriesListWithIcons);

            // After SignOut the next launch stays on Login and the DelegateID setting is gone.
            AccountService.Instance.SignOut();
            Ui.Launch();
            Assert.IsType<Login>(Ui.Main.CurrentPage);
            Assert.Null(CrossSettings.Current.GetValueOrDefault<string>("DelegateID"));
        }

        [Fact]
        public void NotRegisteredOpensMailToSupport()
        {
            Ui.Launch();
            var label = ((Login)Ui.Main.CurrentPage).FindByName<Label>("lblEmail");

            ((TapGestureRecognizer)label.GestureRecognizers[0]).SendTapped(label);

            Assert.Contains("open mailto:support@app.example", Screen.Text);
        }
    }
}
