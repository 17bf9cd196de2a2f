// Stand-in for the Unity engine's Time, Application, Debug, PlayerPrefs, Screen and scene loading.
// It plays the Editor's play mode: isEditor is true, platform WindowsEditor, language Chinese.
// Paths come from the settings GAME_DATA_PATH and GAME_PERSISTENT_DATA_PATH; GAME_NETWORK=off
// plays a device without network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Not reset when a scene loads, unlike Unity.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        /// <summary>
        /// Counts frames of fixed length rather than wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        internal static void BeginFrame()
        {
            frameCount++;
            // deltaTime is always the fixed frame time scaled by timeScale, not the measured time
            // of the frame as in Unity.
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
            unscaledTime += Engine.FrameTime;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        public static bool isEditor => true;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        /// <summary>Reachable, unless the setting GAME_NETWORK is "off" (a device without network).</summary>
        public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("GAME_NETWORK") == "off"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath => Setting("GAME_DATA_PATH", "Data");
        public static string persistentDataPath => Setting("GAME_PERSISTENT_DATA_PATH", "Save");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static string temporaryCachePath => persistentDataPath + "/Temp";
        public static string version => "1.0";
        public static string identifier => "com.example.runner";
        public static string bundleIdentifier => identifier;
        public static string productName => "Runner";
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static int loadedLevel => Engine.loadedScene;
        public static string loadedLevelName => Engine.scenes.TryGetValue(Engine.loadedScene, out var s) ? s.Key : "";
        public static bool isLoadingLevel => Engine.pendingScene >= 0;
        internal static bool quitRequested;

        static string Setting(string name, string folder)
        {
            string v = Environment.GetEnvironmentVariable(name);
            string path = Path.GetFullPath(string.IsNullOrEmpty(v) ? Path.Combine(Directory.GetCurrentDirectory(), folder) : v);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// Quit is honoured here although isEditor is true; Unity ignores Application.Quit in the
        /// Editor.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void LoadLevel(int index) { Engine.RequestScene(index, null); }
        public static void LoadLevel(string name) => LoadLevel(SceneManagement.SceneManager.IndexOf(name));
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(index, op);
            return op;
        }
        public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(SceneManagement.SceneManager.IndexOf(name));
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void Write(string prefix, object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(prefix + text);
            // Listeners always get an empty stack trace, where Unity passes one.
            Application.RaiseLog(text, "", type);
        }
        public static void Log(object message) => Write("", message, LogType.Log);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] ", message, LogType.Warning);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Write("[Error] ", message, LogType.Error);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e)
        {
            string where = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            Write("[Exception] ", e.GetType().Name + ": " + e.Message + " " + where, LogType.Exception);
        }
        public static void LogException(Exception e, Object context) => LogException(e);
        public static void Assert(bool condition) { if (!condition) Write("[Assert] ", "Assertion failed", LogType.Assert); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert] ", message, LogType.Assert); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        /// <summary>
        /// Unity pauses the Editor here; this does nothing.
        /// </summary>
        public static void Break() { }
    }

    /// <summary>Saved settings, kept as a JSON file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        /// <summary>
        /// Every change is written to the file at once; Unity writes PlayerPrefs on Save or on
        /// quitting.
        /// </summary>
        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { if (values != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 720 by 1280; orientation and SetResolution never change it, unlike
        /// Unity.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320f;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public string name => Engine.scenes.TryGetValue(index, out var s) ? s.Key : "";
        public int buildIndex => index;
        public bool isLoaded => Engine.loadedScene == index;
    }
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        internal static int IndexOf(string name)
        {
            foreach (var s in Engine.scenes) if (s.Value.Key == name) return s.Key;
            return -1;
        }
        public static Scene GetActiveScene() => new Scene { index = Engine.loadedScene };
        public static void LoadScene(int index) => Application.LoadLevel(index);
        public static void LoadScene(string name) => Application.LoadLevel(name);
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene as a single load does in
        /// Unity.
        /// </summary>
        public static void LoadScene(int index, LoadSceneMode mode) => Application.LoadLevel(index);
        public static void LoadScene(string name, LoadSceneMode mode) => Application.LoadLevel(name);
        public static AsyncOperation LoadSceneAsync(int index) => Application.LoadLevelAsync(index);
        public static AsyncOperation LoadSceneAsync(string name) => Application.LoadLevelAsync(name);
    }
}
