// Part of the plain stand-in for the Unity engine (Unity can't run here): PlayerPrefs in persistentDataPath/playerprefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // file lines: kind TAB key TAB value (backslash escapes)
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "int" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[key] = i;
                        else if (p[0] == "float" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) data[key] = f;
                        else if (p[0] == "string") data[key] = v;
                    }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value ?? "";
        public static void DeleteAll() => Data.Clear();

        /// <summary>
        /// Unlike Unity, which also writes the prefs to disk when the application quits, this stub
        /// writes only when Save is called, so values set but not saved are lost once Forget clears
        /// the cache.
        /// </summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var e in Data)
            {
                string kind = e.Value is int ? "int" : e.Value is float ? "float" : "string";
                string v = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        // a new run reads the file again
        internal static void Forget() => data = null;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
