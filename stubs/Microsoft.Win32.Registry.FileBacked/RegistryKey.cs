// Stand-in for the Windows registry (Microsoft.Win32.RegistryKey) on net10, whose framework copy throws off Windows:
// the called members keep their keys and values in registry.json, in the folder named by AUDITANALYTICS_REGISTRY_DIR
// (default: <common application data>/Obnevio/Registry), shared by every process on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace Microsoft.Win32
{
    public enum RegistryHive
    {
        LocalMachine = unchecked((int)0x80000002),
    }

    public enum RegistryView
    {
        Registry64 = 0x200,
    }

    public sealed class RegistryKey : IDisposable
    {
        private readonly string name;

        private RegistryKey(string name)
        {
            this.name = name;
        }

        private static string StoreFile => Path.Combine(
            Environment.GetEnvironmentVariable("AUDITANALYTICS_REGISTRY_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obnevio", "Registry"),
            "registry.json");

        public static RegistryKey OpenBaseKey(RegistryHive hKey, RegistryView view) => new RegistryKey(hKey.ToString());

        /// <summary>
        /// Null when neither the key nor any key below it was created.
        /// </summary>
        public RegistryKey OpenSubKey(string name)
        {
            var path = SubPath(name);
            return Use(keys => keys.Keys.Any(k => k.Equals(path, StringComparison.OrdinalIgnoreCase) || k.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase)))
                ? new RegistryKey(path) : null;
        }

        public RegistryKey CreateSubKey(string subkey)
        {
            var path = SubPath(subkey);
            Use(keys => keys.TryAdd(path, new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)));
            return new RegistryKey(path);
        }

        public object GetValue(string name) => Use(keys => keys.TryGetValue(this.name, out var values) && values.TryGetValue(name, out var value) ? value : null);

        /// <summary>
        /// Values are kept as their invariant text, the way callers read them back with ToString.
        /// </summary>
        public void SetValue(string name, object value) => Use(keys =>
        {
            if (!keys.TryGetValue(this.name, out var values))
            {
                keys[this.name] = values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            return values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        });

        public string[] GetValueNames() => Use(keys => keys.TryGetValue(name, out var values) ? values.Keys.ToArray() : new string[0]);

        public void Dispose()
        {
        }

        private string SubPath(string subkey) => name + "\\" + subkey.Trim('\\');

        /// <summary>
        /// Runs the action on the stored keys while holding the file exclusively, then writes them back; another
        /// process holding it makes this wait and retry.
        /// </summary>
        private static T Use<T>(Func<Dictionary<string, Dictionary<string, string>>, T> action)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    using var stream = new FileStream(StoreFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                    var stored = stream.Length == 0 ? new Dictionary<string, Dictionary<string, string>>() : JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(stream);
                    var keys = stored.ToDictionary(k => k.Key, k => new Dictionary<string, string>(k.Value, StringComparer.OrdinalIgnoreCase), StringComparer.OrdinalIgnoreCase);
                    var result = action(keys);
                    stream.SetLength(0);
                    JsonSerializer.Serialize(stream, keys);
                    return result;
                }
                catch (IOException) when (attempt < 100)
                {
                    Thread.Sleep(20);
                }
            }
        }
    }
}
