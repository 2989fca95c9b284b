// Stand-in for the Unity engine: only what the scripts call, with Unity's meaning. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var g = (GameObject)original.MemberwiseClone();
            g.components = new();
            Engine.objects.Add(g);
            foreach (Component c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                if (k is Transform t) { t.children = new(); t.parent = null; }
                g.components.Add(k);
            }
            g.transform.SetParent(parent);
            foreach (Transform child in original.transform.children.ToList()) Instantiate(child.gameObject, g.transform);
            Engine.Wake(g);
            return g;
        }

        public static void Destroy(Object o)
        {
            // Destruction takes effect at once here, whereas Unity defers it until the end of the
            // current frame.
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
                g.transform.SetParent(null);
                Engine.objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            }
            o.destroyed = true;
        }

        /// <summary>
        /// A component passed here fails the cast, whereas Unity accepts one and keeps its whole
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Active<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new();

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Add((Component)Activator.CreateInstance(t));
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new();

        public Transform parent { get; internal set; }
        // Parent rotation and scale are left out.
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }
        public Vector3 up => localRotation * Vector3.up;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// Only a direct child's exact name matches; Unity also takes a slash-separated path to a
        /// deeper child.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetAsLastSibling()
        {
            parent?.children.Remove(this);
            parent?.children.Add(this);
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public struct Rect { public float width, height; }

    public class RectTransform : Transform { public Rect rect; }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
        public void InvokeRepeating(string method, float time, float repeat) => Engine.invokes.Add((this, method, Time.time + time, repeat));
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(c => c.b == this && c.method == method);

        // Runs the coroutine to its end at once.
        public void StartCoroutine(IEnumerator routine)
        {
            // A yielded null or wait is passed over without delay, whereas Unity would suspend the
            // routine for a frame or for the wait's time.
            while (routine.MoveNext())
                if (routine.Current is IEnumerator inner) StartCoroutine(inner);
        }
    }

    // The stand-in's own frame loop (not a Unity type), and the host's hook that builds a scene.
    public static class Engine
    {
        public static Action<string> Load;
        public static List<GameObject> objects = new();
        internal static List<(MonoBehaviour b, string method, float due, float repeat)> invokes = new();
        static HashSet<(Collider, Collider)> touching = new();

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        // Engine messages are found by name, whatever their access; a script's exception is printed.
        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!b || m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        // Both sides are told: of a collision with a Collision, of a trigger with the other collider.
        static void Touch(Collider a, Collider b, string method)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(m, method, method == "OnCollisionEnter" ? new Collision { gameObject = other.gameObject } : other);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, Math.Round(seconds / 0.02f)); i++) Frame();
        }

        static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Active<MonoBehaviour>();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live) if (b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Rigidbody r in Active<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;

            List<Collider> cs = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            // Colliders meet as spheres scaled by x and need no Rigidbody, whereas Unity sends
            // collision and trigger messages only when one of the pair has a Rigidbody.
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if (cs[i].gameObject != cs[j].gameObject && (cs[i].transform.position - cs[j].transform.position).magnitude
                        < cs[i].radius * cs[i].transform.localScale.x + cs[j].radius * cs[j].transform.localScale.x)
                        now.Add((cs[i], cs[j]));
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)))
                Touch(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Touch(a, b, "OnTriggerExit");
            touching = now;

            invokes.RemoveAll(c => !c.b);
            foreach (var c in invokes.Where(c => c.due <= Time.time).ToList())
            {
                // Skipped if cancelled; a repeat is queued first, so that the call may cancel it.
                if (!invokes.Remove(c)) continue;
                if (c.repeat > 0) invokes.Add((c.b, c.method, c.due + c.repeat, c.repeat));
                Send(c.b, c.method);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;
        // Yaw, pitch and roll turn about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            System.Numerics.Vector3 t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f, Deg2Rad = 0.01745329f;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
        public bool enabled;
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string s) => state = s;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip c) => Console.WriteLine("sound: " + c?.name);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision { public GameObject gameObject; }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new();
        public void AddField(string field, string value) => fields[field] = value;
        public void AddField(string field, int value) => fields[field] = value.ToString();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;
        // The screen: a changed text on an active object is printed.
        public string text
        {
            get => shown;
            set { if (value != shown && gameObject.activeInHierarchy) System.Console.WriteLine(name + ": " + value); shown = value; }
        }
    }

    public class InputField : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name)
        {
            // The scene is torn down and rebuilt inside this call, whereas Unity completes a
            // LoadScene in the next frame.
            foreach (GameObject g in Engine.objects.Where(o => !o.transform.parent && !o.kept).ToList()) Object.Destroy(g);
            Engine.Load(name);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text = ""; }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        Func<Task<HttpResponseMessage>> send;
        public long responseCode;
        public bool isNetworkError;
        public DownloadHandler downloadHandler = new();

        public static UnityWebRequest Get(string url) => new UnityWebRequest { send = () => client.GetAsync(url) };
        public static UnityWebRequest Post(string url, WWWForm form) =>
            new UnityWebRequest { send = () => client.PostAsync(url, new FormUrlEncodedContent(form.fields)) };

        public object SendWebRequest()
        {
            try
            {
                // The request finishes before this returns, and null comes back. Unity returns an
                // operation that completes over later frames, which a coroutine waits on.
                HttpResponseMessage response = send().Result;
                responseCode = (long)response.StatusCode;
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception) { isNetworkError = true; }
            return null;
        }
    }
}
