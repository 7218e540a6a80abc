// Stand-in for Unity's player loop: a frame loop with a fixed simulated time step (so runs repeat exactly),
// Time, and Input whose keys and touches are set by the program driving the loop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;
        public static bool ThrowExceptions;
        public static TextWriter LogOutput = Console.Error;
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested;
        public static readonly List<string> OpenedURLs = new List<string>();
        static double s_FixedAccum;

        public static RuntimePlatform Platform { get { return Application.s_Platform; } set { Application.s_Platform = value; } }

        public static GameObject[] RootObjects
        {
            get
            {
                var list = new List<GameObject>();
                foreach (GameObject go in Scene.Objects()) if (go.m_Transform.m_Parent == null) list.Add(go);
                return list.ToArray();
            }
        }

        public static void Step()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            RunStarts();
            s_FixedAccum += Time.deltaTime;
            float fdt = Time.fixedDeltaTime;
            while (fdt > 0f && s_FixedAccum >= fdt - 1e-6)
            {
                s_FixedAccum -= fdt;
                Time.s_FixedTime += fdt;
                Time.s_InFixed = true;
                try { CallAll("FixedUpdate"); Physics.Step(fdt); }
                finally { Time.s_InFixed = false; }
            }
            Physics.DetectContacts();
            RunStarts();
            CallAll("Update");
            Invokes.RunFrame();
            Animation.RunFrame();
            Coroutines.RunFrame();
            CallAll("LateUpdate");
            CallAll("OnGUI");
            Scene.FlushDestroys();
            Scene.Compact();
        }
        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }
        public static void RunFor(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Step(); }
            return condition();
        }

        // Sends a message (with an argument) to every active MonoBehaviour, e.g. OnApplicationPause(true).
        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in Scene.s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Messages.CallWithArg(mb, message, arg, true);
        }

        public static void Reset()
        {
            Scene.Clear();
            Invokes.Clear();
            Animation.s_Running.Clear();
            Coroutines.s_All.Clear();
            Physics.Clear();
            Time.Reset();
            Input.Reset();
            Random.Reset();
            s_FixedAccum = 0;
            Errors.Clear();
            QuitRequested = false;
        }

        // ---- input typed by the Player ----
        public static void PressKey(KeyCode key) { Input.s_PendingDown.Add(key); Input.s_Tap.Add(key); }
        public static void HoldKey(KeyCode key) { Input.s_PendingDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.s_PendingUp.Add(key); }
        public static void SetTouches(params Touch[] touches) { Input.s_PendingTouches = touches; }
        public static Vector3 Acceleration { get { return Input.s_Acceleration; } set { Input.s_Acceleration = value; } }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scene.s_Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_Awoken || !mb.m_Enabled || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) continue;
                mb.m_Started = true;
                Messages.Call(mb, "Start");
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Scene.s_Behaviours.ToArray())
            {
                if (!mb.m_Started || !mb.m_Enabled || mb.m_Destroyed || !Messages.Has(mb, message) || !mb.m_GameObject.activeInHierarchy) continue;
                Messages.Call(mb, message);
            }
        }
    }

    public static class Time
    {
        internal static double s_Time, s_Unscaled, s_FixedTime;
        internal static bool s_InFixed;
        static float s_Delta, s_UnscaledDelta;
        static int s_FrameCount;
        static float s_TimeScale = 1f;
        static float s_FixedDelta = 0.02f;

        /// <summary>
        /// Each frame advances by the step the caller passes, not by the real elapsed time as in
        /// Unity.
        /// </summary>
        internal static void BeginFrame(float dt)
        {
            s_FrameCount++;
            s_UnscaledDelta = dt;
            s_Unscaled += dt;
            s_Delta = dt * s_TimeScale;
            s_Time += s_Delta;
        }
        internal static void Reset()
        {
            s_Time = s_Unscaled = s_FixedTime = 0; s_Delta = s_UnscaledDelta = 0; s_FrameCount = 0;
            s_TimeScale = 1f; s_FixedDelta = 0.02f; s_InFixed = false;
        }

        public static float deltaTime { get { return s_InFixed ? s_FixedDelta : s_Delta; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
        /// <summary>
        /// Not smoothed here: it equals deltaTime.
        /// </summary>
        public static float smoothDeltaTime { get { return s_Delta; } }
        public static float time { get { return s_InFixed ? (float)s_FixedTime : (float)s_Time; } }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        /// <summary>
        /// Both follow the simulated unscaled clock, not the wall clock as realtimeSinceStartup
        /// does in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
        public static float fixedDeltaTime { get { return s_FixedDelta; } set { s_FixedDelta = value; } }
        /// <summary>
        /// Stored only, unlike Unity: nothing here reads it to cap deltaTime or the number of fixed
        /// steps per frame.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>(), s_PendingUp = new HashSet<KeyCode>(), s_Tap = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>();
        internal static Touch[] s_PendingTouches;
        static Touch[] s_Touches = new Touch[0];
        internal static Vector3 s_Acceleration = new Vector3(0, 0, -1);

        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            foreach (KeyCode k in s_PendingUp) { s_Up.Add(k); s_Held.Remove(k); }
            s_PendingUp.Clear();
            foreach (KeyCode k in s_PendingDown) { s_Down.Add(k); s_Held.Add(k); if (s_Tap.Remove(k)) s_PendingUp.Add(k); }
            s_PendingDown.Clear();
            s_Touches = s_PendingTouches ?? new Touch[0];
            s_PendingTouches = null;
        }
        internal static void Reset()
        {
            s_PendingDown.Clear(); s_PendingUp.Clear(); s_Tap.Clear(); s_Down.Clear(); s_Up.Clear(); s_Held.Clear();
            s_PendingTouches = null; s_Touches = new Touch[0]; s_Acceleration = new Vector3(0, 0, -1);
        }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        /// <summary>
        /// Parses the enum member name ignoring case, so Unity key names such as "left shift" give
        /// false here, and an unknown name gives false where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k); }
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode k) && GetKey(k); }
        public static bool anyKey { get { return s_Held.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down.Count > 0; } }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always 0 here, where Unity reads the axis set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get { return s_Acceleration; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
