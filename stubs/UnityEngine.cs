// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// the members the game's scripts call, behaving as Unity does, and Engine, which does the
// engine's part: frames, scripts' Start/Update/FixedUpdate, coroutines and scene loads. There is
// no physics engine and no renderer: contacts and taps come from whoever drives Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>Makes the length 1, or zero when the vector is too short to have a direction.</summary>
        public void Normalize()
        {
            float length = MathF.Sqrt(x * x + y * y + z * z);
            this = length > 1e-5f ? this * (1 / length) : zero;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Vector4 operator /(Vector4 v, float d) => new Vector4(v.x / d, v.y / d, v.z / d, v.w / d);
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public class Transform
    {
        public Vector3 position, localScale = Vector3.one;
        internal Transform Clone() => (Transform)MemberwiseClone();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Copies the object with its components' fields into the current scene.</summary>
        public static GameObject Instantiate(GameObject original) =>
            new GameObject(original.name + "(Clone)", original.components.Select(c => c.Clone()).ToArray())
            { transform = original.transform.Clone() };

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>A new object with these components, in the current scene.</summary>
        public GameObject(string name, params Component[] parts)
        {
            this.name = name;
            foreach (Component part in parts) AddComponent(part);
            Engine.Objects.Add(this);
        }

        internal void AddComponent(Component part)
        {
            part.gameObject = this;
            components.Add(part);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>Calls the method on each script of the object, as Unity's UI and physics do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(script, methodName, value);
            if (!received) Console.WriteLine($"SendMessage {methodName} has no receiver!");
        }

        public override string ToString() =>
            $"{name} {(activeSelf ? "active" : "inactive")} scale {transform.localScale} position {transform.position}: "
            + string.Join(", ", components.Select(c => c.ToString()));
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);
        public override string ToString() => "velocity " + velocity;
    }

    public class AudioSource : Component
    {
        public bool mute, isPlaying;
        public void Play() => isPlaying = true;
        public override string ToString() => (mute ? "muted" : "unmuted") + (isPlaying ? " playing" : "");
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.GetValueOrDefault(name);
        public override string ToString() => string.Join(" ", flags.Select(f => $"{f.Key}={f.Value}"));
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Sprite
    {
        public string name;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
    }

    /// <summary>Kept in a file in persistentDataPath; each change is written at once.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void Save() { }

        public static void DeleteAll() => File.Delete(FilePath);
    }

    public static class Application
    {
        /// <summary>A folder on this machine; the PERSISTENT_DATA_PATH setting moves it.</summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "football");

        /// <summary>There is no renderer: at the end of the frame the screenshot is written as a blank 1x1 PNG.</summary>
        public static void CaptureScreenshot(string filename) => Engine.screenshot = filename;

        internal static void WriteScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
        }

        /// <summary>
        /// Only prints the link in this stub; Unity opens it in the browser or in the app that
        /// handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.Quit = true;
        }
    }

    /// <summary>
    /// The engine's part. Scenes holds how each scene's objects are built; Frame runs one frame of
    /// 1/60 s of play.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool Quit;
        internal static string activeScene, nextScene, screenshot;
        static float time, fixedTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public bool AtEndOfFrame => steps.Current is WaitForEndOfFrame;
        }
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>Back to no scene, no objects and a time scale of 1.</summary>
        public static void Reset()
        {
            Objects.Clear();
            routines.Clear();
            Keys.Clear();
            Quit = false;
            activeScene = nextScene = screenshot = null;
            time = fixedTime = 0;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Finishes a pending scene load, then runs the scripts and coroutines; at the end of the
        /// frame writes a screenshot asked for, then resumes WaitForEndOfFrame. Keys are held for this frame only.
        /// </summary>
        public static void Frame()
        {
            if (nextScene != null) Load();
            // Every frame lasts exactly 1/60 s, scaled by the time scale, whereas Unity measures
            // each frame's real duration. A time scale of 0 gives a deltaTime of 0, as in Unity.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            List<Routine> due = routines.Where(r => !r.AtEndOfFrame && time >= r.resumeAt).ToList();
            // Only Start, FixedUpdate and Update are called in this stub. Unity also calls Awake,
            // OnEnable and LateUpdate, which no script gets here.
            foreach (MonoBehaviour script in Scripts(false))
            {
                script.started = true;
                Call(script, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                foreach (MonoBehaviour script in Scripts(true)) Call(script, "FixedUpdate");
            foreach (MonoBehaviour script in Scripts(true)) Call(script, "Update");
            // Coroutines keep running here after their object is made inactive, unlike Unity,
            // which stops them on deactivation. Only a scene load that removes the owner ends them
            // early.
            foreach (Routine routine in due) Step(routine);
            if (screenshot != null) Application.WriteScreenshot(screenshot);
            screenshot = null;
            foreach (Routine routine in routines.Where(r => r.AtEndOfFrame).ToList()) Step(routine);
            Keys.Clear();
        }

        /// <summary>The scripts of active objects whose Start has run, or has not.</summary>
        static List<MonoBehaviour> Scripts(bool started) =>
            Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.started == started).ToList();

        static void Load()
        {
            Objects.RemoveAll(o => !o.kept);
            routines.RemoveAll(r => !Objects.Contains(r.owner.gameObject));
            activeScene = nextScene;
            nextScene = null;
            Console.WriteLine("Scene " + activeScene);
            Scenes[activeScene]();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) routines.Remove(routine);
            else routine.resumeAt = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static bool Call(MonoBehaviour script, string methodName, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new Color(0, 0, 0);
        public override string ToString() => $"text \"{text}\" color {color}";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public override string ToString() => "sprite " + sprite?.name;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The load finishes at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
