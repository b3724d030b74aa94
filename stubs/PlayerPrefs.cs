// Stand-in for Unity's PlayerPrefs: ints and strings kept in memory, written by Save to a JSON
// file that the next start reads back. The file is playerprefs.json in the working folder, or
// the one that the PLAYERPREFS_FILE environment variable names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
        static Store store;

        /// <summary>The file; setting it reads the stored values from that file at the next call.</summary>
        public static string path
        {
            get { return _path; }
            set { _path = value; store = null; }
        }

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_path)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.strings.Remove(key);
            Data.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data.ints.Remove(key);
            Data.strings[key] = value;
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            File.WriteAllText(_path, JsonSerializer.Serialize(Data));
        }

        /// <summary>Every stored key with its value, for the host to show.</summary>
        public static IEnumerable<string> Describe()
        {
            return Data.ints.Select(p => p.Key + "=" + p.Value).Concat(Data.strings.Select(p => p.Key + "=\"" + p.Value + "\"")).OrderBy(s => s);
        }
    }
}
