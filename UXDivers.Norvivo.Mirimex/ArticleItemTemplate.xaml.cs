/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
    public partial class ArticleItemTemplate : ContentView
    {
        public ArticleItemTemplate()
        {
            // Loads the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
