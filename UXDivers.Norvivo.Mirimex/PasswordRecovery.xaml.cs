using UXDivers.Norvivo.Shared;

using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class PasswordRecovery : ContentPage
	{
		public PasswordRecovery()
		{
			InitializeComponent();

			// The header row draws its own close icon, so the navigation bar is hidden.
			NavigationPage.SetHasNavigationBar(this, false);
		}

		/// <summary>
		/// When Close button is clicked, pop the page from modal stack
		/// </summary>
		async void OnCloseButtonClicked(object sender, System.EventArgs args)
		{
			// Assumes the page was pushed modally; popping a non-modal page would fail.
			await Navigation.PopModalAsync();
		}
	}
}
