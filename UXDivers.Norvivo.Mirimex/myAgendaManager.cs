/*
 * Keeps a local SQLite copy of the myAgenda table in step with the remote mobile service and
 * returns the rows for the current user. A shared instance built on first use sets up its own
 * client and store on the same database file name, then starts initialization, which reads await.
 * GetMyAgendasAsync may sync via SyncAsync when asked and online, then filters the local table by
 * a user id kept in app settings. Push conflicts go to ResolveConflictsAsync, which handles each
 * failed operation in turn.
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
	public class MyAgendaManager
	{
		private static MyAgendaManager defaultInstance = new MyAgendaManager();

		private MobileServiceClient client;
		private IMobileServiceSyncTable<myAgenda> myagendaTable;
		private Task initialization;

		private MyAgendaManager()
		{
			client = new MobileServiceClient(Keys.ApplicationURL);
			var store = new MobileServiceSQLiteStore("localstore.db");
			store.DefineTable<myAgenda>();
			// The initialize task is kept, and awaited before the table is used.
			initialization = client.SyncContext.InitializeAsync(store);
			this.myagendaTable = client.GetSyncTable<myAgenda>();
		}

		public static MyAgendaManager DefaultManager {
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
			get { return myagendaTable is IMobileServiceSyncTable<myAgenda>; }
		}

		public async Task<ObservableCollection<myAgenda>> GetMyAgendasAsync(bool syncItems = false)
		{

			try
			{
				await initialization;

				if (syncItems && await ConnectivityService.IsConnected())		
				    await this.SyncAsync(); // sync items in local db to remote table

				// The id comes from the "DelegateID" setting; if it is absent, the default value
				// is used as the filter.
				var userid = Plugin.Settings.CrossSettings.Current.GetValueOrDefault<string>("DelegateID");

				// Only rows whose UserID matches are returned, in the store's own order.
				IEnumerable<myAgenda> items = await myagendaTable
					.Where(item => item.UserID == userid)
					.ToEnumerableAsync();

				return new ObservableCollection<myAgenda>(items);
			}
			catch (MobileServiceInvalidOperationException msioe)
			{
				Debug.WriteLine(@"Invalid sync operation: {0}", msioe.Message);
			}
			catch (Exception e)
			{
				Debug.WriteLine(@"Sync error: {0}", e.Message);
			}
			// Any caught exception leads here, so a null return means the read or sync failed.
			return null;
		}

 		public async Task SyncAsync()
		{
			 ReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

			try
			{
				await client.SyncContext.PushAsync();

				// The named query lets later pulls fetch only rows changed since the last one.
				await this.myagendaTable.PullAsync(
					"allMyAgendas",
					this.myagendaTable.CreateQuery());
			}
			catch (MobileServicePushFailedException exc)
			{
				// A pull failure is not caught and reaches GetMyAgendasAsync, which logs it and
				// returns null.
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

				if (error.PushStatus == MobileServicePushStatus.CancelledByOperation)
				    continue;

				// With no server copy, such as a row deleted on the server, there is nothing to
				// compare, and the local operation is dropped as every conflict here is.
				if (error.Result == null)
				{
					await error.CancelAndDiscardItemAsync();
					continue;
				}

				myAgenda serverItem = error.Result.ToObject<myAgenda>();
				myAgenda localItem = error.Item.ToObject<myAgenda>();


				// Subtracts the server timestamp from the local one; for example, a local copy
				// modified 61 days after the server copy gives 61 > 60 and is discarded here,
				// while a 10-day gap falls through to the branch below.
				if ((localItem.Modified - serverItem.Modified).TotalDays > 60)
				{
					//it's a old discard local item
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
