/*
 * Loads the page's XAML layout, then hides the bar a hosting NavigationPage would otherwise show.
 */
using Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class CustomNavBarPage : ContentPage
	{
		public CustomNavBarPage ()
		{
			InitializeComponent();

			//hide the NavBar
			NavigationPage.SetHasNavigationBar(this, false);
		}

	}
}
