// Stand-in for the Unity engine, not Unity: Resources, PlayerPrefs, JsonUtility, Debug, Application
// and Random, as the game calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads from the Resources folder beside the program: a Sprite where a PNG of that path
    /// exists, a TextAsset with the text of a file of that path.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            // Reads loose files beside the program, whereas Unity loads from assets packed at
            // build time.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type == typeof(Sprite) && File.Exists(file + ".png"))
            {
                return new Sprite { name = Path.GetFileName(path) };
            }
            string folder = Path.GetDirectoryName(file);
            string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*") : new string[0];
            if (type == typeof(TextAsset) && found.Length > 0)
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found[0]) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, a key=value line each.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        /// <summary>
        /// Reads the file on every get and rewrites it on every set, whereas Unity keeps prefs in
        /// memory and writes them on Save or quit.
        /// </summary>
        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    prefs[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            return prefs;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Only prints the URL; Unity opens it.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
