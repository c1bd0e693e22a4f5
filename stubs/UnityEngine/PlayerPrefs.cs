// Stands in for Unity's UnityEngine.PlayerPrefs: settings kept between runs, here a JSON file in
// Application.persistentDataPath written on each change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Strings kept by key between runs.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";

        private static Dictionary<string, string> values;
        private static string loadedFrom;

        /// <summary>The string kept for the key, or "" when there is none.</summary>
        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        /// <summary>Keeps a string for the key.</summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        /// <summary>Forgets every key.</summary>
        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        /// <summary>The values of the file in the current folder, read again when the folder changes.</summary>
        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                    loadedFrom = path;
                }

                return values;
            }
        }

        private static void Write()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }
    }
}
