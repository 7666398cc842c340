// Stand-in for Microsoft.Azure.Mobile.Client: the client, its online tables and the query that the
// managers build. Rows come from GET {url}tables/{TypeName} as a JSON array; predicates and orderings
// are the project's own expressions, applied to the rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Newtonsoft.Json;

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServiceClient
    {
        readonly HttpClient http;
        readonly string url;

        public MobileServiceClient(string url) : this(url, new HttpMessageHandler[0])
        {
        }

        public MobileServiceClient(string url, params HttpMessageHandler[] handlers)
        {
            this.url = url.EndsWith("/") ? url : url + "/";
            http = new HttpClient(Chain(handlers)) { Timeout = TimeSpan.FromSeconds(10) };
            SyncContext = new MobileServiceSyncContext();
        }

        public IMobileServiceSyncContext SyncContext { get; }

        public IMobileServiceTable<T> GetTable<T>()
        {
            // Every table query here downloads the whole table and applies Where and the orderings
            // to the rows in memory, while the real client sends them to the server as an OData
            // query.
            return new MobileServiceTableQuery<T>(FetchAsync<T>, rows => rows);
        }

        public IMobileServiceSyncTable<T> GetSyncTable<T>()
        {
            return new MobileServiceSyncTable<T>(this, (MobileServiceSyncContext)SyncContext);
        }

        internal async Task<IEnumerable<T>> FetchAsync<T>()
        {
            HttpResponseMessage response;
            try
            {
                // The request never carries a query string, so no filter or ordering reaches the
                // server in this stub.
                response = await http.GetAsync(url + "tables/" + typeof(T).Name).ConfigureAwait(false);
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                throw new MobileServiceInvalidOperationException(e.Message, e);
            }
            if (!response.IsSuccessStatusCode)
                throw new MobileServiceInvalidOperationException("The request could not be completed. (" + response.ReasonPhrase + ")", null);
            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<List<T>>(json);
        }

        static HttpMessageHandler Chain(HttpMessageHandler[] handlers)
        {
            HttpMessageHandler inner = new HttpClientHandler();
            for (int i = handlers.Length - 1; i >= 0; i--)
            {
                if (handlers[i] is DelegatingHandler delegating)
                {
                    delegating.InnerHandler = inner;
                    inner = delegating;
                }
                else
                {
                    inner = handlers[i];
                }
            }
            return inner;
        }
    }

    public interface IMobileServiceTableQuery<T>
    {
        IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
        IMobileServiceTableQuery<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector);
        IMobileServiceTableQuery<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector);
        IMobileServiceTableQuery<T> ThenBy<TKey>(Expression<Func<T, TKey>> keySelector);
        Task<List<T>> ToListAsync();
        Task<IEnumerable<T>> ToEnumerableAsync();
    }

    public interface IMobileServiceTable<T> : IMobileServiceTableQuery<T>
    {
    }

    /// <summary>
    /// A source of rows and the shape that the caller's expressions give them.
    /// </summary>
    class MobileServiceTableQuery<T> : IMobileServiceTable<T>
    {
        readonly Func<Task<IEnumerable<T>>> source;
        readonly Func<IQueryable<T>, IQueryable<T>> shape;

        public MobileServiceTableQuery(Func<Task<IEnumerable<T>>> source, Func<IQueryable<T>, IQueryable<T>> shape)
        {
            this.source = source;
            this.shape = shape;
        }

        IMobileServiceTableQuery<T> Then(Func<IQueryable<T>, IQueryable<T>> next)
        {
            return new MobileServiceTableQuery<T>(source, rows => next(shape(rows)));
        }

        public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate) => Then(rows => rows.Where(predicate));
        public IMobileServiceTableQuery<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector) => Then(rows => rows.OrderBy(keySelector));
        public IMobileServiceTableQuery<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector) => Then(rows => rows.OrderByDescending(keySelector));
        public IMobileServiceTableQuery<T> ThenBy<TKey>(Expression<Func<T, TKey>> keySelector) => Then(rows => ((IOrderedQueryable<T>)rows).ThenBy(keySelector));

        public async Task<List<T>> ToListAsync()
        {
            var rows = await source().ConfigureAwait(false);
            return shape(rows.AsQueryable()).ToList();
        }

        public async Task<IEnumerable<T>> ToEnumerableAsync() => await ToListAsync().ConfigureAwait(false);
    }

    public class MobileServiceInvalidOperationException : InvalidOperationException
    {
        public MobileServiceInvalidOperationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public static class MobileServiceSystemColumns
    {
        public const string Id = "id";
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class VersionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UpdatedAtAttribute : Attribute
    {
    }

    public static class CurrentPlatform
    {
        /// <summary>
        /// The real client loads its platform assembly here; this one needs nothing.
        /// </summary>
        public static void Init()
        {
        }
    }
}
