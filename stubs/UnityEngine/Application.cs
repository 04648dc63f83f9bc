// The Unity engine's stand-in: Application, SceneManager, PlayerPrefs, Debug, Input, Screen, SystemInfo, Network.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        static string s_dataPath;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        public static string loadedLevelName { get; private set; } = "";
        /// <summary>Set by Quit(); the host stops its frame loop when it sees it.</summary>
        public static bool QuitRequested { get; private set; }
        public static int targetFrameRate { get; set; } = 30;
        /// <summary>A temp folder of this process.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_dataPath == null)
                {
                    s_dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                    Directory.CreateDirectory(s_dataPath);
                }
                return s_dataPath;
            }
        }

        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
        public static void Quit() { QuitRequested = true; PlayerPrefs.Save(); }

        internal static void SetLoadedLevel(string name) { loadedLevelName = name; }
        internal static void ResetState() { QuitRequested = false; loadedLevelName = ""; }
    }

    /// <summary>
    /// Player preferences kept on disk as Unity does: read from <see cref="File"/> at first use, written by Save(),
    /// Application.Quit() and the end of the process. The folder is UNITY_PLAYERPREFS_DIR, else
    /// &lt;local app data or temp&gt;/unity-standin. EngineHost.Reset() clears them and points them at an empty file of
    /// this process (tests never touch the player's file); EngineHost.Restart() reads them back from that file.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static bool s_loaded;
        static bool s_hooked;
        /// <summary>The file the preferences are read from and saved to.</summary>
        public static string File { get; private set; } = DefaultFile();

        static string DefaultFile()
        {
            string dir = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                dir = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "unity-standin");
            }
            return Path.Combine(dir, "playerprefs.json");
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (!s_loaded)
                {
                    s_loaded = true;
                    if (!s_hooked) { s_hooked = true; AppDomain.CurrentDomain.ProcessExit += (s, e) => Save(); }
                    if (System.IO.File.Exists(File))
                    {
                        foreach (var p in System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
                            s_values[p.Name] = p.Value.ValueKind == System.Text.Json.JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                    }
                }
                return s_values;
            }
        }

        /// <summary>Forgets the values in memory; the next use reads <paramref name="file"/> (as at a start).</summary>
        internal static void Reload(string file) { s_values.Clear(); s_loaded = false; File = file; }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            if (!s_loaded) return;
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllText(File, System.Text.Json.JsonSerializer.Serialize(s_values));
        }
    }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
            Application.RaiseLog(text, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
            Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { F = 102 }

    /// <summary>No keyboard, mouse or touches: the host plays the player's part by clicks instead.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "StandIn Device";
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }
    /// <summary>The legacy networking class; only this device's own address is asked for.</summary>
    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Holds the scene-wide player object that TownControl makes sure exists.</summary>
    public class SceneManager
    {
        static SceneManager s_instance;
        public static SceneManager Instance { get { return s_instance ?? (s_instance = new SceneManager()); } }
        public GameObject Player;
    }
}
