using Microsoft.WindowsAzure.MobileServices;
using System;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using Xamarin;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace UXDivers.Norvivo.Mirimex
{
	public class ExhibitorManager
	{
		// Holds the singleton ExhibitorManager
		private static ExhibitorManager defaultInstance = new ExhibitorManager();

		// Default manager to access operations
		public static ExhibitorManager DefaultManager
		{
			get { return defaultInstance; }
			private set { defaultInstance = value; }
		}

		// Mobile Service client
		private MobileServiceClient client;

		// Sync Table
		private IMobileServiceSyncTable<Exhibitor> exhibitorTable;

		// Completes when the local store is ready
		private Task initialization;

		// Private constructor to ensure singleton
		private ExhibitorManager()
		{
			// Initialize mobile client
			client = new MobileServiceClient(Keys.ApplicationURL);

			// Create a local sqlite database that represents MobileTables synchronized locally.
			var store = new MobileServiceSQLiteStore("localstore.db");
			store.DefineTable<Exhibitor>();

			// Initializes the SyncContext using the default 
			// IMobileServiceSyncHandler.
			initialization = this.client.SyncContext.InitializeAsync(store);

			// Gets a reference to the sync table
			exhibitorTable = client.GetSyncTable<Exhibitor>();
		}

		// Shortcut to the MobileServiceClient  
		public MobileServiceClient CurrentClient {
			get { 
				return client; 
			}
		}

		// Indicates if the sync table is available
		public bool IsOfflineEnabled {
			get { return exhibitorTable != null; }
		}

		// Returns all exhibitors
		public async Task<ObservableCollection<Exhibitor>> GetExhibitorsAsync(bool syncItems = false)
		{
			try {
				await initialization;

				// Sync runs only when asked and connected; otherwise the local copy is read as it
				// stands.
				if (syncItems && await ConnectivityService.IsConnected())
					await this.SyncAsync();

				// The sync table sorts by name before the query runs.
				var itemsQuery = exhibitorTable.OrderBy(item => item.ExhibitorName);

				var items = await itemsQuery.ToEnumerableAsync ();

				return new ObservableCollection<Exhibitor>(items);
			} catch (MobileServiceInvalidOperationException) {
			} catch (Exception e) {
			}

			// Any failure, including a failed sync, gives null rather than an empty collection, so
			// callers must check for null.
			return null;
		}

		// Synchronizes data locally
		public async Task SyncAsync()
		{
			MobileServicePushFailedException pushException = null;
			try {
				// Push pending changes
				await this.client.SyncContext.PushAsync();

				// Fetch new items from the server. This generates delta requests
				await exhibitorTable.PullAsync("allExhibitors", exhibitorTable.CreateQuery());
			} catch (MobileServicePushFailedException ex) {
				// Only push failures are caught here, and they skip the pull; any other exception
				// reaches the caller.
				pushException = ex;
			}

			// Resolve conflicts, if any have occurred
			if (pushException != null && pushException.PushResult != null) {
				// PushResult.Errors lists each failed operation; only 409 conflicts are handled
				// below, other statuses are left as they are.
				await ResolveConflictsAsync (pushException.PushResult.Errors);
			}
		}

		// Handle conflicts
		async Task ResolveConflictsAsync(ReadOnlyCollection<MobileServiceTableOperationError> syncErrors)
		{
			foreach (MobileServiceTableOperationError error in syncErrors) {
				Debug.WriteLine (error.Item [MobileServiceSystemColumns.Id]);

				// Server sends back a 409 http code when there is a conflict
				if (error.Status == HttpStatusCode.Conflict) {
					// Item text from the local operation
					var localItem = error.Item.ToObject<Exhibitor> ();

					// item text from the remote object
					var serverItem = error.Result.ToObject<Exhibitor> ();

					// if the server item is not done, but the client item is done,
					// this must have happened while offline. Update the item to have
					// the client values and try again.
					if (!serverItem.IsVisited) {
						// Copying the server's version makes the retried update match the server's
						// current row, so the local values win instead of conflicting again.
						localItem.Version = serverItem.Version;
						// Replaces the queued operation's item, so the next push sends the local
						// copy; a server item already marked visited keeps its conflict
						// unresolved.
						await error.UpdateOperationAsync (JObject.FromObject (localItem));
					}
				}
			}
		}
	}
}
