// Stand-in for the game engine's services (UnityEngine): PlayerPrefs kept in a file, Input fed by
// the host, Screen, Application (scene loading at the end of the frame, quitting), Debug writing the
// player log, and WWW/WWWForm over HttpClient (which honours http_proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string file;
        static bool dirty;

        /// <summary>The file the preferences are kept in (a host setting).</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = file != null && File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); dirty = true; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }


        /// <summary>
        /// Step calls this at the end of every frame, so changed values reach the file each frame.
        /// In Unity, values are written only on PlayerPrefs.Save or on quitting.
        /// </summary>
        public static void Flush()
        {
            if (!dirty || file == null) return;
            dirty = false;
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public enum KeyCode { None, Escape, Return, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    /// <summary>Input as the host feeds it: what is pressed now counts for this frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 ever reports a press here, while Unity reports the left, right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void MouseDown(Vector3 position) { mousePosition = position; mouseDown = true; }
        public static void MouseUp(Vector3 position) { mousePosition = position; mouseUp = true; }

        internal static void EndFrame() { keys.Clear(); mouseDown = mouseUp = false; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// A fixed size that the host may overwrite, unlike Unity, which reports the real screen or
        /// window.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// A fixed value here, unlike Unity, which reports the device's actual network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { Engine.pendingScene = Engine.SceneNameAt(index); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        /// <summary>The player log's path (a host setting); null writes nowhere.</summary>
        public static string logPath;

        static void Write(string kind, object message)
        {
            if (logPath != null) File.AppendAllText(logPath, kind + message + Environment.NewLine);
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    public class WWWForm
    {
        public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string field, string value) { fields.Add(new KeyValuePair<string, string>(field, value)); }
        public void AddField(string field, int value) { AddField(field, value.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        public bool isDone { get; private set; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];

        public WWW(string url)
        {
            client.GetByteArrayAsync(url).ContinueWith(t => Engine.Post(() =>
            {
                if (t.IsFaulted) error = t.Exception.InnerException.Message;
                else { bytes = t.Result; text = System.Text.Encoding.UTF8.GetString(bytes); }
                isDone = true;
            }));
        }
    }
}
