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
			var list = (ListView)sender;
			Exception error = null;
			try
			{
				await RefreshItems(true);
			}
			catch (Exception ex)
			{
				error = ex;
			}
			finally
			{
				list.EndRefresh();
			}

			if (error != null)
			{
				await DisplayAlert(Keys.SyncErrorTitle, error.Message, Keys.OK);
			}
		}
	}
}
