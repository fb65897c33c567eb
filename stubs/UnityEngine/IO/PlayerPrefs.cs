// Stand-in for UnityEngine.PlayerPrefs (Unity engine): keys kept in playerprefs.json under Application.persistentDataPath, written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";

        private static readonly object sLock = new object();
        private static Dictionary<string, object> sValues;
        private static string sLoadedFrom;

        static PlayerPrefs()
        {
            // A reset engine reads the file again on the next access.
            Engine.ResetHook += () =>
            {
                lock (sLock)
                {
                    sValues = null;
                    sLoadedFrom = null;
                }
            };
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value = Get(key);
            return value is int ? (int)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value = Get(key);
            return value is float ? (float)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value = Get(key);
            return value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (sLock)
            {
                return Values().ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (sLock)
            {
                if (Values().Remove(key))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (sLock)
            {
                Values().Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (sLock)
            {
                Values();
                Write();
            }
        }

        private static object Get(string key)
        {
            lock (sLock)
            {
                object value;
                return Values().TryGetValue(key, out value) ? value : null;
            }
        }

        private static void Set(string key, object value)
        {
            lock (sLock)
            {
                Values()[key] = value;
                // Unlike Unity, this writes the file on every change. Unity keeps changes in
                // memory and writes them to disk only on Save or when the application quits.
                Write();
            }
        }

        // The values of the current persistentDataPath, read from its file when the path changes.
        private static Dictionary<string, object> Values()
        {
            string folder = Application.persistentDataPath ?? string.Empty;
            if (sValues != null && folder == sLoadedFrom)
            {
                return sValues;
            }
            sValues = new Dictionary<string, object>();
            sLoadedFrom = folder;
            string file = FilePath(folder);
            if (file != null && File.Exists(file))
            {
                try
                {
                    JObject root = JObject.Parse(File.ReadAllText(file));
                    ReadSection(root, "int", token => (int)token);
                    ReadSection(root, "float", token => float.Parse((string)token, CultureInfo.InvariantCulture));
                    ReadSection(root, "string", token => (string)token);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
                    sValues.Clear();
                }
            }
            return sValues;
        }

        private static void ReadSection(JObject root, string section, Func<JToken, object> convert)
        {
            JObject entries = root[section] as JObject;
            if (entries == null)
            {
                return;
            }
            foreach (JProperty entry in entries.Properties())
            {
                sValues[entry.Name] = convert(entry.Value);
            }
        }

        private static void Write()
        {
            string file = FilePath(sLoadedFrom);
            if (file == null)
            {
                return;
            }
            JObject ints = new JObject();
            JObject floats = new JObject();
            JObject strings = new JObject();
            foreach (KeyValuePair<string, object> pair in sValues)
            {
                if (pair.Value is int)
                {
                    ints[pair.Key] = (int)pair.Value;
                }
                else if (pair.Value is float)
                {
                    floats[pair.Key] = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    strings[pair.Key] = (string)pair.Value;
                }
            }
            JObject root = new JObject();
            root["int"] = ints;
            root["float"] = floats;
            root["string"] = strings;
            Directory.CreateDirectory(sLoadedFrom);
            string temp = file + ".tmp";
            File.WriteAllText(temp, root.ToString());
            File.Move(temp, file, true);
        }

        private static string FilePath(string folder)
        {
            return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, FileName);
        }
    }
}
