// Stand-in for the Unity 4 engine (UnityEngine): time, application and scenes, screen, PlayerPrefs, input,
// the console and Resources (which reads the blank placeholder assets under src/Assets/Resources).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, RightShift = 303, LeftShift = 304
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Time
    {
        internal static double timeExact, fixedTimeExact, realtime;
        static float delta, unscaledDelta;

        public static float time { get { return (float)(Engine.inFixedStep ? fixedTimeExact : timeExact); } }
        public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : delta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
        /// <summary>
        /// The clock moves only by the frame times the host passes in, not by wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realtime; } }
        public static int frameCount { get; private set; }

        static Time() { ResetClock(); }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            realtime += dt;
            unscaledDelta = dt;
            delta = dt * timeScale;
            timeExact += delta;
        }

        internal static void ResetClock()
        {
            timeExact = fixedTimeExact = realtime = 0;
            delta = unscaledDelta = 0;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
        }
    }

    public static class Application
    {
        internal static string loadedLevel = "";

        public static string loadedLevelName { get { return loadedLevel; } }
        /// <summary>
        /// The platform is fixed as Android, and isEditor is always false, whatever machine
        /// actually runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }
        /// <summary>Set when a script asked to quit; the host ends the run.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>Loads the level at the end of the current frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void OpenURL(string url) { Engine.Log("[Application] OpenURL " + url); }

        public static void Quit()
        {
            quitRequested = true;
            Engine.Log("[Application] Quit");
        }

        internal static void Reset()
        {
            loadedLevel = "";
            quitRequested = false;
            targetFrameRate = -1;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        /// <summary>
        /// A fixed value, not the display's real density.
        /// </summary>
        public static float dpi { get { return 320; } }

        static Screen() { Reset(); }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size takes effect at once here. Unity applies a resolution change only when
            // the current frame has finished.
            Set(width, height);
            Engine.Log("[Screen] SetResolution " + width + "x" + height + (fullscreen ? " fullscreen" : ""));
        }

        internal static void Set(int w, int h) { width = w; height = h; }
        internal static void Reset() { Set(1280, 720); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static void SetFloat(string key, float value) { values[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>Writes the prefs to the host's file, when it named one.</summary>
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n")));
        }

        internal static void Clear() { values.Clear(); }

        internal static void LoadFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                string text = parts[2].Replace("\\n", "\n").Replace("\\\\", "\\");
                if (parts[0] == "i") values[parts[1]] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[parts[1]] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[parts[1]] = text;
            }
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, bool> down = new Dictionary<string, bool>();
        static readonly Dictionary<string, int> changedFrame = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector3 accel;

        // A key or button changed by the host between frames takes effect in the next frame.
        internal static void Set(string name, bool isDown)
        {
            bool was;
            if (down.TryGetValue(name, out was) && was == isDown) return;
            down[name] = isDown;
            changedFrame[name] = Time.frameCount + 1;
        }

        internal static void Clear()
        {
            down.Clear();
            changedFrame.Clear();
            axes.Clear();
            touches.Clear();
            accel = Vector3.zero;
        }

        internal static string KeyName(KeyCode key)
        {
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)key - (int)KeyCode.Alpha0).ToString();
            switch (key)
            {
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.Slash: return "/";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                default: return key.ToString().ToLowerInvariant();
            }
        }

        static bool Down(string name) { bool d; return down.TryGetValue(name, out d) && d; }
        static bool ChangedNow(string name) { int f; return changedFrame.TryGetValue(name, out f) && f == Time.frameCount; }

        public static bool GetKey(string name) { return Down(name); }
        public static bool GetKeyDown(string name) { return Down(name) && ChangedNow(name); }
        public static bool GetKeyUp(string name) { return !Down(name) && ChangedNow(name); }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(KeyName(key)); }
        /// <summary>
        /// A button name is read as a key name. Unity maps buttons through the Input Manager's
        /// virtual axes.
        /// </summary>
        public static bool GetButton(string name) { return GetKey(name); }
        public static bool GetButtonDown(string name) { return GetKeyDown(name); }
        public static bool GetButtonUp(string name) { return GetKeyUp(name); }
        public static bool anyKey { get { return down.Values.Any(d => d); } }

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        /// <summary>
        /// Both return the value set by the host unchanged. Unity smooths GetAxis, and only
        /// GetAxisRaw is unsmoothed.
        /// </summary>
        public static float GetAxisRaw(string name) { return GetAxis(name); }

        public static Vector3 acceleration { get { return accel; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Engine.Log("WARNING: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogError(object message)
        {
            string line = "ERROR: " + message;
            Engine.Errors.Add(line);
            Engine.Log(line);
        }

        public static void LogError(object message, Object context) { LogError(message); }
    }

    public static class Resources
    {
        internal static string root;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!cache.TryGetValue(path, out asset) || !asset)
            {
                string dir = root ?? (root = FindRoot());
                string file = dir == null ? null : Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path);
                if (file == null) return null;
                asset = Create(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file).ToLowerInvariant());
                if (asset == null) return null;
                cache[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// This does nothing here.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object Create(string name, string extension)
        {
            switch (extension)
            {
                case ".mat": return new Material(name);
                case ".png": case ".jpg": case ".tga": case ".psd": case ".exr": return new Texture2D { name = name };
                case ".ogg": case ".wav": case ".mp3": return new AudioClip { name = name };
                case ".physicmaterial": return new PhysicMaterial(name);
                case ".asset": case ".fbx": return new Mesh { name = name };
                // Unity loads a prefab with its full hierarchy and components. This stub makes an
                // empty GameObject that carries only the file's name.
                case ".prefab": return Engine.MakePrefab(new GameObject(name));
                default: return null;
            }
        }

        // src/Assets/Resources, found upwards from the working folder or the program's folder.
        static string FindRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "src", "Assets", "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
            return null;
        }

        internal static void Reset() { cache.Clear(); }
    }
}
