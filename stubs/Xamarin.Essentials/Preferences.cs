// Stand-in for Xamarin.Essentials Preferences: the registry's package has no implementation for
// this machine (its netstandard build throws). Values are kept in a file in the phone's data
// folder, which the phone stand-in sets through DataFolder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Small named values that outlive the app, one "key=value" line each (both escaped) in
    /// preferences.txt.
    /// </summary>
    public static class Preferences
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// The folder holding the preferences file, set by the host.
        /// </summary>
        public static string DataFolder { get; set; }

        private static string FilePath => Path.Combine(DataFolder, "preferences.txt");

        public static void Remove(string key)
        {
            lock (_lock)
            {
                var values = Load();
                if (values.Remove(key))
                    Save(values);
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, s => s);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue, s => int.Parse(s, CultureInfo.InvariantCulture));

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, bool value) => Write(key, value.ToString());

        private static T Read<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (_lock)
                return Load().TryGetValue(key, out var text) ? parse(text) : defaultValue;
        }

        /// <summary>
        /// Stores the value; a null string removes the key.
        /// </summary>
        private static void Write(string key, string value)
        {
            lock (_lock)
            {
                var values = Load();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Save(values);
            }
        }

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(FilePath))
                return values;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
            }
            return values;
        }

        private static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(DataFolder);
            File.WriteAllLines(FilePath, values.Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)));
        }
    }
}
