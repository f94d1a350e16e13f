// Stand-in for the Unity engine: Debug, Application, Input, Screen, PlayerPrefs, WWW, AsyncOperation, attributes, assets, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.WriteLog(message?.ToString() ?? "Null");
        /// <summary>
        /// Unity keeps the message as is and marks it as an error by its log type; here the level
        /// survives only as an "Error: " prefix on the logged line.
        /// </summary>
        public static void LogError(object message) => Host.WriteLog("Error: " + message);
        public static void LogException(Exception e) => Host.WriteLog("Error: " + e);
    }

    public static class Application
    {
        /// <summary>
        /// All four are settable here, while in Unity version, productName and persistentDataPath
        /// are read-only.
        /// </summary>
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.star.magic";
        public static string productName { get; set; } = "Program";
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Program-persistent");

        public static void Quit() => Host.Quit();

        // Loads a registered scene on the next frame.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.pendingLoads.Add(op);
            return op;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Here progress is 0 until the load and then 1, while Unity reports values in between as
        /// it loads.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    /// <summary>
    /// Only these keys exist here, unlike Unity's full key set, so parsing any other name throws.
    /// </summary>
    public enum KeyCode { None, Tab, Return, Escape, C, F, L, KeypadEnter, F10 }

    // Keys are those the host holds for the current frame (Host.HoldKeys).
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keysHeld.Contains(key);
        /// <summary>
        /// This is the same as GetKey here: true on every frame the key is held, while Unity's
        /// GetKeyDown is true only on the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Host.keysHeld.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(name == "enter" ? KeyCode.KeypadEnter : Enum.Parse<KeyCode>(name, true));
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // Kept in a file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) { Values[key] = value; Write(); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
    }

    // A real, blocking HTTP GET made at construction: done at once.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; }
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public bool isDone => true;
        public float progress => 1;
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            this.url = url;
            try
            {
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        public void Dispose() { }
    }

    // Blank placeholder assets.
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public enum AudioType { UNKNOWN }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        // Linear between keys, flat outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Unity's curves interpolate along key tangents, so between keys this straight
                    // line can differ from Unity's value.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    // A device: calls are recorded, answers are the requested type's defaults (a fresh object for AndroidJavaObject).
    public class AndroidJavaObject
    {
        public static readonly List<string> Calls = new List<string>();
        static AndroidJavaObject() => Host.resetHooks += Calls.Clear;

        readonly string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", args);
        }

        void Record(string member, object[] args) =>
            Calls.Add(className + "." + member + "(" + string.Join(", ", args.Select(a => a?.ToString() ?? "null")) + ")");

        static T Answer<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;

        public T GetStatic<T>(string field) { Record(field, new object[0]); return Answer<T>(className + "." + field); }
        public void Call(string method, params object[] args) => Record(method, args);
        public T Call<T>(string method, params object[] args) { Record(method, args); return Answer<T>(className + "." + method); }
        public void CallStatic(string method, params object[] args) => Record(method, args);
        public T CallStatic<T>(string method, params object[] args) { Record(method, args); return Answer<T>(className + "." + method); }
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
