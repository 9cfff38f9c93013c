// Stands in for Unity's engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs;   // key -> [kind, value], kind "i", "f" or "s"
        static string file;

        static Dictionary<string, string[]> Prefs()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (prefs == null || path != file)
            {
                file = path;
                prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
            }
            return prefs;
        }

        /// <summary>
        /// Every set writes the whole file at once, while Unity holds changes in memory until Save
        /// or application quit.
        /// </summary>
        static void Set(string key, string kind, string value) { Prefs()[key] = new[] { kind, value }; Save(); }
        static string Get(string key, string kind) { return Prefs().TryGetValue(key, out string[] v) && v[0] == kind ? v[1] : null; }

        public static void Save() { string json = JsonSerializer.Serialize(Prefs()); File.WriteAllText(file, json); }
        public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs().Remove(key)) Save(); }

        public static void SetString(string key, string value) { Set(key, "s", value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "i", value.ToString()); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v != null ? int.Parse(v) : defaultValue; }
    }
}
