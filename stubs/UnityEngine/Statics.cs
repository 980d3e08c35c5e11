// Stand-ins for Unity's static services: Time (a simulated clock, one frame = 1/30 s), Input (fed by the
// Player's key and tap), PlayerPrefs (a real store in a file), Application (paths from GAME_DATA_DIR),
// Debug (to the console), Screen, SystemInfo and Resources (blank placeholders).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Time advances only when Advance is called, by a fixed step per frame, with no link to the
    /// wall clock.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Returns the simulated unscaled clock, where Unity gives real elapsed time since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        /// <summary>
        /// Returns time, where Unity counts from the last scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        /// <summary>
        /// Returns time, where Unity's fixedTime moves in fixedDeltaTime steps.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Returns deltaTime unsmoothed, where Unity averages it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
        public float pressure { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly List<Touch> _touches = new List<Touch>();
        private static readonly List<KeyCode> _releaseNext = new List<KeyCode>();
        private static bool _touchEndsNext;

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }

        /// <summary>Holds a key for the next frame: down and held in it, up in the one after.</summary>
        public static void PressKey(KeyCode key)
        {
            _held.Add(key);
            _down.Add(key);
            _releaseNext.Add(key);
        }

        /// <summary>One touch for the next frame at the screen's centre, ended in the one after.</summary>
        public static void Tap()
        {
            var pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
            mousePosition = pos;
            _touches.Clear();
            _touches.Add(new Touch { fingerId = 0, position = pos, phase = TouchPhase.Began, tapCount = 1, pressure = 1f });
            PressKey(KeyCode.Mouse0);
            _touchEndsNext = true;
        }

        internal static void Reset()
        {
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _touches.Clear();
            _releaseNext.Clear();
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
            if (_touches.Count > 0 && _touches[0].phase == TouchPhase.Ended) _touches.Clear();
            if (_touchEndsNext)
            {
                _touchEndsNext = false;
                var t = _touches[0];
                t.phase = TouchPhase.Ended;
                _touches[0] = t;
            }
            foreach (var key in _releaseNext.ToList())
            {
                if (_held.Remove(key)) _up.Add(key);
            }
            _releaseNext.Clear();
        }

        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool anyKey { get { return _held.Count > 0; } }
        public static bool anyKeyDown { get { return _down.Count > 0; } }
        public static int touchCount { get { return _touches.Count; } }
        public static Touch[] touches { get { return _touches.ToArray(); } }
        public static Touch GetTouch(int index) { return _touches[index]; }
        /// <summary>
        /// Axes always read 0 in this stub, where Unity reads the axes set in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        /// <summary>
        /// Virtual buttons always read false here, where Unity reports the configured button.
        /// </summary>
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }

        /// <summary>
        /// Key names here are KeyCode member names, case-insensitive, and an unknown name gives
        /// None, so the key reads false; Unity uses its own key names such as "left shift" and
        /// throws for an unknown one.
        /// </summary>
        private static KeyCode Parse(string name)
        {
            KeyCode key;
            return Enum.TryParse(name, true, out key) ? key : KeyCode.None;
        }
    }

    /// <summary>
    /// Only a subset of Unity's key codes, each with Unity's value.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        BackQuote = 96,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>A real key-value store kept in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static void EnsureLoaded()
        {
            if (_loadedFrom != FilePath) Load();
        }

        internal static void Load()
        {
            _values.Clear();
            _loadedFrom = FilePath;
            if (!File.Exists(_loadedFrom)) return;
            foreach (var line in File.ReadAllLines(_loadedFrom))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Unescape(parts[1]);
                var raw = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": _values[key] = int.Parse(raw, CultureInfo.InvariantCulture); break;
                    case "f": _values[key] = float.Parse(raw, CultureInfo.InvariantCulture); break;
                    default: _values[key] = raw; break;
                }
            }
        }

        public static void Save()
        {
            EnsureLoaded();
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var sb = new StringBuilder();
            foreach (var kv in _values)
            {
                var kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                var raw = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { EnsureLoaded(); return _values.ContainsKey(key); }
        public static void DeleteKey(string key) { EnsureLoaded(); _values.Remove(key); }
        public static void DeleteAll() { EnsureLoaded(); _values.Clear(); }

        public static void SetInt(string key, int value) { EnsureLoaded(); _values[key] = value; }
        public static void SetFloat(string key, float value) { EnsureLoaded(); _values[key] = value; }
        public static void SetString(string key, string value) { EnsureLoaded(); _values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            EnsureLoaded();
            object v;
            return _values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            EnsureLoaded();
            object v;
            return _values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            EnsureLoaded();
            object v;
            return _values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// Platform, editor and mobile flags are fixed, where Unity reports the running platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        /// <summary>
        /// Settable here, where Unity's version is read-only and comes from the player settings.
        /// </summary>
        public static string version { get; set; } = "1.0";
        /// <summary>
        /// Fixed name, where Unity uses the product name from the player settings.
        /// </summary>
        public static string productName { get { return "Game"; } }
        public static string identifier { get { return "com.game.player"; } }
        public static string bundleIdentifier { get { return identifier; } }
        public static string unityVersion { get { return "stand-in"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static int levelCount { get { return Engine.SceneNames.Length; } }
        public static int loadedLevel { get { return Engine.CurrentSceneIndex; } }
        public static string loadedLevelName { get { return Engine.CurrentSceneName; } }
        /// <summary>
        /// Always reports a local network, where Unity asks the device.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>The Player's language: the env var GAME_LANGUAGE names a SystemLanguage, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                var name = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
                return name != null && Enum.TryParse(name, true, out lang) ? lang : SystemLanguage.English;
            }
        }

        /// <summary>The install folder: GAME_DATA_DIR, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-player");
                }
                return Path.GetFullPath(dir);
            }
        }

        /// <summary>
        /// Same folder as persistentDataPath, where Unity's dataPath is the game's own data folder.
        /// </summary>
        public static string dataPath { get { return persistentDataPath; } }

        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "Cache"); } }

        /// <summary>
        /// Sits under persistentDataPath, where Unity puts it in the build's data.
        /// </summary>
        public static string streamingAssetsPath { get { return Path.Combine(persistentDataPath, "StreamingAssets"); } }

        public static event Action<string, string, LogType> logMessageReceived;

        internal static void RaiseLog(string message, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            if (handler != null) handler(message, stackTrace, type);
        }

        /// <summary>
        /// Only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>
        /// Only sets Engine.QuitRequested, where Unity quits the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed true, where Unity tells whether the build is a development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        private static void Write(LogType type, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            var prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.WriteLine(prefix + text);
            // The stack trace passed to listeners is empty, where Unity passes the call stack.
            Application.RaiseLog(text, "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// Drawing and Break do nothing here, where Unity draws in the Scene view or pauses the
        /// Editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are settable and start at fixed values, where Unity's are read-only and
        /// give the real window size.
        /// </summary>
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
        /// <summary>
        /// Fixed value, where Unity reports the display's real DPI.
        /// </summary>
        public static float dpi { get { return 326f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        /// <summary>Stable per install: kept in the install folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }

        /// <summary>
        /// Model and memory size are fixed values, where Unity reads them from the device.
        /// </summary>
        public static string deviceModel { get { return "Player"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
    }

    /// <summary>Assets asked for by path come back as blank placeholders named after the path.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        internal static void Clear() { _loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// A path with no asset still gives a placeholder here, where Unity returns null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) type = typeof(GameObject);
            var key = type.FullName + ":" + path;
            Object found;
            if (_loaded.TryGetValue(key, out found) && found) return found;
            Object asset;
            var name = path.Split('/').Last();
            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(name, true);
                prefab.blankPrefab = true;
                prefab.active = false;
                asset = prefab;
            }
            else
            {
                asset = Engine.CreateAsset(type, name);
            }
            _loaded[key] = asset;
            return asset;
        }

        /// <summary>
        /// Always empty, where Unity returns every asset at the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static Object[] LoadAll(string path) { return new Object[0]; }

        /// <summary>
        /// Frees nothing here, where Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object asset) { }
    }
}
