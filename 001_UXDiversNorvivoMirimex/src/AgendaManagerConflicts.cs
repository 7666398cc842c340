using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class AgendaManager
	{
		private async Task ResolveConflictsAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors)
		{
			foreach (MobileServiceTableOperationError error in syncErrors)
			{
				if (error.PushStatus == MobileServicePushStatus.CancelledByOperation)
					continue;

				// The server copy always wins.
				await error.CancelAndDiscardItemAsync();
			}
		}
	}
}
