/*
 * Code-behind for a Xamarin.Forms view whose layout and content come from its XAML.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ChatRightMessageItemTemplate : ContentView
	{
		public ChatRightMessageItemTemplate()
		{
			InitializeComponent();
		}
	}
}
