/*
 * Exposes one eagerly built MessageManager through DefaultManager for the MessageInbox table, kept
 * in the local SQLite file and synced with the mobile service. The constructor only starts store
 * initialization; GetMessagesAsync awaits it, runs SyncAsync when asked and connected, then
 * returns the newest messages first.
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
	public partial class MessageManager
	{
		MobileServiceClient client;
		IMobileServiceSyncTable<MessageInbox> messageTable;
		Task initialization;

		static MessageManager defaultInstance = new MessageManager();

		private MessageManager()
		{
			this.client = new MobileServiceClient(
				Keys.ApplicationURL
				);

			//create the sqlitestore
			var store = new MobileServiceSQLiteStore("localstore.db");

			store.DefineTable<MessageInbox>();

			// Not awaited here because constructors cannot be async; GetMessagesAsync waits on
			// this task before touching the table.
			initialization = client.SyncContext.InitializeAsync(store);

			//initializes sync table
			this.messageTable = client.GetSyncTable<MessageInbox>();
		}

		public static MessageManager DefaultManager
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
			// True whenever messageTable is non-null, because the field's declared type already
			// matches the checked type.
			get { return this.messageTable is IMobileServiceSyncTable<MessageInbox>; }
		}

		public async Task<ObservableCollection<MessageInbox>> GetMessagesAsync(bool syncItems = false)
		{
			ObservableCollection<MessageInbox> items;

			try
			{
				// The store must be ready before the table is synced or read.
				await initialization;

				// The connectivity check runs only when syncItems is true, so a plain read makes
				// no network call.
				if (syncItems && await ConnectivityService.IsConnected())
				{
					await this.SyncAsync();
				}

				// With MessageCreated values of 10:00 and 09:00, the 10:00 message comes first in
				// the collection.
				IEnumerable<MessageInbox> messages = await messageTable.OrderByDescending(messageItem => messageItem.MessageCreated).ToEnumerableAsync();
				items = new ObservableCollection<MessageInbox>(messages);
			}
			catch (MobileServiceInvalidOperationException msioe)
			{
				Debug.WriteLine(@"Invalid sync operation: {0}", msioe.Message);
				items = null;
			}
			catch (Exception e)
			{
				Debug.WriteLine(@"Sync error: {0}", e.Message);
				// Returns null instead of throwing, so callers must check for null before binding
				// the result.
				items = null;
			}

			return items;
		}


		public async Task SyncAsync()
		{
			try
			{
				await client.SyncContext.PushAsync();

				await this.messageTable.PullAsync("allMessages", this.messageTable.CreateQuery());
			}
			catch (MobileServicePushFailedException exc)
			{
				if (exc.PushResult != null)
				{
					// Other push failures and any pull exception are not caught here and reach
					// GetMessagesAsync.
					await ResolveConflictsAsync(exc.PushResult.Errors);
				}
			}
		}
	}
}
