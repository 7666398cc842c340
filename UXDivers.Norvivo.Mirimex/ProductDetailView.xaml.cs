/*
 * Binds the page to the first sample product and opens a tapped image full screen as a modal page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ProductItemView : ContentPage
	{
		public ProductItemView()
		{
			InitializeComponent();
			this.BindingContext = SampleData.Products [0];
		}

		async void OnImageTapped (object sender, EventArgs e)
		{
			var fullScreenImage = new ProductImageFullScreen ((sender as Image).Source);
			// The NavigationPage wrapper gives the modal its own navigation bar and stack.
			await Navigation.PushModalAsync (new NavigationPage (fullScreenImage));
		}
	}
}
