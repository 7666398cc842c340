/*
 * A navigation bar view; InitializeComponent builds all of it from markup.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class CustomNavBar : ContentView
	{
		public CustomNavBar()
		{
			InitializeComponent();
		}
	}
}
