using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class App : Application
	{
		public App()
		{
			InitializeComponent();

			MainPage = new NavigationPage(new Login());
		}

		protected override async void OnStart()
		{
			// A saved sign-in that has not expired signs in again and skips the login page.
			if (AccountService.Instance.ReadyToSignIn && await AccountService.Instance.Login())
			{
				ShowMenu();
			}
		}

		public static void ShowMenu()
		{
			Current.MainPage = new NavigationPage(new CategoriesListWithIcons());
		}
	}
}
