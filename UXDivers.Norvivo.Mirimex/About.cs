/*
 * Xamarin.Forms page whose constructor only builds its declared UI.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class About : ContentPage
	{
		public About()
		{
            // Controls are unavailable until this runs.
            InitializeComponent();
		}
	}
}
