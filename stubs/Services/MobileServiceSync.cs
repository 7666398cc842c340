// Stand-in for Microsoft.Azure.Mobile.Client's offline sync and Microsoft.Azure.Mobile.Client.SQLiteStore:
// each defined table's rows are kept as JSON in a real SQLite file, upserted by id on a pull.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
    public interface IMobileServiceSyncContext
    {
        Task InitializeAsync(MobileServiceSQLiteStore store);
        Task PushAsync();
    }

    public interface IMobileServiceSyncTable<T> : IMobileServiceTableQuery<T>
    {
        IMobileServiceTableQuery<T> CreateQuery();
        Task PullAsync(string queryId, IMobileServiceTableQuery<T> query);
    }

    class MobileServiceSyncContext : IMobileServiceSyncContext
    {
        internal MobileServiceSQLiteStore Store { get; private set; }

        /// <summary>
        /// Creates the tables before it returns, so a read that follows without awaiting finds them.
        /// </summary>
        public Task InitializeAsync(MobileServiceSQLiteStore store)
        {
            store.CreateTables();
            Store = store;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Nothing in the app writes to a sync table, so there is never anything to push.
        /// </summary>
        public Task PushAsync() => Task.CompletedTask;
    }

    class MobileServiceSyncTable<T> : IMobileServiceSyncTable<T>
    {
        readonly MobileServiceClient client;
        readonly MobileServiceSyncContext context;

        public MobileServiceSyncTable(MobileServiceClient client, MobileServiceSyncContext context)
        {
            this.client = client;
            this.context = context;
        }

        public IMobileServiceTableQuery<T> CreateQuery() => new MobileServiceTableQuery<T>(ReadAsync, rows => rows);

        Task<IEnumerable<T>> ReadAsync()
        {
            return Task.FromResult(context.Store.Read(typeof(T).Name).Select(JsonConvert.DeserializeObject<T>));
        }

        /// <summary>
        /// The queryId and query arguments are ignored here, and every pull fetches the whole
        /// server table and upserts each row by id, while the real sync table pushes pending
        /// changes first, filters the pull by the query and uses the queryId for incremental sync.
        /// </summary>
        public async Task PullAsync(string queryId, IMobileServiceTableQuery<T> query)
        {
            var rows = await new MobileServiceTableQuery<T>(client.FetchAsync<T>, r => r).ToListAsync().ConfigureAwait(false);
            foreach (var row in rows)
            {
                var json = JObject.FromObject(row);
                context.Store.Upsert(typeof(T).Name, (string)json[MobileServiceSystemColumns.Id], json.ToString(Formatting.None));
            }
        }

        public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate) => CreateQuery().Where(predicate);
        public IMobileServiceTableQuery<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector) => CreateQuery().OrderBy(keySelector);
        public IMobileServiceTableQuery<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector) => CreateQuery().OrderByDescending(keySelector);
        public IMobileServiceTableQuery<T> ThenBy<TKey>(Expression<Func<T, TKey>> keySelector) => CreateQuery().ThenBy(keySelector);
        public Task<List<T>> ToListAsync() => CreateQuery().ToListAsync();
        public Task<IEnumerable<T>> ToEnumerableAsync() => CreateQuery().ToEnumerableAsync();
    }

    public enum MobileServicePushStatus
    {
        Complete,
        CancelledByOperation,
        CancelledByNetworkError,
        CancelledByAuthenticationError,
        InternalError
    }
}

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServicePushFailedException : InvalidOperationException
    {
        public MobileServicePushFailedException(MobileServicePushCompletionResult pushResult) : base("Push operation has failed.")
        {
            PushResult = pushResult;
        }

        public MobileServicePushCompletionResult PushResult { get; }
    }

    public class MobileServicePushCompletionResult
    {
        public MobileServicePushCompletionResult(IList<MobileServiceTableOperationError> errors)
        {
            Errors = new ReadOnlyCollection<MobileServiceTableOperationError>(errors);
        }

        public ReadOnlyCollection<MobileServiceTableOperationError> Errors { get; }
    }

    /// <summary>
    /// A failed push of one queued operation: the local item, the server's copy, and how it ended.
    /// </summary>
    public class MobileServiceTableOperationError
    {
        public MobileServiceTableOperationError(HttpStatusCode? status, MobileServicePushStatus pushStatus, JObject item, JObject result)
        {
            Status = status;
            PushStatus = pushStatus;
            Item = item;
            Result = result;
        }

        public HttpStatusCode? Status { get; }
        public MobileServicePushStatus PushStatus { get; }
        public JObject Item { get; private set; }
        public JObject Result { get; }
        public bool Handled { get; private set; }

        /// <summary>
        /// Here this only marks the error handled, while the real method also removes the queued
        /// operation and discards the local item.
        /// </summary>
        public Task CancelAndDiscardItemAsync()
        {
            Handled = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only the Item property changes here, while the real method updates the queued operation
        /// in the local store.
        /// </summary>
        public Task UpdateOperationAsync(JObject item)
        {
            Item = item;
            Handled = true;
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.WindowsAzure.MobileServices.SQLiteStore
{
    public class MobileServiceSQLiteStore
    {
        readonly string connectionString;
        readonly List<string> tables = new List<string>();

        /// <summary>
        /// A relative path is taken under the user's local application data folder.
        /// </summary>
        public MobileServiceSQLiteStore(string fileName)
        {
            var path = Path.IsPathRooted(fileName)
                ? fileName
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            connectionString = new SqliteConnectionStringBuilder { DataSource = path }.ToString();
        }

        public void DefineTable<T>()
        {
            tables.Add(typeof(T).Name);
        }

        internal void CreateTables()
        {
            foreach (var table in tables)
                Execute("CREATE TABLE IF NOT EXISTS \"" + table + "\" (id TEXT PRIMARY KEY, json TEXT NOT NULL)", null, null);
        }

        internal void Upsert(string table, string id, string json)
        {
            Execute("INSERT INTO \"" + table + "\" (id, json) VALUES ($id, $json) ON CONFLICT(id) DO UPDATE SET json = excluded.json", id, json);
        }

        internal List<string> Read(string table)
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "SELECT json FROM \"" + table + "\"";
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rows.Add(reader.GetString(0));
                }
                return rows;
            }
        }

        void Execute(string sql, string id, string json)
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                command.Parameters.AddWithValue("$id", (object)id ?? DBNull.Value);
                command.Parameters.AddWithValue("$json", (object)json ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}
