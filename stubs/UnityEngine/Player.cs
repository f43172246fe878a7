// Stand-in for UnityEngine's PlayerPrefs, Application and Debug. PlayerPrefs live in the file that
// the PLAYERPREFS_PATH environment variable names (PlayerPrefs.txt in the working folder by default),
// written on Save and when the player quits, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { English, Russian, Belarusian, Ukrainian, Unknown }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
        }

        /// <summary>One key a line: the key, a tab, then the value.</summary>
        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var tab = line.IndexOf('\t');
                        if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Application
    {
        /// <summary>Host's side: true once Quit has been called.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>The language of the process's LANG (ru, be, uk, en), Unknown otherwise.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).ToLowerInvariant();
                if (lang.StartsWith("ru")) return SystemLanguage.Russian;
                if (lang.StartsWith("be")) return SystemLanguage.Belarusian;
                if (lang.StartsWith("uk")) return SystemLanguage.Ukrainian;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only prints the address, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

        /// <summary>
        /// The process keeps running after this, unlike a Unity player, which closes; only the
        /// flag, the prefs file and a printed line mark the quit.
        /// </summary>
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            PlayerPrefs.Save();
            Console.WriteLine("quit");
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("exception: " + exception); }
    }
}
