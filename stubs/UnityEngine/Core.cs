// Stand-in for UnityEngine's core value types and services (time, math, prefs, resources, WWW,
// input, camera, 2D physics, audio, rendering and editor types). Written from the game's calls;
// what draws or plays is kept plain, what the game reads back does the real work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        internal float m_until;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("[Exception] " + e); }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();
        public static void InitState(int seed) { s_random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
        /// <summary>
        /// The result is always below max, never max itself, whereas Unity's float Range can also
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        /// <summary>
        /// Each channel is scaled and truncated with no clamping or rounding, so 0.5 gives 127
        /// here, while Unity clamps to 0..1 and rounds, giving 128.
        /// </summary>
        public static implicit operator Color32(Color c) { return new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255)); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen { public static int sleepTimeout { get; set; } }

    public static class Application
    {
        public static string identifier { get; set; } = "com.program.game";

        /// <summary>Every opened URL, newest last; also printed.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("[OpenURL] " + url); }

        /// <summary>
        /// Quit only raises Engine.QuitRequested for the host to act on; Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Prefs kept in one JSON file, in the folder that UNITY_PREFS_DIR names (default: ./prefs).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_folder;

        public static string Folder
        {
            get { return s_folder ?? (s_folder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? "prefs"); }
            set { s_folder = value; s_values = null; }
        }

        static string FilePath { get { return Path.Combine(Folder, "prefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                    s_values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return s_values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Prefs reach the file only through Save; Unity also writes them to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>An audio source: the audio device is the host's, so nothing is heard; the source keeps
    /// what it plays (clip, loop, volume) and each one-shot it played, with its volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public readonly List<(AudioClip clip, float volume)> PlayedOneShots = new List<(AudioClip, float)>();

        /// <summary>
        /// isPlaying never turns false again in this stub, unlike Unity, where it drops once a clip
        /// that does not loop has ended; nothing is timed here.
        /// </summary>
        public void Play() { isPlaying = clip != null; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayedOneShots.Add((clip, volume * volumeScale)); }
    }

    /// <summary>Resources: text assets read from the game's Resources folder; prefabs the host registered.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> s_registered = new Dictionary<string, List<Object>>();

        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset)
        {
            if (!s_registered.TryGetValue(path, out List<Object> list)) s_registered[path] = list = new List<Object>();
            list.Add(asset);
        }

        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return s_registered.TryGetValue(path, out List<Object> list) ? list.FirstOrDefault() : null;
        }

        public static Object[] LoadAll(string path)
        {
            return s_registered.TryGetValue(path, out List<Object> list) ? list.ToArray() : new Object[0];
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>A real HTTP POST of the form (url-encoded UTF-8), run in the background.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task m_task;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return m_task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }

        static int s_pending;

        /// <summary>Requests still on the way; the host runs its frames in real time meanwhile.</summary>
        public static int Pending { get { return s_pending; } }

        public WWW(string url, WWWForm form)
        {
            System.Threading.Interlocked.Increment(ref s_pending);
            m_task = Post(url, form.m_fields.ToArray());
        }

        async Task Post(string url, KeyValuePair<string, string>[] fields)
        {
            try
            {
                HttpResponseMessage response = await s_client.PostAsync(url, new FormUrlEncodedContent(fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            System.Threading.Interlocked.Decrement(ref s_pending);
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name { get; internal set; }
        }

        public enum LoadSceneMode { Single, Additive }

        public static class SceneManager
        {
            /// <summary>Raised once a loaded scene's objects are awake, before their Start.</summary>
            public static event Action<Scene, LoadSceneMode> sceneLoaded;

            internal static void OnLoaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }

            public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
            public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        /// <summary>The host feeds this frame's touches.</summary>
        public static void SetTouches(params Touch[] value) { touches = value; }

        static KeyCode? s_keyDown;

        /// <summary>The host presses a key for this frame.</summary>
        public static void SetKeyDown(KeyCode? key) { s_keyDown = key; }

        /// <summary>
        /// A key given to SetKeyDown stays down for every later frame until the host sets another
        /// key or null; Unity reports GetKeyDown only in the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_keyDown == key; }
    }

    public enum KeyCode { None, Escape }

    public class Camera : Behaviour
    {
        /// <summary>
        /// main is the first camera found on an active object, tagged or not and enabled or not,
        /// while Unity's main is an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        // Screen points are world points here: the host has no real screen.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Contains(Vector2 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: the active collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and no ray is cast: the first enabled collider, in scene
            // order, whose box holds the origin is hit, while Unity casts along the direction and
            // returns the first collider it meets.
            Collider2D hit = Engine.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponentsInChildren<Collider2D>())
                .FirstOrDefault(c => c.enabled && c.Contains(origin));
            return new RaycastHit2D { collider = hit };
        }
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play, unlike Unity, where a system that does not loop stops
        /// once its particles are done.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) { return m_floats.TryGetValue(name, out float v) ? v : 0; }
        /// <summary>No animation runs here: a trigger starts nothing.</summary>
        public void SetTrigger(string name) { }
    }

    public struct AnimatorStateInfo { }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>The signed-in player: the one that SOCIAL_PLAYER_ID names; with none set, sign-in fails.</summary>
    public class LocalUser
    {
        public string id { get; private set; } = "";
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            string player = Environment.GetEnvironmentVariable("SOCIAL_PLAYER_ID");
            authenticated = !string.IsNullOrEmpty(player);
            id = authenticated ? player : "";
            Engine.Defer(() => callback?.Invoke(authenticated));
        }
    }

    /// <summary>Stand-in for the sign-in and leaderboard service behind UnityEngine.Social.</summary>
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        /// <summary>Best score per board, for the signed-in player.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok && (!Scores.TryGetValue(board, out long best) || score > best)) Scores[board] = score;
            Engine.Defer(() => callback?.Invoke(ok));
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboard of " + localUser.id + ": " + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value)));
        }

        public static void ShowAchievementsUI() { Console.WriteLine("[Social] achievements of " + localUser.id); }
    }
}
