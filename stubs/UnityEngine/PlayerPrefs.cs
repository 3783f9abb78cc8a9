// Stand-in for the Unity engine, written for this project: PlayerPrefs, kept in the file PlayerPrefs.txt in
// PlayerPrefs.folder (by default the folder named by the PLAYERPREFS_DIR environment variable, or else
// the user's local application data folder /UnityGame), so that a save outlives the run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityGame");

        static Dictionary<string, float> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(folder, "PlayerPrefs.txt");

        static Dictionary<string, float> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
                        : new Dictionary<string, float>();
                }
                return values;
            }
        }

        public static void SetFloat(string key, float value) => Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }
}
