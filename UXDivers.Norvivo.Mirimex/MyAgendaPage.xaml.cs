/*
 * Lists the MyAgendaManager entries, syncing when the page is built and on each pull-to-refresh,
 * then hides the busy indicator.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class MyAgendaPage : ContentPage
	{
		public MyAgendaPage()
		{
			InitializeComponent();

			// Not awaited, so the constructor returns while the sync is still running.
			RefreshItems(true);
		}

		async Task RefreshItems(bool syncItems)
		{
			listViewMyAgenda.ItemsSource = await MyAgendaManager.DefaultManager.GetMyAgendasAsync(syncItems);
			BusyIndicator.IsVisible = false;
			BusyIndicator.IsRunning = false;
		}

		public async void OnRefreshing(object sender, EventArgs e)
		{
			await RefreshItems(true);
			((ListView)sender).EndRefresh();
		}
	}
}
