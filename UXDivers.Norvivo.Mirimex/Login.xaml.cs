/*
 * Sign-in page: the constructor binds a fresh SignInViewModel, hooks the login button to its
 * sign-in command, hides the navigation bar and makes the support label open a mail link. The
 * sign-up tap returns to a SignUp page directly beneath this one, or else pushes a new one.
 */
using System;
using System.Net.Http;
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class Login : ContentPage
    {
        /// <summary>
        /// Yields null if BindingContext holds anything other than a SignInViewModel.
        /// </summary>
        SignInViewModel ViewModel => BindingContext as SignInViewModel;

        public Login()
        {
            InitializeComponent();
            // Must come before SetupBindings and the ViewModel read below, or the command would be
            // null.
            BindingContext = new SignInViewModel();
            SetupBindings();
            NavigationPage.SetHasNavigationBar(this, false);
            btnLogin.Command =  ViewModel.SignInUserCommand;

            lblEmail.Text = "To experience the art of X-Change email " + Environment.NewLine + "support@app.example for log in details";
            var tap = new TapGestureRecognizer();
            tap.Command = new Command(() =>
            {
                Device.OpenUri(new Uri("mailto:support@app.example"));
            });
            lblEmail.GestureRecognizers.Add(tap); 
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the hardware back press, so this page cannot be left that
            // way.
            return true;
        }
        public async void OnSignupStackTapped(object sender, EventArgs e)
        {
            // Popping rather than pushing keeps Login and SignUp from piling up when users switch
            // back and forth.
            if (IsPageInNavigationStack<SignUp>(this.Navigation))
            {
                await this.Navigation.PopAsync();
            }
            else
            {
                var page = new SignUp();
                await Navigation.PushAsync(page);
            }
        }

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }
       

        public static bool IsPageInNavigationStack<TPage>(INavigation navigation) where TPage : Page
        {
            // E.g. stack [SignUp, Login]: count 2, index 0 is SignUp, so true.
            if (navigation.NavigationStack.Count > 1)
            {
                var page = navigation.NavigationStack[navigation.NavigationStack.Count - 2];
                if (page is TPage)
                {
                    return true;
                }
            }
            return false;
        }

       
        private void SetupBindings()
        {
            // Paths resolve against the view model set as BindingContext.
            this.txtUsername.SetBinding(Entry.TextProperty, "Username");
            this.txtPassword.SetBinding(Entry.TextProperty, "Password");
        }
    }
}
