// Stand-in for Unity's Application, SystemInfo, Screen, Debug, LayerMask, attributes and platform enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        // as in Unity, an exception's message is its type and text, and its stack trace its own; other messages get the logging call's
        internal static void ReceiveLog(string condition, LogType type, Exception exception)
        {
            LogCallback received = logMessageReceived;
            if (received != null) received(exception != null ? exception.GetType().Name + ": " + exception.Message : condition, exception?.StackTrace ?? new System.Diagnostics.StackTrace(3, false).ToString(), type);
        }
        internal static RuntimePlatform s_Platform = RuntimePlatform.WindowsPlayer;
        static string s_Persistent;
        public static RuntimePlatform platform { get { return s_Platform; } }
        public static bool isEditor { get { return s_Platform == RuntimePlatform.WindowsEditor || s_Platform == RuntimePlatform.OSXEditor || s_Platform == RuntimePlatform.LinuxEditor; } }
        /// <summary>
        /// Always true here, unlike Unity, where it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return s_Platform == RuntimePlatform.Android || s_Platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// A fixed value here, where Unity returns the application version set in the Player
        /// Settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // UNITY_PERSISTENT_DATA_PATH, else <temp>/unity_persistent_data.
        public static string persistentDataPath
        {
            get
            {
                if (s_Persistent != null) return s_Persistent;
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                s_Persistent = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity_persistent_data") : env;
                Directory.CreateDirectory(s_Persistent);
                return s_Persistent;
            }
        }
        public static string dataPath { get { return Path.GetDirectoryName(Resources.Folder.TrimEnd('/', '\\')); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "Cache"); } }
        /// <summary>
        /// Only records the URL in EngineLoop.OpenedURLs and logs it, where Unity hands the URL to
        /// the system to open.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.OpenedURLs.Add(url); Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets EngineLoop.QuitRequested, where Unity shuts the player down (and ignores the
        /// call in the editor).
        /// </summary>
        public static void Quit() { EngineLoop.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Reads UNITY_DEVICE_ID or falls back to a fixed string, where Unity derives the value
        /// from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "0000000000000000unity"; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
        /// <summary>
        /// The refresh rate is ignored here, and currentResolution always reports 60.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { SetResolution(w, h, fullscreen); }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (EngineLoop.Errors)
            {
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) EngineLoop.Errors.Add(text);
                EngineLoop.LogOutput?.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
            }
            Application.ReceiveLog(text, type, message as Exception);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context is ignored here, where Unity uses it to highlight the related object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        /// <summary>
        /// Does nothing here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Break() { }
    }

    // The project's layer table (its TagManager is not in the tree): Unity's built-in layers, the layers the game
    // names, and any other name given the next free slot.
    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string>(new string[32]);
        static LayerMask()
        {
            string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
            for (int i = 0; i < builtIn.Length; i++) s_Names[i] = builtIn[i];
            string[] game = { "Collider", "Enemy", "NetPlayer", "Npc", "Player", "Props", "Road", "SceneMainUI", "SkyBox", "SmallMap" };
            for (int i = 0; i < game.Length; i++) s_Names[8 + i] = game[i];
        }
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : ""; }
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = s_Names.IndexOf(layerName);
            if (i >= 0) return i;
            // Unity returns -1 for a name missing from its layer table, but here an unknown name
            // takes the next free slot from 8 up, so later calls and GetMask see it.
            for (i = 8; i < 32; i++) if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
            return -1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
