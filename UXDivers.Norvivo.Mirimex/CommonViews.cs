/*
 * A Xamarin.Forms page whose views are declared in its XAML markup.
 */
using UXDivers.Norvivo.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

//Resharper disable All
namespace UXDivers.Norvivo.Mirimex
{
	public partial class CommonViews : ContentPage
	{
		public CommonViews()
		{
			// Builds the XAML-declared views.
			InitializeComponent();
		}
	}
}
