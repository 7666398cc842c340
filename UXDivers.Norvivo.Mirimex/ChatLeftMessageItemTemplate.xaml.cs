/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its paired XAML.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ChatLeftMessageItemTemplate : ContentView
	{
		public ChatLeftMessageItemTemplate()
		{
			InitializeComponent();
		}
	}
}
