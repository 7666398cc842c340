/*
 * Code-behind for a grid item view; InitializeComponent loads its XAML layout.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ProductGridItemTemplate : ContentView
	{
		public ProductGridItemTemplate()
		{
			InitializeComponent();
		}
	}
}
