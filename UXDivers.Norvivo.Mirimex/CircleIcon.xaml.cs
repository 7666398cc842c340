/*
 * A content view built only from its markup by InitializeComponent.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class CircleIcon : ContentView
	{
		public CircleIcon()
		{
			InitializeComponent();
		}
	}
}
