using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class SpeakerList : ContentPage
	{
		SpeakerManager manager;
		public SpeakerList()
		{
			InitializeComponent();

			manager = SpeakerManager.DefaultManager;
		
			// Only loads at construction when offline sync is on; otherwise the list stays empty
			// until the user pulls to refresh.
			if(manager.IsOfflineEnabled){
				RefreshItems(true, true);
			}
		}

		async Task RefreshItems(bool showActivityIndicator, bool syncItems)
		{
			await loadData(syncItems);

			// Reassigns the shared static collection, which LoadData clears and refills in place.
			listViewMessages.ItemsSource = SpeakersData.SpeakersList;
		}

		public async Task loadData(bool syncItems)
		{
			if (await SpeakersData.LoadData(syncItems))
			{
				// LoadData only ever returns true; a failed sync or query leaves the list empty.
				BusyIndicator.IsVisible = false;
				BusyIndicator.IsRunning = false;
			}
		}

		public void OnMore(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			DisplayAlert("More Context Action", item.CommandParameter + " more context action", "OK");
		}

		public void OnItemTapped(object sender, EventArgs e)
		{
			var view = sender as ListView;
			// Reads SelectedItem rather than the tapped item from the event arguments; the detail
			// page gets a one-item list.
			var message = (Message)view.SelectedItem;
			var page = new MessagesDetail(new List<Message>() { message });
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
				// stop the spinner after awhile, else it would seem like nothing happened
				// because you are pulling down a list already refreshed with new items
				await Task.Delay(500);
				list.EndRefresh();
			}

			// The alert waits until the spinner has stopped, so it never shows over a running
			// refresh.
			if (error != null)
			{
				await DisplayAlert(Keys.SyncErrorTitle, error.Message, Keys.OK);
			}
		}


		public void animateIn(View uiElement)
		{
			animateItem(uiElement, 10500);
		}

		void animateItem(View uiElement, uint duration)
		{
			uiElement.RotateYTo(99, duration, Easing.SinInOut);
		}
	}
}
