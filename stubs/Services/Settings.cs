// Stand-in for Xam.Plugins.Settings: key and value pairs kept in a file.
using System;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;
using Stubs;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool AddOrUpdateValue<T>(string key, T value);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        readonly FileStore store = new FileStore("Plugin.Settings", "settings.json");

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            var value = store.Get(key);
            return value == null ? defaultValue : value.ToObject<T>();
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            // Any value Json.NET can serialize is stored here, while the real plugin rejects types
            // outside its fixed supported set.
            store.Update(values => values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value));
            return true;
        }

        public void Remove(string key)
        {
            store.Update(values => values.Remove(key));
        }
    }
}
