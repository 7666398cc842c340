/*
 * Xamarin.Forms content view whose layout comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class CommentItemTemplate : ContentView
    {
        public CommentItemTemplate()
        {
            // Builds the XAML-declared elements; must run before they are used.
            InitializeComponent();
        }
    }
}
