/*
 * Xamarin.Forms page whose whole layout is defined in companion XAML.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class CustomRenderers : ContentPage
    {
        public CustomRenderers()
        {
            // Builds the XAML-declared controls; code using them must run after this.
            InitializeComponent();
        }
    }
}
