// Shared by the Akavache and Plugin.Settings stand-ins: a JSON object kept in a file under the user's
// local application data folder, so that its values outlast the process.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    class FileStore
    {
        readonly string path;
        readonly object gate = new object();

        public FileStore(string folder, string name)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), folder);
            Directory.CreateDirectory(dir);
            path = Path.Combine(dir, name);
        }

        public JToken Get(string key)
        {
            lock (gate)
                return Load()[key];
        }

        public void Update(Action<JObject> change)
        {
            lock (gate)
            {
                var values = Load();
                change(values);
                File.WriteAllText(path, values.ToString());
            }
        }

        JObject Load() => File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
    }
}
