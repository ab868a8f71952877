// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the life cycle,
// scenes and coroutines, only as far as the game's scripts call them. Engine runs the frames that
// Unity would run; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

    public class Object {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) {
            return !(o is null) && !o.destroyed;
        }
        public static bool operator ==(Object a, Object b) {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }
        public override bool Equals(object o) {
            return o is Object other ? this == other : o is null && !this;
        }
        public override int GetHashCode() {
            return RuntimeHelpers.GetHashCode(this);
        }
        public override string ToString() {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object o) {
            // Destruction happens at once and calls neither OnDisable nor OnDestroy; Unity
            // destroys at the end of the frame and calls both.
            if (!o) return;
            if (o is GameObject g) g.destroy();
            else if (o is Component c) c.gameObject.removeComponent(c);
            else o.destroyed = true;
        }
        /// <summary>Components of the objects in the loaded scenes.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.objects.Where(g => g.inScene).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
        public static void DestroyImmediate(Object o) {
            Destroy(o);
        }
        public static void DontDestroyOnLoad(Object o) {
            GameObject g = o is Component c ? c.gameObject : (GameObject)o;
            g.transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// Clones the object with its children and components; references inside the original
        /// point at the clone's own parts. The clone wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Engine.Build(() => {
                clone = cloneTree(original, map);
                clone.name = original.name + "(Clone)";
                // Every instance field declared below MonoBehaviour or Component is copied,
                // private and unserialized ones too, so a MonoBehaviour's enabled flag is not
                // copied and list fields stay shared with the original; Unity copies only
                // serialized fields, gives the clone its own lists and keeps enabled.
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                f.SetValue(pair.Value, remap(f.GetValue(c), map));
            });
            return clone;
        }

        static GameObject cloneTree(GameObject original, Dictionary<Object, Object> map) {
            GameObject g = new GameObject(original.name);
            g.tag = original.tag;
            g.active = original.active;
            g.transform.position = original.transform.position;
            g.transform.localScale = original.transform.localScale;
            g.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components)
                if (!(c is Transform)) map[c] = g.attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform)
                cloneTree(child.gameObject, map).transform.SetParent(g.transform);
            return g;
        }

        static object remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o)
                return o is not null && map.ContainsKey(o) ? map[o] : value;
            if (value is Array a) {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is Delegate d && d.Target != null && !(d.Target is Object)) {
                // A handler that closes over parts of the original is pointed at the clone's parts.
                object target = RuntimeHelpers.GetUninitializedObject(d.Target.GetType());
                foreach (FieldInfo f in d.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(target, remap(f.GetValue(d.Target), map));
                return Delegate.CreateDelegate(d.GetType(), target, d.Method);
            }
            return value;
        }
    }

    public sealed class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        internal bool asset;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.asset && activeInHierarchy; } }

        internal T attach<T>(T c) where T : Component {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component {
            T c = attach((T)Activator.CreateInstance(typeof(T)));
            Engine.Refresh();
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform) {
                if (!child.gameObject.active) continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SetActive(bool value) {
            active = value;
            Engine.Refresh();
        }

        /// <summary>Active objects of the loaded scenes only.</summary>
        public static GameObject Find(string name) {
            return Engine.objects.FirstOrDefault(g => g.inScene && g.name == name);
        }

        /// <summary>Stand-in for a prefab asset: kept out of the scenes, never woken.</summary>
        public GameObject MakePrefab() {
            asset = true;
            return this;
        }

        internal void removeComponent(Component c) {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour m) m.routines.Clear();
        }

        internal void destroy() {
            foreach (Transform child in transform) child.gameObject.destroy();
            foreach (Component c in components.ToArray()) removeComponent(c);
            destroyed = true;
            transform.detach();
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
        public T GetComponentInChildren<T>() {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component, IEnumerable {
        /// <summary>
        /// Only the world position is stored, so moving a parent leaves its children where they
        /// are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) {
            SetParent(p, true);
        }
        /// <summary>
        /// worldPositionStays is ignored.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            detach();
            parentTransform = p;
            if (p != null) p.children.Add(this);
            Engine.Refresh();
        }
        internal void detach() {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public Transform GetChild(int index) {
            return children[index];
        }
        public int GetSiblingIndex() {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }
        /// <summary>
        /// Adds to the stored angles, while Unity rotates about local axes through a quaternion.
        /// </summary>
        public void Rotate(Vector3 eulers) {
            eulerAngles += eulers;
        }
        public IEnumerator GetEnumerator() {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool enabledNow;
        internal bool started;
        internal List<Routine> routines = new List<Routine>();

        public Coroutine StartCoroutine(IEnumerator routine) {
            Routine r = new Routine { body = routine };
            routines.Add(r);
            r.step();
            return new Coroutine();
        }
        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine((IEnumerator)Engine.method(GetType(), methodName).Invoke(this, null));
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject {
            T o = (T)Activator.CreateInstance(typeof(T));
            o.name = typeof(T).Name;
            // Only OnEnable is called here; Unity calls Awake first.
            Engine.call(o, "OnEnable");
            return o;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    internal class Routine {
        internal IEnumerator body;
        internal float wait;
        internal bool done;

        internal void step() {
            if (!body.MoveNext()) done = true;
            else wait = body.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }

    /// <summary>
    /// The engine's loop: wakes components (Awake, OnEnable) as their objects come into the scene,
    /// and runs frames: Start, FixedUpdate, Update, coroutines and OnGUI.
    /// </summary>
    public static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        static int building;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo method(Type type, string name) {
            if (!methods.TryGetValue((type, name), out MethodInfo m)) {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            return m;
        }
        internal static void call(object target, string name) {
            MethodInfo m = method(target.GetType(), name);
            if (m == null) return;
            try {
                m.Invoke(target, null);
            } catch (TargetInvocationException e) {
                throw e.InnerException;
            }
        }

        /// <summary>Builds objects whose fields are set before any of them wakes.</summary>
        public static void Build(Action build) {
            building++;
            try {
                build();
            } finally {
                building--;
            }
            Refresh();
        }

        internal static void Refresh() {
            if (building > 0) return;
            foreach (GameObject g in objects.ToArray()) {
                bool inScene = g.inScene;
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) {
                    // Leaving the scene calls no OnDisable, unlike Unity.
                    if (!inScene) {
                        m.enabledNow = false;
                        m.routines.Clear();
                        continue;
                    }
                    if (!m.awoken) {
                        m.awoken = true;
                        call(m, "Awake");
                    }
                    // OnEnable is called even when enabled is false, and setting enabled calls
                    // neither OnEnable nor OnDisable; in Unity both follow the enabled flag.
                    if (!m.enabledNow && !m.destroyed && g.inScene) {
                        m.enabledNow = true;
                        call(m, "OnEnable");
                    }
                }
            }
        }

        static IEnumerable<MonoBehaviour> running() {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.enabled).ToArray();
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            SceneManagement.SceneManager.loadPending();
            foreach (MonoBehaviour m in running())
                if (!m.started && m) {
                    m.started = true;
                    call(m, "Start");
                }
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour m in running())
                    if (m.started && m && m.gameObject.inScene) call(m, step);
            // Coroutines of a behaviour whose enabled is false pause here; Unity keeps running
            // them until the object is deactivated.
            foreach (MonoBehaviour m in running())
                foreach (Routine r in m.routines.ToArray()) {
                    r.wait -= deltaTime;
                    if (r.wait <= 0 && !r.done && m.gameObject.inScene) r.step();
                    if (r.done) m.routines.Remove(r);
                }
            foreach (MonoBehaviour m in running())
                if (m.started && m && m.gameObject.inScene) call(m, "OnGUI");
        }

        /// <summary>Destroys every object, kept ones too: a new start.</summary>
        public static void Reset() {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) g.destroy();
            objects.Clear();
            SceneManagement.SceneManager.reset();
        }

        /// <summary>Destroys the scene's objects but the kept ones and the prefabs made at start.</summary>
        internal static void unloadScene() {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.kept) g.destroy();
        }
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string activeScene = string.Empty;
        static string pending;

        /// <summary>The host registers how each scene is built.</summary>
        public static void Register(string sceneName, Action build) {
            scenes[sceneName] = build;
        }

        /// <summary>As in Unity, the scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) {
            pending = sceneName;
        }

        public static Scene GetActiveScene() {
            return new Scene { name = activeScene };
        }

        internal static void loadPending() {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            Engine.unloadScene();
            activeScene = sceneName;
            Engine.Build(scenes[sceneName]);
        }

        internal static void reset() {
            pending = null;
            activeScene = string.Empty;
        }
    }
}
