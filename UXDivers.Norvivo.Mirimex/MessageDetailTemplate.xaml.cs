/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is parsed at runtime, not
 * precompiled.
 */
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MessageDetailTemplate : ContentView
    {
        public MessageDetailTemplate()
        {
            // Builds the view's children from its XAML markup before anything uses them.
            InitializeComponent();
        }
    }
}
