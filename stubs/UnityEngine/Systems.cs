// Stand-in for the Unity engine (UnityEngine): time, screen, application, log, resources, prefs, input, camera,
// physics, sound, legacy animation and the web requests that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal bool m_bDone;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Game time advances a fixed 1/60 s a frame, so runs repeat.
    /// </summary>
    public static class Time
    {
        public const float FrameTime = 1f / 60f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance()
        {
            deltaTime = FrameTime * timeScale;
            time += deltaTime;
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 by 960 in this stub; Unity reports the size of the actual screen or window.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 960; } }
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_LogCallback;
        static string s_DataPath;

        /// <summary>
        /// Always Android here, whatever the host; Unity reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate;
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        /// <summary>
        /// GAME_DATA_PATH, else save/ under the current folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    s_DataPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "save" : path);
                    Directory.CreateDirectory(s_DataPath);
                }
                return s_DataPath;
            }
        }

        public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
        /// <summary>
        /// Only logs the address here; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (Application.s_LogCallback != null)
            {
                // The stack trace passed on is always empty here, where Unity fills it in.
                Application.s_LogCallback(text, string.Empty, type);
            }
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed");
            }
        }
    }

    public static class Profiler
    {
        /// <summary>
        /// Reports the managed GC heap size, truncated to uint; Unity's Profiler counts memory held
        /// by the engine's own allocators. The unused figure below is fixed at 0.
        /// </summary>
        public static uint GetTotalAllocatedMemory() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalReservedMemory() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalUnusedReservedMemory() { return 0; }
    }

    public class TextAsset : Object
    {
        byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public TextAsset()
            : this(new byte[0])
        {
        }

        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    }

    /// <summary>
    /// Reads the files under the output's Resources/ folder: the path names the file, case ignored, with any extension.
    /// A missing asset is a blank placeholder (the art is not written here).
    /// </summary>
    public static class Resources
    {
        static Dictionary<string, string> s_Files;
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        static string FileFor(string path)
        {
            if (s_Files == null)
            {
                s_Files = new Dictionary<string, string>();
                string root = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(root))
                {
                    foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(root, file).Replace('\\', '/');
                        string key = Path.ChangeExtension(rel, null).ToLowerInvariant();
                        s_Files[key] = file;
                    }
                }
            }
            string found;
            s_Files.TryGetValue(path.Replace('\\', '/').ToLowerInvariant(), out found);
            return found;
        }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            string key = path.ToLowerInvariant() + "|" + (type == null ? string.Empty : type.FullName);
            Object loaded;
            if (s_Loaded.TryGetValue(key, out loaded) && loaded != null)
            {
                return loaded;
            }
            loaded = Read(path, FileFor(path), type);
            s_Loaded[key] = loaded;
            return loaded;
        }

        static Object Read(string path, string file, Type type)
        {
            string name = Path.GetFileName(path);
            Object asset = null;
            if (file != null)
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".xml":
                    case ".txt":
                    case ".bytes":
                        asset = new TextAsset(File.ReadAllBytes(file));
                        break;
                    case ".wav":
                    case ".ogg":
                        asset = new AudioClip();
                        break;
                    case ".mat":
                        asset = new Material();
                        break;
                }
            }
            // Unity's Resources.Load returns null for a missing path or for a type that does not
            // match, where this stub builds a placeholder.
            if (asset == null || (type != null && !type.IsInstanceOfType(asset)))
            {
                if (type != null && typeof(Component).IsAssignableFrom(type))
                {
                    asset = new GameObject(name, true, true).AddComponent(type);
                }
                else if (type != null && type != typeof(GameObject) && typeof(Object).IsAssignableFrom(type))
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                }
                else
                {
                    asset = new GameObject(name, true, true);
                }
            }
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// Does nothing here; Unity frees assets that nothing references and returns an operation
        /// to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>
    /// Kept in one file, PlayerPrefs.txt, under GAME_DATA_PATH; written on every change.
    /// </summary>
    public static class PlayerPrefs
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
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            if (s_Values == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in s_Values)
            {
                sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56
    }

    /// <summary>
    /// Fed by the host. A touch is Began on its first frame, Moved when it moves, Ended on release; the mouse mirrors
    /// the first touch. A key is down on the press frame and up on the next.
    /// </summary>
    public static class Input
    {
        static bool s_bTouching;
        static Touch s_Touch;
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        public static void BeginTouch(Vector2 position)
        {
            s_bTouching = true;
            s_Touch = new Touch();
            s_Touch.position = position;
            s_Touch.phase = TouchPhase.Began;
        }

        public static void MoveTouch(Vector2 position)
        {
            s_Touch.position = position;
            s_Touch.phase = TouchPhase.Moved;
        }

        public static void EndTouch()
        {
            s_Touch.phase = TouchPhase.Ended;
        }

        public static void PressKey(KeyCode key)
        {
            s_Down.Add(key);
        }

        internal static void EndFrame()
        {
            if (s_bTouching)
            {
                if (s_Touch.phase == TouchPhase.Ended)
                {
                    s_bTouching = false;
                }
                else
                {
                    s_Touch.phase = TouchPhase.Stationary;
                        }
            }
            s_Up.Clear();
            foreach (KeyCode k in s_Down)
            {
                s_Up.Add(k);
            }
            s_Down.Clear();
        }

        /// <summary>
        /// At most one touch exists here; Unity reports every finger on the screen.
        /// </summary>
        public static int touchCount { get { return s_bTouching ? 1 : 0; } }
        public static Touch[] touches { get { return s_bTouching ? new Touch[] { s_Touch } : new Touch[0]; } }

        public static Vector3 mousePosition { get { return new Vector3(s_Touch.position.x, s_Touch.position.y, 0); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_bTouching && s_Touch.phase == TouchPhase.Began; }
        public static bool GetMouseButton(int button) { return button == 0 && s_bTouching; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_bTouching && s_Touch.phase == TouchPhase.Ended; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>
    /// One world unit is one pixel; screen (320, 480) is the camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Ray(new Vector3(cam.x + position.x - Screen.width / 2, cam.y + position.y - Screen.height / 2, cam.z), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(position.x - cam.x + Screen.width / 2, position.y - cam.y + Screen.height / 2, position.z - cam.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active, enabled BoxCollider of non-zero size whose world box holds the ray's x and y.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Component c in Engine.Components)
            {
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.enabled || box.m_bDestroyed || !box.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 scale = box.transform.lossyScale;
                Vector3 size = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), 0);
                if (size.x <= 0 || size.y <= 0)
                {
                    continue;
                }
                Vector3 centre = box.transform.TransformPoint(box.center);
                if (Math.Abs(ray.origin.x - centre.x) > size.x / 2 || Math.Abs(ray.origin.y - centre.y) > size.y / 2)
                {
                    continue;
                }
                // The ray's direction is never read, and the distance is taken to the box centre's
                // z; Unity casts along the direction and measures to where the ray meets the
                // collider's surface.
                float d = centre.z - ray.origin.z;
                if (d < 0 || d > distance || (found && d >= hitInfo.distance))
                {
                    continue;
                }
                found = true;
                hitInfo.collider = box;
                hitInfo.distance = d;
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader here; Unity returns null for a name it cannot find.
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width, height, format and mipmap flag are ignored here; Unity allocates a texture of
        /// that size.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        internal Texture2D()
        {
        }

        byte[] m_Data = new byte[0];

        public bool LoadImage(byte[] data)
        {
            // Keeps the bytes without decoding them and succeeds for any non-empty array; Unity
            // decodes PNG or JPG data, resizes the texture and returns false for data it cannot
            // read.
            m_Data = data ?? new byte[0];
            return m_Data.Length > 0;
        }

        /// <summary>
        /// Hands back the stored bytes unchanged, where Unity encodes the texture's pixels as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return m_Data; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetColor(string propertyName, Color color)
        {
            // Other property names are ignored here; Unity stores any named colour on the
            // material.
            if (propertyName == "_Color")
            {
                this.color = color;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();

        public Material material
        {
            // Returns the shared material itself, so changes reach every renderer that shares it;
            // Unity's getter first clones it into a copy owned by this renderer.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Sound has no length here: a clip that does not loop plays for a short fixed time, then reports it stopped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public const float PlayTime = 0.5f;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        float m_fEnd = -1f;

        public bool isPlaying { get { return loop ? m_fEnd >= 0 : Time.time < m_fEnd; } }

        public void Play() { m_fEnd = Time.time + PlayTime; }
        public void Stop() { m_fEnd = -1f; }
    }

    /// <summary>
    /// Legacy animation: art has no length here, so a clip plays for a short fixed time and then reports it stopped.
    /// </summary>
    public class Animation : Behaviour
    {
        public const float PlayTime = 0.5f;

        float m_fEnd = -1f;
        string m_sPlaying;

        public bool isPlaying { get { return Time.time < m_fEnd; } }

        public bool Play(string animation)
        {
            m_sPlaying = animation;
            m_fEnd = Time.time + PlayTime;
            return true;
        }

        public bool IsPlaying(string name) { return isPlaying && m_sPlaying == name; }
        public void Stop() { m_fEnd = -1f; }
        /// <summary>
        /// The name is ignored and whatever is playing stops; Unity's Stop(string) halts only the
        /// named clip.
        /// </summary>
        public void Stop(string name) { m_fEnd = -1f; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
    }

    public class Ping
    {
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        /// <summary>
        /// The fields, urlencoded.
        /// </summary>
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? string.Empty));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    /// <summary>
    /// A real HTTP request; GAME_SERVER stands for https://game-server.example. The request is made at once, so a
    /// coroutine that waits on it goes on next frame.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        const string GameServer = "https://game-server.example";

        byte[] m_Bytes = new byte[0];

        public string url { get; private set; }
        public string error { get; private set; }
        // As in Unity, a request is not done on the frame that started it.
        readonly int m_iFrame = Engine.FrameCount;
        bool m_bDone;
        public bool isDone { get { return m_bDone && Engine.FrameCount > m_iFrame; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D();
                tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        /// <summary>
        /// Ignores the downloaded bytes and gives a bundle whose Load reads from Resources; Unity
        /// builds the bundle from the downloaded data.
        /// </summary>
        public AssetBundle assetBundle { get { return new AssetBundle(); } }

        public WWW(string url)
            : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, form.data)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            string target = url;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (target.StartsWith(GameServer, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(server))
            {
                target = server.TrimEnd('/') + target.Substring(GameServer.Length);
            }
            try
            {
                HttpResponseMessage response;
                if (postData != null)
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    response = s_Client.PostAsync(target, content).GetAwaiter().GetResult();
                }
                else
                {
                    response = s_Client.GetAsync(target).GetAwaiter().GetResult();
                }
                m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
            m_bDone = true;
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again; Unity keeps
        /// the bundle in its cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        public Object Load(string name, Type type) { return Resources.Load(name, type); }
    }

    public static class Caching
    {
        public static long maximumAvailableDiskSpace;
        public static bool ready { get { return true; } }
        public static long spaceOccupied { get { return 0; } }
        public static long spaceFree { get { return maximumAvailableDiskSpace; } }
        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
