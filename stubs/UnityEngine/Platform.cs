// Stand-in for the Unity engine: Time, Application, SystemInfo, Screen, Input (nothing pressed), Debug (standard
// output and error), PlayerPrefs (kept in a file under Application.persistentDataPath),
// StackTraceUtility, Handheld, QualitySettings, RenderSettings, Social, AndroidJavaClass and their enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Frame time advanced by EngineLoop.RunFrame; realtimeSinceStartup is the unscaled sum of frame times.
    public static class Time
    {
        static float s_timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - s_levelStart; } }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = Math.Max(0f, value); }
        }

        static float s_levelStart;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * s_timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { s_levelStart = time; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = s_levelStart = 0f;
            frameCount = 0;
            s_timeScale = 1f;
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
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4,
    }

    // A standalone desktop player; the paths are folders the Player sets.
    public static class Application
    {
        static readonly string s_root = Path.Combine(Path.GetTempPath(), "unity-standin");
        static string s_persistentDataPath;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        public static string dataPath { get; set; } = Path.Combine(s_root, "Data");
        public static string streamingAssetsPath { get; set; } = Path.Combine(s_root, "StreamingAssets");
        public static string temporaryCachePath { get; set; } = Path.Combine(s_root, "Cache");

        public static string persistentDataPath
        {
            get { return s_persistentDataPath ?? (s_persistentDataPath = Path.Combine(s_root, "Persistent")); }
            set { s_persistentDataPath = value; }
        }

        public static void Quit() { EngineLoop.QuitRequested = true; }

        // Scenes are not shipped: the load destroys the objects not kept by DontDestroyOnLoad at the
        // end of the frame and names the level.
        public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }

        /// <summary>
        /// Nothing is loaded: the operation is returned as it is constructed. Unity loads the named
        /// scene into the current one over the following frames.
        /// </summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return new AsyncOperation(); }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        Home = 278,
        End = 279,
        F1 = 282,
    }

    // No keyboard, mouse or touch screen: nothing is ever pressed.
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() { return Environment.StackTrace; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int qualityLevel { get; private set; }
        public static void SetQualityLevel(int index) { qualityLevel = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3,
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; }
    }

    // Key/value store written to PlayerPrefs.txt in persistentDataPath on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_file;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (s_values == null || s_file != file)
                {
                    s_file = file;
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (s_values == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(s_file));
            var sb = new StringBuilder();
            foreach (var pair in s_values)
                sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            File.WriteAllText(s_file, sb.ToString(), Encoding.UTF8);
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            // Values are stored as text, so a key written by SetString or SetFloat also reads back
            // through GetInt when its text parses as an int. Unity keeps each key's type and would
            // give defaultValue instead.
            return Values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string s) && float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // Forgets the cache, so the next read loads the file again (EngineLoop.Reset).
        internal static void Clear() { s_values = null; }
    }

    // No social platform is signed in.
    public static class Social
    {
        sealed class NoLocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string id { get { return "0"; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        }

        public static SocialPlatforms.ILocalUser localUser { get; } = new NoLocalUser();
        public static void ShowAchievementsUI() { }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
    }

    // The Java side: a static field read gives an object named "Class.field"; every call on an
    // object goes to CallHandler (set by the plug-in stand-in that answers as the Java code would);
    // without one a call does nothing and gives the default.
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>(object name, method, arguments) to the Java method's result.</summary>
        public static Func<string, string, object[], object> CallHandler;

        readonly string m_name;

        /// <summary>
        /// The constructor arguments are ignored, and only the class name is kept. Unity passes
        /// them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { m_name = className; }
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { object r = Invoke(methodName, args); return r is T ? (T)r : default(T); }
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_name + "." + fieldName) : default(T);
        }
        /// <summary>
        /// Dispose does nothing here. Unity releases the Java reference.
        /// </summary>
        public void Dispose() { }

        object Invoke(string methodName, object[] args)
        {
            return CallHandler != null ? CallHandler(m_name, methodName, args) : null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
    }
}
