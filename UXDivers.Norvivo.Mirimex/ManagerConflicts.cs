/*
 * Gives AgendaManager and MessageManager one shared handler for Azure offline sync errors. Each
 * passes its errors to SyncConflicts, which cancels the pending operation and discards the local
 * item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class AgendaManager
	{
		private Task ResolveConflictsAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors) => SyncConflicts.KeepServerCopiesAsync(syncErrors);
	}

	public partial class MessageManager
	{
		private Task ResolveConflictsAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors) => SyncConflicts.KeepServerCopiesAsync(syncErrors);
	}

	static class SyncConflicts
	{
		/// <summary>
		/// As in SpeakerManager, every conflict keeps the server copy.
		/// </summary>
		public static async Task KeepServerCopiesAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors)
		{
			// Errors whose push was cancelled by an operation are skipped. The rest are handled
			// one at a time, in order, each awaited before the next.
			foreach (var error in syncErrors.Where(e => e.PushStatus != MobileServicePushStatus.CancelledByOperation))
				await error.CancelAndDiscardItemAsync();
		}
	}
}
