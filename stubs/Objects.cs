// Stand-in for the Unity engine's objects and frame loop: game objects, components, the life of a
// MonoBehaviour, Invoke and coroutines, Instantiate and scene loading. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        /// <summary>
        /// Only public instance fields are carried to the clone's components, so private fields,
        /// even ones Unity would serialize, start at their defaults here.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            var map = new Dictionary<object, object>();
            bool was = Host.loading;
            Host.loading = true;
            GameObject copy = original.CopyTree(map, null);
            foreach (var pair in map) {
                if (pair.Key is GameObject) continue;
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            Host.loading = was;
            if (!was) copy.Refresh();
            return copy;
        }

        // References into the copied tree point at the copies, as the engine's Instantiate does.
        static object Remap(object v, Dictionary<object, object> map) {
            if (v is Array a) {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType) {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in l) n.Add(Remap(o, map));
                return n;
            }
            return v != null && map.TryGetValue(v, out object c) ? c : v;
        }

        /// <summary>
        /// Any object here keeps its whole tree, unlike Unity, which accepts only root objects and
        /// their components.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) {
            ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object {
        public string name;
        public string tag = "Untagged";
        // A prefab: never in the scene, only copied.
        public bool asset;
        internal bool kept;
        bool active = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
            if (!Host.loading) Refresh();
        }

        // Calls Awake, OnEnable and OnDisable where the active state of this tree changed.
        internal void Refresh() {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) m.Enable(activeInHierarchy);
            foreach (Transform c in transform.children.ToArray()) c.gameObject.Refresh();
        }

        internal GameObject CopyTree(Dictionary<object, object> map, Transform parent) {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.parent = parent;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Skip(1)) map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform c in transform.children) c.gameObject.CopyTree(map, copy.transform);
            return copy;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component c) {
            c.gameObject = this;
            components.Add(c);
            if (!Host.loading && c is MonoBehaviour m) m.Enable(activeInHierarchy);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too here, unlike Unity's GetComponentInChildren, which by
        /// default skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T t = GetComponent<T>();
            foreach (Transform c in transform.children) if (t == null) t = c.gameObject.GetComponentInChildren<T>();
            return t;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // How the host delivers triggers, contacts and animation events.
        public void SendMessage(string method, object arg = null) {
            // A message no behaviour handles is dropped silently here, while Unity's SendMessage
            // by default logs an error.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) m.Call(method, arg);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get => up;
            set {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public Transform root => up == null ? this : up.root;
        public Transform GetChild(int i) => children[i];

        // Parents move their children; rotation and scale are not applied to them.
        public Vector3 position {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public void Rotate(Vector3 eulers) {
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class MonoBehaviour : Component {
        bool awoken, enabled, started;

        internal void Enable(bool on) {
            if (on && !awoken) {
                awoken = true;
                Call("Awake");
            }
            if (on != enabled) {
                enabled = on;
                Call(on ? "OnEnable" : "OnDisable");
            }
        }

        internal void Frame() {
            if (!started) {
                started = true;
                Call("Start");
            }
            Call("Update");
        }

        internal void Call(string method, object arg = null) {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);

        public void InvokeRepeating(string method, float time, float repeatRate) {
            Host.invokes.Add(new Host.Invoked { mb = this, method = method, due = Host.time + time, rate = repeatRate });
        }

        /// <summary>
        /// Whatever the routine yields, it resumes on the next frame, so a wait such as
        /// WaitForSeconds lasts one frame here, unlike in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) Host.routines.Add((this, routine));
        }
    }

    public class WaitForEndOfFrame {
    }

    // The host's side of the engine: the objects of the loaded scenes and the frame loop.
    public static class Host {
        public class Invoked {
            public MonoBehaviour mb;
            public string method;
            public float due, rate;
        }

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Invoked> invokes = new List<Invoked>();
        internal static List<(MonoBehaviour mb, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        public static float time;
        internal static bool loading;
        // Builds scene n of the program, as its scene file would.
        public static Action<int> buildScene;

        public static void Reset() {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            time = 0;
        }

        // One frame of dt seconds: Start for the new, Update for the others, due invokes, coroutines.
        public static void Frame(float dt) {
            Time.deltaTime = dt;
            time += dt;
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToArray()) {
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) m.Frame();
            }
            foreach (Invoked i in invokes.Where(i => i.due <= time + 1e-4f).ToArray()) {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                i.mb.Call(i.method);
            }
            foreach (var r in routines.ToArray()) {
                if (routines.Contains(r) && !r.routine.MoveNext()) routines.Remove(r);
            }
            Input.mouseDown = false;
        }

        internal static void Load(int scene) {
            Func<Component, bool> gone = c => !c.transform.root.gameObject.kept;
            // Objects dropped by a scene load get no OnDisable or OnDestroy here, unlike in Unity.
            objects.RemoveAll(g => gone(g.transform));
            invokes.RemoveAll(i => gone(i.mb));
            routines.RemoveAll(r => gone(r.mb));
            int first = objects.Count;
            loading = true;
            buildScene(scene);
            loading = false;
            foreach (GameObject g in objects.Skip(first).ToArray()) g.Refresh();
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The scene is built at once here, while Unity's LoadScene finishes it on the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}
