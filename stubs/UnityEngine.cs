// Stand-in for the Unity engine, a host that this machine lacks: only the members that the game's
// scripts call, each doing its work as plainly as it can, in simulated time. Engine is the host's side.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool kept;

        public static void DontDestroyOnLoad(Object target) { target.kept = true; }
    }

    public class GameObject : Object {
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) {
            activeSelf = value;
            Console.WriteLine(name + ".SetActive(" + value + ")");
        }

        // Unity calls Awake as soon as the component is added.
        public T AddComponent<T>() where T : MonoBehaviour, new() {
            T behaviour = new T();
            Engine.behaviours.Add(behaviour);
            behaviour.Run("Awake");
            return behaviour;
        }
    }

    public class MonoBehaviour : Object {
        class Routine { public string name; public IEnumerator body; public int due; }

        readonly List<Routine> routines = new List<Routine>();
        bool started;

        internal object Run(string method) {
            return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void SendMessage(string methodName) { Run(methodName); }

        // Runs the body up to its first yield at once.
        public void StartCoroutine(string methodName) {
            Routine routine = new Routine { name = methodName, body = (IEnumerator)Run(methodName) };
            routines.Add(routine);
            Resume(routine);
        }

        // Stops every coroutine of that name, the running one included.
        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

        void Resume(Routine routine) {
            if (routine.body.MoveNext() && routines.Contains(routine)) {
                routine.due = Engine.frame + ((WaitForSeconds)routine.body.Current).frames;
            } else {
                routines.Remove(routine);
            }
        }

        internal void Step() {
            if (!started) {
                started = true;
                Run("Start");
            }
            Run("Update");
            foreach (Routine routine in routines.ToArray()) {
                if (routines.Contains(routine) && routine.due <= Engine.frame) Resume(routine);
            }
            Run("OnGUI");
        }
    }

    /// <summary>The host's side of the engine: the behaviours of the loaded scenes and the frames.</summary>
    public static class Engine {
        public const int framesPerSecond = 30;
        public static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        public static int frame;

        /// <summary>Runs one frame; a tap at the screen point (x, y) reaches this frame's GUI.Button calls.</summary>
        public static void Frame((float x, float y)? tap = null) {
            GUI.drawn.Clear();
            GUI.tap = tap;
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) behaviour.Step();
            GUI.tap = null;
            frame++;
        }
    }

    public class WaitForSeconds {
        internal readonly int frames;

        public WaitForSeconds(float seconds) { frames = (int)Math.Round(seconds * Engine.framesPerSecond); }
    }

    public static class Application {
        public static string loadedLevelName;

        // Behaviours that were not passed to DontDestroyOnLoad go with the old scene.
        public static void LoadLevel(string name) {
            loadedLevelName = name;
            Console.WriteLine("Application.LoadLevel(" + name + ")");
            Engine.behaviours.RemoveAll(b => !b.kept);
        }

        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
    }

    /// <summary>Kept as key=value lines in a text file, so that a later launch sees what an earlier one stored.</summary>
    public static class PlayerPrefs {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key) { return Read().TryGetValue(key, out string value) ? int.Parse(value) : 0; }

        public static void SetInt(string key, int value) {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>The renderer's stand-in: each frame's draws and buttons are kept for the host to print.</summary>
    public static class GUI {
        public static GUISkin skin;
        public static Color color = new Color(1, 1, 1, 1);
        public static readonly List<(string name, Rect rect)> drawn = new List<(string, Rect)>();
        internal static (float x, float y)? tap;

        public static void DrawTexture(Rect position, Texture image) { drawn.Add((image.name, position)); }

        public static bool Button(Rect position, string text) {
            drawn.Add(("button", position));
            return tap is (float x, float y) && x >= position.x && x < position.x + position.width
                && y >= position.y && y < position.y + position.height;
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Screen {
        public static int width, height;
    }

    /// <summary>Missing art: a blank placeholder of a given size.</summary>
    public class Texture : Object {
        public int width, height;

        public Texture(string name, int width, int height) {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class GUISkin : Object { }

    public static class Resources {
        // The asset is missing: a blank placeholder of that name.
        public static Object Load(string path) { return new GUISkin { name = path }; }
    }

    /// <summary>Unity's bridge to Java: here the Java class is the C# class of the same full name.</summary>
    public class AndroidJavaObject : IDisposable {
        readonly object target;

        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args) {
            return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        readonly Type type;

        public AndroidJavaClass(string className) : base(null) { type = Type.GetType(className); }

        public T GetStatic<T>(string fieldName) {
            return (T)(object)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
        }
    }
}
