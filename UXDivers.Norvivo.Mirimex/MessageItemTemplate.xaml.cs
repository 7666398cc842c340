/*
 * Constructing this view loads its layout from the paired XAML, which is compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MessageItemTemplate : ContentView
	{
		public MessageItemTemplate ()
		{
			InitializeComponent ();
		}
	}
}
