// Stand-in for Unity's Resources, TextAsset, WWW and PlayerPrefs: text assets and small prefab data files from a
// Resources/ folder on disk, prefs kept in memory and saved to a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Serves text assets and prefabs from a Resources folder on disk, lets WWW read local files,
    /// and keeps PlayerPrefs in memory and in a tab-separated file. The untyped Resources.Load
    /// tries the prefab data file first, caching built prefabs by path, and then the text
    /// extensions in order. A WWW or AsyncOperation is already finished when it is created.
    /// </summary>
    public class TextAsset : Object
    {
        byte[] m_Bytes = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This operation always reports that it is finished, whereas Unity's loads progress over
        /// frames.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        // Builds the prefab at a resource path from its data file (Resources/<path>.prefab.txt); see PrefabFile.
        public static Func<string, GameObject> PrefabLoader = PrefabFile.Load;
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static string s_Folder;
        static readonly string[] TextExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", "" };

        // The Resources folder: env var UNITY_RESOURCES_PATH, else the first Resources/ found walking up from the
        // current directory, then from the program's base directory.
        public static string Folder
        {
            get
            {
                if (s_Folder != null) return s_Folder;
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return s_Folder = env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string p = Path.Combine(d.FullName, "Resources");
                        if (Directory.Exists(p)) return s_Folder = p;
                    }
                return s_Folder = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
            set { s_Folder = value; }
        }

        static string FilePath(string path, string[] extensions)
        {
            string basePath = Path.Combine(Folder, path.Replace('\\', '/'));
            foreach (string ext in extensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }

        public static bool PrefabExists(string path) { return FilePath(path, new[] { ".prefab.txt" }) != null; }

        static GameObject LoadPrefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out GameObject go) && go != null) return go;
            if (PrefabLoader == null || !PrefabExists(path)) return null;
            Scene.s_AssetBuild++;
            try { go = PrefabLoader(path); }
            finally { Scene.s_AssetBuild--; }
            if (go != null) s_Prefabs[path] = go;
            return go;
        }

        static TextAsset LoadText(string path)
        {
            string file = FilePath(path, TextExtensions);
            return file == null ? null : new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
        }

        public static Object Load(string path) { return (Object)LoadPrefab(path) ?? LoadText(path); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(GameObject)) return LoadPrefab(path);
            if (systemTypeInstance == typeof(TextAsset)) return LoadText(path);
            if (systemTypeInstance == typeof(Object)) return Load(path);
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return LoadPrefab(path)?.GetComponent(systemTypeInstance);
            // Any other asset type, such as Texture2D, gives null here, whereas Unity loads such
            // assets.
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); if (bytes != null) t.LoadImage(bytes); return t; } }

        // Completes at once: a file:// (or plain local) path is read, anything else fails.
        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : (url.Contains("://") ? null : url);
            if (path != null && path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else { bytes = new byte[0]; error = path == null ? "Couldn't resolve host (no network in this build)" : "Couldn't open file " + path; }
        }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
        public void Dispose() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[1]), val = Unescape(parts[2]);
                        if (parts[0] == "i") s_Values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                        else if (parts[0] == "f") s_Values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                        else s_Values[key] = val;
                    }
                return s_Values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
