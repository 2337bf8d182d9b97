// Stand-in for the Unity engine's PlayerPrefs: the keys are kept in a file so progress outlives a
// restart. PLAYERPREFS_PATH names the file; by default playerprefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
        // Each value is kept with its kind: i, f or s
        static readonly Dictionary<string, string> keys = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', out string v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's', out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i" + value);
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s" + value);

        public static void DeleteAll()
        {
            keys.Clear();
            Save();
        }

        static bool Get(string key, char kind, out string value)
        {
            value = keys.TryGetValue(key, out string kept) && kept[0] == kind ? kept.Substring(1) : null;
            return value != null;
        }

        static void Set(string key, string value)
        {
            keys[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(path, keys.Select(p => p.Key + "\t" + p.Value));
    }
}
