/*
 * Keeps one shared manager for the MessageInbox table stored in a local SQLite file and synced
 * with the mobile service. The constructor starts store setup without waiting, and GetAgendasAsync
 * waits for it, optionally calls SyncAsync, then reads the local rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Plugin.Connectivity;
using System.Diagnostics;

namespace UXDivers.Norvivo.Mirimex
{
	public partial class AgendaManager
	{
		MobileServiceClient client;
		IMobileServiceSyncTable<Agenda> agendaTable;
		Task initialization;

		/// <summary>
		/// Created eagerly on first use of the class, so DefaultManager always returns an instance
		/// that is already built.
		/// </summary>
		static AgendaManager defaultInstance = new AgendaManager();

		private AgendaManager()
		{
			this.client = new MobileServiceClient(
				Keys.ApplicationURL
				);

			//create the sqlitestore
			var store = new MobileServiceSQLiteStore("localstore.db");

			store.DefineTable<Agenda>();

			// Kept as a task because a constructor cannot await; the read path awaits it first.
			initialization = client.SyncContext.InitializeAsync(store);

			//initializes sync table
			this.agendaTable = client.GetSyncTable<Agenda>();
		}

		public static AgendaManager DefaultManager
		{
			get { return defaultInstance; }
			private set { defaultInstance = value; }
		}

		public MobileServiceClient CurrentClient
		{
			get { return client; }
		}

		public bool IsOfflineEnabled
		{
			get { return this.agendaTable is IMobileServiceSyncTable<Agenda>; }
		}

		public async Task<ObservableCollection<Agenda>> GetAgendasAsync(bool syncItems = false)
		{
			ObservableCollection<Agenda> items;

			try
			{
				// The store must be ready before the table is synced or read.
				await initialization;

				if (syncItems && await ConnectivityService.IsConnected())
				{
					await this.SyncAsync();
				}

				// Reads only the local store, earliest StartDateTime first, with SortOrder
				// breaking ties between agendas that start together.
				IEnumerable<Agenda> agendas = await agendaTable.OrderBy(item => item.StartDateTime).ThenBy(item => item.SortOrder).ToEnumerableAsync();
				items = new ObservableCollection<Agenda>(agendas);
			}
			catch (MobileServiceInvalidOperationException msioe)
			{
				Debug.WriteLine(@"Invalid sync operation: {0}", msioe.Message);
				// On any failure, including a pull error thrown by SyncAsync, callers get null
				// rather than an empty collection.
				items = null;
			}
			catch (Exception e)
			{
				Debug.WriteLine(@"Sync error: {0}", e.Message);
				items = null;
			}

			return items;
		}

		public async Task SyncAsync()
		{
			try
			{
				await client.SyncContext.PushAsync();

				// The pull runs after the push; the query id lets the library fetch only rows
				// changed since the last pull made under that id.
				await this.agendaTable.PullAsync("allAgendas", this.agendaTable.CreateQuery());
			}
			catch (MobileServicePushFailedException exc)
			{
				if (exc.PushResult != null)
				{
					await ResolveConflictsAsync(exc.PushResult.Errors);
				}
			}
		}
	}
}
