/*
 * Keeps a local SQLite copy of the Speaker table in step with the remote mobile service and hands
 * its rows to callers. One shared instance, built when the type is first used, creates the client,
 * defines the table in the store and starts store initialization; reads await that task first.
 * GetSpeakersAsync can push and pull through SyncAsync when asked and online, then reads the local
 * table. SyncAsync passes push conflicts to ResolveConflictsAsync, which decides what happens to
 * each failed operation.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using System.Diagnostics;
using System.Collections.Generic;
using Acr.UserDialogs;

namespace UXDivers.Norvivo.Mirimex
{
	public class SpeakerManager
	{
		/// <summary>
		/// Created eagerly in the static initializer, so the constructor runs once, on first use of
		/// the type.
		/// </summary>
		private static SpeakerManager defaultInstance = new SpeakerManager();

		private MobileServiceClient client;
		private IMobileServiceSyncTable<Speaker> speakerTable;
		private Task initialization;

		private SpeakerManager()
		{
			client = new MobileServiceClient(Keys.ApplicationURL);
			var store = new MobileServiceSQLiteStore("localstore.db");
			store.DefineTable<Speaker>();
			// Initialization is started but not awaited here; the stored task lets callers wait
			// for it later.
			initialization = client.SyncContext.InitializeAsync(store);
			this.speakerTable = client.GetSyncTable<Speaker>();
		}

		public static SpeakerManager DefaultManager {
			get {
				return defaultInstance;
			}
			private set {
				defaultInstance = value;
			}
		}

		public MobileServiceClient CurrentClient {
			get { return client; }
		}

		public bool IsOfflineEnabled
		{
			get { return speakerTable is IMobileServiceSyncTable<Speaker>; }
		}

		public async Task<ObservableCollection<Speaker>> GetSpeakersAsync(bool syncItems = false)
		{

			try
			{
				// The store must be ready before the table is synced or read.
				await initialization;

				// Without a sync request or a connection, the read below only sees what the local
				// store already holds.
				if (syncItems && await ConnectivityService.IsConnected())		
				    await this.SyncAsync(); // sync items in local db to remote table

				// Reads from the local store, sorted by first name and then last name.
				IEnumerable<Speaker> items = await speakerTable
					.OrderBy(item => item.FirstName)
					.ThenBy(item => item.LastName)
					.ToEnumerableAsync();

				return new ObservableCollection<Speaker>(items);
			}
			catch (MobileServiceInvalidOperationException msioe)
			{
				Debug.WriteLine(@"Invalid sync operation: {0}", msioe.Message);
			}
			catch (Exception e)
			{
				Debug.WriteLine(@"Sync error: {0}", e.Message);
			}
			// Every caught exception ends here, so callers must handle a null result rather than
			// an empty collection.
			return null;
		}

 		public async Task SyncAsync()
		{
			 ReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

			try
			{
				// Pushes all pending local operations in the sync context; if this throws, the
				// pull below is skipped.
				await client.SyncContext.PushAsync();

				// The query id names this pull, so the library can track it and fetch only changes
				// on later pulls.
				await this.speakerTable.PullAsync(
					"allSpeakers",
					this.speakerTable.CreateQuery());
			}
			catch (MobileServicePushFailedException exc)
			{
				// Only push failures are caught; a pull failure propagates to the caller, and a
				// push failure without a result resolves nothing.
				if (exc.PushResult != null)
				{
					syncErrors = exc.PushResult.Errors;
				}
			}

			if (syncErrors != null)
			{
				await this.ResolveConflictsAsync(syncErrors);
			}
			
		}

		private async Task ResolveConflictsAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors)
		{
			var errors = syncErrors.GetEnumerator();

			while (errors.MoveNext())
			{
				MobileServiceTableOperationError error = errors.Current;

				// Operations cancelled by the operation itself need no resolution and are left as
				// they are.
				if (error.PushStatus == MobileServicePushStatus.CancelledByOperation)
				    continue;

				// With no server copy, such as a row deleted on the server, there is nothing to
				// compare, and the local operation is dropped as every conflict here is.
				if (error.Result == null)
				{
					await error.CancelAndDiscardItemAsync();
					continue;
				}

				Speaker serverItem = error.Result.ToObject<Speaker>();
				Speaker localItem = error.Item.ToObject<Speaker>();

				if (serverItem.Text == localItem.Text)
				{
					// Items are the same, so ignore the conflict.
					await error.CancelAndDiscardItemAsync();

					continue;
				}

				bool overwrite = false;

				if (overwrite)
				{
					// Update the new item
					error.Item[@"text"] = localItem.Text;
					error.Item[@"version"] = serverItem.Version;

					await error.UpdateOperationAsync(error.Item);
				}
				else
				{
					await error.CancelAndDiscardItemAsync();
				}
			}
		}
	}
}
