/*
 * Fills the chat page from the sample messages, building one left- or right-aligned view per
 * message and adding each view in list order.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class ChatMessagesList : ContentPage
	{
		public ChatMessagesList ()
		{
			InitializeComponent ();
			SetupChat ();
		}

		public void SetupChat ()
		{
			var Messages = SampleData.ChatMessagesList;
			// The first message's sender counts as the active user, so the list needs at least one
			// message.
			var ActiveUser = SampleData.ChatMessagesList [0].From;

			for (var i = 0; i < Messages.Count; i++) {
				View ChatMessageView; 
				// The active user's messages use the left template, and everyone else's use the
				// right.
				if (Messages[i].From != ActiveUser) {
					ChatMessageView = new ChatRightMessageItemTemplate ();
				} else {
					ChatMessageView = new ChatLeftMessageItemTemplate ();
				}

				ChatMessageView.BindingContext = Messages [i];
				ChatMessagesListView.Children.Add (ChatMessageView);
			}
		}
	}

}
