/*
 * Shows and hides the Acr.UserDialogs loading indicator through its shared instance.
 */
using Acr.UserDialogs;

namespace UXDivers.Norvivo.Mirimex
{
	public static class DialogService
	{
		public static void ShowLoading()
		{
			UserDialogs.Instance.ShowLoading();
		}

		public static void HideLoading()
		{
			UserDialogs.Instance.HideLoading();
		}
	}
}
