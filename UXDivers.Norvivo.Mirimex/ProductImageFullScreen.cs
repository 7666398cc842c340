/*
 * Shows one image, fitted on black and with no navigation bar.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// The image alone; a tap closes the page.
	/// </summary>
	public class ProductImageFullScreen : ContentPage
	{
		public ProductImageFullScreen(ImageSource source)
		{
			BackgroundColor = Color.Black;
			NavigationPage.SetHasNavigationBar(this, false);

			var image = new Image { Source = source, Aspect = Aspect.AspectFit };
			var tap = new TapGestureRecognizer();
			// PopModalAsync removes the top modal page, so this page is expected to have been
			// pushed modally.
			tap.Tapped += async (sender, e) => await Navigation.PopModalAsync();
			image.GestureRecognizers.Add(tap);
			Content = image;
		}
	}
}
