/*
 * A content view whose whole layout comes from its markup.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class BrandBlock : ContentView
	{
		public BrandBlock()
		{
			InitializeComponent();
		}
	}
}
