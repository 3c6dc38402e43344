// Stand-in for Unity's runtime services (Time, Debug, PlayerPrefs, Application, Screen, Resources, TextAsset,
// JsonUtility, AudioClip, AudioSource, AsyncOperation). Written here from what the game calls; it is not the real
// Unity library. Nothing plays sound: an AudioSource prints what it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// Equals the frame time, so physics steps once per frame, while in Unity this is its own
        /// setting, 0.02 s by default.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Print("warning: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    /// <summary>
    /// Chinese and English are 0 and 1 here, not Unity's 6 and 10, so their int values differ from
    /// Unity's.
    /// </summary>
    public enum SystemLanguage { Chinese, English, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        /// <summary>
        /// Fixed at false and true here, whatever runs the code.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return Engine.systemLanguage; } }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public const int width = 1920, height = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>Loads from the Resources folder copied beside the build: TextAsset from .json/.txt, AudioClip from .wav.</summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                Object o = Read(file, typeof(T));
                if (o != null) return (T)o;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> all = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    Object o = Read(file, typeof(T));
                    if (o != null) all.Add((T)o);
                }
            return all.ToArray();
        }

        static Object Read(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (type.IsAssignableFrom(typeof(TextAsset)) && (ext == ".json" || ext == ".txt"))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (type.IsAssignableFrom(typeof(AudioClip)) && ext == ".wav")
                return new AudioClip { name = name, length = AudioClip.WavLength(File.ReadAllBytes(file)) };
            return null;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>Seconds of sound in a RIFF WAVE file: the data chunk's size over the byte rate.</summary>
        internal static float WavLength(byte[] b)
        {
            int byteRate = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                int size = BitConverter.ToInt32(b, i + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 16);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0;
                i += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    /// <summary>Prints `sound: NAME` when it plays; playing until the clip's length has passed, or while it loops.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip _clip;
        [SerializeField] bool _loop;
        double startedAt = double.NaN;
        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (double.IsNaN(startedAt) || _clip == null) return false;
                return _loop || Engine.time - startedAt < _clip.length - 1e-6;
            }
        }

        public void Play()
        {
            if (_clip == null) return;
            startedAt = Engine.time;
            if (!mute) Engine.Print("sound: " + _clip.name);
        }

        public void Stop() { startedAt = double.NaN; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>The Android activity that the ads call: each Call prints `android: NAME`.</summary>
    public class AndroidJavaObject
    {
        /// <summary>
        /// Prints the method name, ignores the arguments, and reaches no Java code.
        /// </summary>
        public void Call(string methodName, params object[] args) { Engine.Print("android: " + methodName); }
        /// <summary>
        /// Returns a new AndroidJavaObject whatever the field is, where Unity reads the Java static
        /// field.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored.
        /// </summary>
        public AndroidJavaClass(string className) { }
    }
}
