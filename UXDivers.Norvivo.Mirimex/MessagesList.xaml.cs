/*
 * Shows the messages held in MessageData.MessageList, which loadData fills before the list is
 * bound. The constructor loads only when the shared MessageManager reports offline support.
 * Pull-to-refresh reruns that load with syncing on, and tapping a row opens a detail page for that
 * message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

//  cloud provider
using Microsoft.WindowsAzure.MobileServices;

using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class MessagesList : ContentPage
	{
		MessageManager manager;

		public MessagesList ()
		{
			InitializeComponent ();
			manager = MessageManager.DefaultManager;

			if(manager.IsOfflineEnabled)
			{
				RefreshItems (true, true);
			}
		}

		async Task RefreshItems (bool showActivityIndicator, bool syncItems)
		{
			await loadData (syncItems);
			listViewMessages.ItemsSource = MessageData.MessageList;

		}

		public async Task loadData( bool syncitems){

			DialogService.ShowLoading();

			// The busy indicator is hidden only when the load reports completion; the loading
			// dialog is hidden either way, even if the load throws.
			try {
				bool isComplete = await MessageData.LoadData (syncitems);
				if (isComplete) {
					this.BusyIndicator.IsVisible = false;
					this.BusyIndicator.IsRunning = false;
				}
			} finally {
				DialogService.HideLoading();
			}
		}


		public void OnItemTapped(object sender, EventArgs e)
		{
			var lv = sender as ListView;
			// The tapped message is read from SelectedItem, not from the event args.
			var item = (Message)lv.SelectedItem;

			var page =  new MessagesDetail(new List<Message>{ item });

			Navigation.PushAsync(page);
		}


		public async void OnRefreshing(object sender, EventArgs e)
		{
			var list = (ListView)sender;
			Exception error = null;
			try
			{
				await RefreshItems(false, true);
			}
			catch (Exception ex)
			{
				error = ex;
			}
			finally
			{
				// The half-second pause and EndRefresh run even when the refresh throws, so the
				// spinner always stops before any error alert appears.
				await Task.Delay(500);
				list.EndRefresh();
			}

			if (error != null)
			{
				await DisplayAlert(Keys.SyncErrorTitle, error.Message, Keys.OK);
			}
		}

		public void animateIn(View uiElement) {
			animateItem (uiElement, 10500);
		}

		void animateItem(View uiElement, uint duration) {

			uiElement.RotateYTo (99, duration, Easing.SinInOut);

		}

	}


}
