// Stands in for Unity's Application, Time, Debug, PlayerPrefs, Screen, Input and SystemInfo.
// persistentDataPath is $GAME_DATA, or ./.gamedata; PlayerPrefs are kept in PlayerPrefs.txt there.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SleepTimeout { NeverSleep = -1, SystemSetting = -2 }

    public static partial class Application
    {
        internal static string s_LoadedLevelName = "";
        static readonly List<string> s_Levels = new List<string>();
        static string s_DataPath;

        public static string loadedLevelName { get { return s_LoadedLevelName; } }
        public static bool isDebugBuild { get { return Debug.isDebugBuild; } }
        /// <summary>
        /// Unity gives the level's index in the build settings. Here it is the order in which
        /// levels were first loaded, and -1 before any level has been set.
        /// </summary>
        public static int loadedLevel { get { return s_Levels.IndexOf(s_LoadedLevelName); } }
        internal static void SetLoadedLevel(string name) { if (!s_Levels.Contains(name)) s_Levels.Add(name); s_LoadedLevelName = name; }
        /// <summary>The level loads at the end of the frame: objects not kept by DontDestroyOnLoad are dropped,
        /// EngineLoop.LevelBuilder builds the new level, OnLevelWasLoaded is sent.</summary>
        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            // Progress is 0.9 from the start here, where Unity's starts at 0 and rises as the
            // level loads.
            AsyncOperation op = new AsyncOperation { m_Progress = 0.9f };
            EngineLoop.RequestLevel(name, op);
            return op;
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                    s_DataPath = Path.GetFullPath(string.IsNullOrEmpty(dir) ? ".gamedata" : dir);
                    Directory.CreateDirectory(s_DataPath);
                }
                return s_DataPath;
            }
        }
        public static string dataPath { get { return Path.GetDirectoryName(Resources.Root); } }
        /// <summary>
        /// Always LinuxPlayer, whatever system the program runs on; Unity reports the actual
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Always reports a local-network connection without checking; Unity reflects the device's
        /// actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// Only logs the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        /// <summary>The host stops running frames once this is asked (EngineLoop.QuitRequested).</summary>
        public static void Quit() { EngineLoop.QuitRequested = true; }
    }

    public static partial class EngineLoop
    {
        /// <summary>Set by Application.Quit; the host stops its frame loop.</summary>
        public static bool QuitRequested;
    }

    public static partial class Time
    {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>Wall-clock seconds since start, as in Unity (frames may run faster than real time).</summary>
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
        internal static void ResetTime()
        {
            time = deltaTime = unscaledDeltaTime = timeSinceLevelLoad = 0f;
            frameCount = 0;
            timeScale = 1f;
            // Restarting the clock sets realtimeSinceStartup back to 0, which Unity never does.
            s_Clock.Restart();
            unscaledTime = 0f;
        }
    }

    public static partial class Debug
    {
        /// <summary>
        /// Always false here; Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    /// <summary>Kept in memory and written to persistentDataPath/PlayerPrefs.txt on each change and Save.</summary>
    public static partial class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                        }
                }
                return s_Values;
            }
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Width and height are settable here, with a 1280 by 720 default; in Unity they are
        /// read-only and come from the display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static partial class SystemInfo
    {
        /// <summary>
        /// The lower-cased machine name, so two machines with the same name share it; Unity derives
        /// the identifier from the hardware.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant(); } }
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        /// <summary>No graphics device.</summary>
        public static int graphicsMemorySize { get { return 0; } }
    }

    public enum KeyCode { None = 0, Escape = 27, A = 97, F = 102, F10 = 291, F12 = 293, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>No touch screen or keyboard: typed commands go through UICamera (NGUI stand-in), so no key,
    /// button or touch is ever down here.</summary>
    public static partial class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "Index out of bounds."); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool anyKeyDown { get { return false; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
