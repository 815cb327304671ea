// Stand-in for Unity's player services: Time, Input (keys and touches, set only by the host),
// Screen (from the player's -screen-width/-screen-height arguments), Application, Debug,
// PlayerPrefs (saved to a file), Resources (prefab builders and placeholder files), scene
// loading, and the Android Java bridge for java/util/Locale.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Both step sizes are a fixed 0.02 s here, and time is the frame count times 0.02 s; Unity
        /// measures deltaTime and time from the real clock.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return Runtime.frame * 0.02f; } }
    }

    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static readonly List<Finger> fingers = new List<Finger>();

        sealed class Finger
        {
            public Vector2 position;
            public TouchPhase phase;
            public bool fresh = true;
            public bool moved;
            public bool lifting;
        }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int since) && since == Runtime.frame; }
        public static int touchCount { get { return fingers.Count; } }
        public static Touch GetTouch(int index) { return new Touch { position = fingers[index].position, phase = fingers[index].phase }; }

        internal static void Press(KeyCode key) { if (!held.ContainsKey(key)) held[key] = Runtime.frame + 1; }
        internal static void Release(KeyCode key) { held.Remove(key); }
        internal static void TouchDown(Vector2 position) { fingers.Add(new Finger { position = position }); }

        internal static void TouchMove(Vector2 position)
        {
            foreach (Finger f in fingers)
            {
                f.position = position;
                f.moved = true;
            }
        }

        internal static void TouchUp()
        {
            foreach (Finger f in fingers) f.lifting = true;
        }

        /// <summary>Began on a finger's first frame, Ended on the frame after it lifts, then it is gone.</summary>
        internal static void BeginFrame()
        {
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            foreach (Finger f in fingers)
            {
                if (f.fresh) f.phase = TouchPhase.Began;
                else if (f.lifting) f.phase = TouchPhase.Ended;
                else f.phase = f.moved ? TouchPhase.Moved : TouchPhase.Stationary;
                f.fresh = false;
                f.moved = false;
            }
        }

        internal static void Reset()
        {
            held.Clear();
            fingers.Clear();
        }
    }

    public static class Screen
    {
        static int screenWidth;
        static int screenHeight;

        public static int width { get { Read(); return screenWidth; } }
        public static int height { get { Read(); return screenHeight; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
        }

        static void Read()
        {
            if (screenWidth != 0) return;
            screenWidth = Argument("-screen-width", 1334);
            screenHeight = Argument("-screen-height", 750);
        }

        static int Argument(string name, int fallback)
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length && int.TryParse(args[i + 1], out int value) ? value : fallback;
        }

        internal static void Reset() { screenWidth = screenHeight = 0; }
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// DrawLine does nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Saved values, written to a file (PLAYERPREFS_PATH, default playerprefs.txt) on every Set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Reset(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt");
                return values;
            }
        }

        /// <summary>Starts from the file at filePath (none: in memory only).</summary>
        internal static void Reset(string filePath)
        {
            path = filePath;
            values = new Dictionary<string, object>();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        /// <summary>
        /// Each Set writes the whole file through Save at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }

        static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>A GameObject comes from Host.Prefabs, built once as an asset; any other type is a
        /// new object named after its placeholder file under Assets/Resources; no file gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object found)) return found;
            Object result = null;
            if (systemTypeInstance == typeof(GameObject))
            {
                if (Host.Prefabs.TryGetValue(path, out Func<GameObject> build)) result = Host.Asset(build);
            }
            else
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path) ?? string.Empty);
                string file = Path.GetFileName(path);
                if (Directory.Exists(dir) && Directory.GetFiles(dir, file + ".*").Length > 0)
                {
                    result = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    result.name = file;
                }
            }
            if (result != null) loaded[key] = result;
            return result;
        }

        internal static void Clear() { loaded.Clear(); }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        /// <summary>
        /// progress and isDone are plain writable fields here; in Unity they are read-only
        /// properties that the engine updates.
        /// </summary>
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    public class AndroidJavaObject
    {
        internal readonly CultureInfo culture;

        internal AndroidJavaObject(CultureInfo culture) { this.culture = culture; }

        /// <summary>getDisplayLanguage(locale): the English name of this locale's language.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            // Only getDisplayLanguage is answered, from .NET culture data. The locale argument in
            // args is ignored and the name always comes in English, whereas Java names the
            // language in the requested locale's language. Unity forwards any method to the Java
            // object.
            if (methodName != "getDisplayLanguage") throw new NotSupportedException(methodName);
            string language = culture.TwoLetterISOLanguageName;
            return (T)(object)(language == "iv" ? string.Empty : new CultureInfo(language).EnglishName);
        }
    }

    /// <summary>The device's Java bridge, for java/util/Locale only.</summary>
    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // Only Locale.getDefault is answered, from the process's current UI culture, and it
            // works on any platform; Unity passes the call to the device's Java class and needs
            // Android.
            if (className != "java/util/Locale" || methodName != "getDefault") throw new NotSupportedException(className + "." + methodName);
            return (T)(object)new AndroidJavaObject(CultureInfo.CurrentUICulture);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className != "java/util/Locale" || fieldName != "US") throw new NotSupportedException(className + "." + fieldName);
            return (T)(object)new AndroidJavaObject(new CultureInfo("en-US"));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Runtime.pendingScene = sceneName; }

        /// <summary>Progress rises to 0.9 over a few frames; the scene loads once activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Runtime.AddLoad(op);
            return op;
        }
    }
}
