// Stand-in for the Unity engine: time, input, screen, camera, plain physics, device and platform
// services, assets and the components that only hold what is set on them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>
        /// Only the left button is ever reported, read from the engine's mouseDown flag.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, whatever the window or device.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer, WP8Player }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public class AsyncOperation
    {
        public bool allowSceneActivation;
        public float progress { get { return 0.9f; } }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "GunGame");

        /// <summary>Set by the host (Player) to the folder that holds the saved data.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>
        /// The name is ignored and no scene ever loads, and the returned progress stays at 0.9
        /// however long it is polled.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(); }
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) ? Convert.ToInt32(v) : 0; }
        public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) ? Convert.ToString(v) : ""; }
        /// <summary>
        /// Each set writes the file at once, whereas Unity writes on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        internal static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public static class Handheld { public static void Vibrate() { } }

    public static class LayerMask
    {
        static List<string> names = new List<string> { "Default" };
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added and given the next index, whereas Unity returns -1.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspectorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeFieldAttribute : Attribute { }

    // ---- camera and physics ----

    public class Camera : Behaviour
    {
        const float size = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.tag == "MainCamera") return c;
                return null;
            }
        }

        float HalfWidth { get { return size * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * HalfWidth,
                p.y + (position.y / Screen.height * 2 - 1) * size, p.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / (2 * HalfWidth) + 0.5f, (position.y - p.y) / (2 * size) + 0.5f, position.z - p.z);
        }
    }

    public class Rigidbody : Component
    {
        internal static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        internal void Simulate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity = velocity + gravity * dt;
            transform.position = transform.position + velocity * dt;
            Vector3 turn = angularVelocity * (float)(dt * 180 / Math.PI);
            transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * transform.rotation;
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class Collision { public GameObject gameObject; }

    // ---- components that hold what is set on them ----

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour { public float alpha = 1; }
    public class AudioListener : Behaviour { public static float volume = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void SetFloat(string name, float value) { }
        public void SetInteger(string name, int value) { }
        public void SetTrigger(string name) { }
    }

    public class ParticleSystem : Component { public void Play() { } }

    public class Renderer : Component
    {
        public int sortingOrder;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }

    // ---- assets ----

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        /// <summary>
        /// The property name is ignored, so setting any texture slot replaces mainTexture.
        /// </summary>
        public void SetTexture(string name, Texture value) { mainTexture = value; }
    }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object found;
            if (loaded.TryGetValue(key, out found)) return found;
            // Only a ScriptableObject with no JSON file gives null; any other missing path yields
            // a new object (a blank asset for GameObject), whereas Unity returns null.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                found = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), systemTypeInstance);
            }
            else if (systemTypeInstance == typeof(GameObject)) found = new GameObject(name, true, true);
            else
            {
                found = (Object)Activator.CreateInstance(systemTypeInstance, true);
            }
            found.name = name;
            loaded[key] = found;
            return found;
        }
    }
}
