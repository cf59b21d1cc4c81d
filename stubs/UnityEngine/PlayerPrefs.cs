// Stand-in for UnityEngine.PlayerPrefs (the Unity engine is not available here): key=value lines
// in a text file whose path the host sets.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string path = "prefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> load()
        {
            return values ??= File.Exists(path)
                ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Substring(l.IndexOf('=') + 1))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => load().ContainsKey(key);

        public static string GetString(string key) => load().TryGetValue(key, out string v) ? v : "";

        public static void SetString(string key, string value) => load()[key] = value;

        public static void Save() => File.WriteAllLines(path, load().Select(p => p.Key + "=" + p.Value));
    }
}
