/*
 * Stand-in for Unity's engine services (not Unity's code): Time, Debug, Application,
 * PlayerPrefs and SystemInfo kept in the profile folder, Resources (text assets from the
 * Resources folder beside the build, and the prefabs the player registers), Screen, Input,
 * GUIUtility, the attributes and enums the game names, and plain asset holders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Time, Debug, Application, PlayerPrefs, SystemInfo, Resources and asset
    /// classes: the clock moves only through Advance, and the PlayerPrefs file and device id live
    /// under persistentDataPath, so setting that path makes PlayerPrefs load again from the new
    /// folder.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Equals unscaledTime, which only Advance moves, unlike Unity, where this reads the real
        /// clock since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("[exception] " + exception); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string profile;

        /// <summary>资料夹（设定）：PlayerPrefs、设备标识与存档都在这里</summary>
        public static string persistentDataPath
        {
            get { return profile ?? (profile = Path.Combine(Path.GetTempPath(), "game-profile")); }
            // Settable here, unlike Unity's read-only path; setting it drops the cached
            // PlayerPrefs so the next read loads the new folder's file.
            set { profile = value; PlayerPrefs.Reload(); }
        }

        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>键值保存在资料夹里的 PlayerPrefs.txt</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('\t');
                            if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each Set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save or quit.
            File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
    }

    public static class SystemInfo
    {
        /// <summary>第一次读取时生成，保存在资料夹里</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    // A random id kept in the profile folder, unlike Unity, which derives it from
                    // the device.
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>登记一个资源（预制体等），供 Load 读取（替身自己的接口）</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object o) && o) return o;
            string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
            {
                if (File.Exists(baseName + ext))
                {
                    TextAsset text = new TextAsset(File.ReadAllText(baseName + ext)) { name = Path.GetFileName(path) };
                    assets[path] = text;
                    return text;
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            return o as T ?? (o as GameObject)?.GetComponent<T>();
        }

        /// <summary>所有活着的该类对象，未激活的也在内</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.LiveObjects().SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(p => p.Key.StartsWith(path + "/") && p.Value)
                .Select(p => p.Value as T ?? (p.Value as GameObject)?.GetComponent<T>())
                .Where(t => t != null).ToArray();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
        public float length { get; set; } = 1f;
    }

    public class AssetBundle : Object { }

    public class Mesh : Object
    {
        /// <summary>
        /// Always 0 here, unlike Unity, which gives the mesh's blend shape count.
        /// </summary>
        public int blendShapeCount { get { return 0; } }
        public string GetBlendShapeName(int shapeIndex) { return ""; }
    }

    public class Renderer : Component { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    /// <summary>音源：记录正在播放的片段；非循环片段播完 length 秒后停止</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] float endTime;
        [NonSerialized] bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < endTime); } }

        public void Play()
        {
            playing = true;
            endTime = Time.time + (clip != null ? clip.length : 0);
        }

        public void Stop() { playing = false; }
        /// <summary>
        /// Same as Stop here, unlike Unity, where UnPause resumes from the paused position.
        /// </summary>
        public void Pause() { playing = false; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
        public int fontSize { get; set; }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which calls the named Java method.
        /// </summary>
        public void Call(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
