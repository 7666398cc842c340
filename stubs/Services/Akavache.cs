// Stand-in for Akavache: the secure and local-machine caches, each a file, with expirations honoured.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;
using Stubs;

namespace Akavache
{
    public static class BlobCache
    {
        /// <summary>
        /// Both caches go through the same kind of FileStore, with no encryption step, unlike
        /// Akavache, whose Secure cache encrypts what it stores.
        /// </summary>
        public static BlobCacheFile Secure { get; } = new BlobCacheFile("secure.json");
        public static BlobCacheFile LocalMachine { get; } = new BlobCacheFile("local.json");
    }

    public class LoginInfo
    {
        public LoginInfo(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }

    public class BlobCacheFile
    {
        readonly FileStore store;

        internal BlobCacheFile(string name)
        {
            store = new FileStore("Akavache", name);
        }

        public IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            store.Update(values => values[key] = new JObject
            {
                ["value"] = value == null ? JValue.CreateNull() : JToken.FromObject(value),
                ["expires"] = absoluteExpiration
            });
            return Observable.Return(Unit.Default);
        }

        public IObservable<T> GetObject<T>(string key)
        {
            var entry = store.Get(key);
            var expires = entry?["expires"]?.ToObject<DateTimeOffset?>();
            if (entry == null || expires <= DateTimeOffset.Now)
                return Observable.Throw<T>(new KeyNotFoundException("The given key '" + key + "' was not present in the cache."));
            return Observable.Return(entry["value"].ToObject<T>());
        }

        public IObservable<Unit> SaveLogin(string user, string password, string host = "default", DateTimeOffset? absoluteExpiration = null)
        {
            return InsertObject("login:" + host, new LoginInfo(user, password), absoluteExpiration);
        }

        public IObservable<LoginInfo> GetLoginAsync(string host = "default")
        {
            return GetObject<LoginInfo>("login:" + host);
        }
    }
}
