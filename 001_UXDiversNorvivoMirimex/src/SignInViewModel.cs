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

			// A wrong password ends in a delegate with no id, which leaves ReadyToSignIn false.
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
