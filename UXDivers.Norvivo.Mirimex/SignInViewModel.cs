/*
 * Backs the sign-in form. The command sends the entered username and password to AccountService
 * while a loading dialog shows, then opens the menu or shows an alert.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public class SignInViewModel
	{
		public SignInViewModel()
		{
			SignInUserCommand = new Command(async () => await SignInUser());
		}

		public string Username { get; set; }
		public string Password { get; set; }
		public ICommand SignInUserCommand { get; }

		async Task SignInUser()
		{
			DialogService.ShowLoading();
			bool signedIn = await AccountService.Instance.Login(new Delegate { Username = Username, Password = Password });
			DialogService.HideLoading();

			// Login reports false when no delegate has this e-mail and password.
			if (signedIn && AccountService.Instance.ReadyToSignIn)
			{
				App.ShowMenu();
			}
			else
			{
				await Application.Current.MainPage.DisplayAlert("Login", "The e-mail or password is wrong.", Keys.OK);
			}
		}
	}
}
