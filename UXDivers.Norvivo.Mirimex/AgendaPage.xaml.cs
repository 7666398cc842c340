/*
 * Lists the AgendaManager entries, syncing when the page is built and on each pull-to-refresh,
 * then hides the busy indicator.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class AgendaPage : ContentPage
	{
		public AgendaPage()
		{
			InitializeComponent();

			RefreshItems(true);
		}

		async Task RefreshItems(bool syncItems)
		{
			listViewAgenda.ItemsSource = await AgendaManager.DefaultManager.GetAgendasAsync(syncItems);
			BusyIndicator.IsVisible = false;
			BusyIndicator.IsRunning = false;
		}

		public async void OnRefreshing(object sender, EventArgs e)
		{
			// EndRefresh waits for the sync, so the pull spinner stays until the new list is set.
			await RefreshItems(true);
			((ListView)sender).EndRefresh();
		}
	}
}
