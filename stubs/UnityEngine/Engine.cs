// Stand-in for the Unity engine: the player loop. It builds the scenes that the Host registers,
// sends the scripts their messages in Unity's order, runs coroutines, clones and destroys objects,
// and loads scenes. The Host and the tests drive it through its public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static object pendingLevel;
        static int building;

        internal static double Clock;
        public static int FrameCount { get; private set; }

        /// <summary>What the scripts threw; the engine prints each and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Runs once a frame after the scripts' updates (the plug-ins' own loops).</summary>
        public static event Action Ticked;

        /// <summary>Runs when everything is reset, so the plug-ins drop their state too.</summary>
        public static event Action Resetting;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Load(string name) { Build(name); }

        internal static void LoadLater(object level) { pendingLevel = level; }

        /// <summary>Lays out objects without messages; Awake and OnEnable follow for all at the end.</summary>
        static void Lay(Action layout)
        {
            int first = objects.Count;
            building++;
            try { layout(); }
            finally { building--; }
            Awaken(objects.Skip(first).ToList());
        }

        static void Build(object level)
        {
            int index = level is int i ? i : scenes.FindIndex(s => s.Key == (string)level);
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("No scene " + level);
            foreach (GameObject root in objects.Where(g => g.transform.parent is null && !kept.Contains(g)).ToList()) Kill(root);
            Application.loadedLevel = index;
            Lay(scenes[index].Value);
        }

        /// <summary>Takes the object out of the scene: a prefab that Instantiate copies.</summary>
        public static GameObject MakeAsset(GameObject root)
        {
            foreach (GameObject g in Subtree(root)) g.asset = true;
            objects.RemoveAll(g => g.asset);
            return root;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            FrameCount++;
            // Every frame lasts exactly FrameTime scaled by timeScale, unlike Unity, where
            // deltaTime is the measured length of the previous frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Clock += Time.deltaTime;
            Time.time = (float)Clock;
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour m in live) Begin(m);
            // FixedUpdate runs exactly once in each frame of this stub, unlike Unity, which calls
            // it zero or more times a frame on its own fixed timestep.
            foreach (MonoBehaviour m in live) if (Runs(m)) Send(m, "FixedUpdate");
            Physics2D.Step(objects);
            foreach (MonoBehaviour m in live)
            {
                Begin(m);
                if (Runs(m)) Send(m, "Update");
            }
            foreach (Coroutine r in coroutines.ToArray())
            {
                if (coroutines.Contains(r) && FrameCount > r.frame && Clock + 1e-6 >= r.until) Resume(r);
            }
            if (Ticked != null) Ticked();
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            if (pendingLevel != null)
            {
                object level = pendingLevel;
                pendingLevel = null;
                Build(level);
            }
            Input.EndFrame();
        }

        /// <summary>A new launch: no objects, scenes, time or input; PlayerPrefs read again.</summary>
        public static void Reset()
        {
            kept.Clear();
            foreach (GameObject root in objects.Where(g => g.transform.parent is null).ToList()) Kill(root);
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            scenes.Clear();
            pendingLevel = null;
            Clock = 0;
            FrameCount = 0;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            PlayerPrefs.Reload();
            Social.Active = new SocialPlatforms.Local();
            if (Resetting != null) Resetting();
            Errors.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour m)
        {
            return !m.destroyed && m.awakened && m.isEnabled && m.owner.activeInHierarchy;
        }

        static void Begin(MonoBehaviour m)
        {
            if (m.started || !Runs(m)) return;
            m.started = true;
            Send(m, "Start");
        }

        internal static void Created(GameObject go) { objects.Add(go); }

        internal static void Added(Component component)
        {
            GameObject go = component.owner;
            if (building == 0 && !go.asset && go.activeInHierarchy) Wake(component);
        }

        static void Awaken(List<GameObject> list)
        {
            foreach (GameObject g in list)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray()) Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (!c.awakened)
            {
                c.awakened = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.isEnabled) Send(c, "OnEnable");
            c.Activated();
        }

        static void Sleep(Component c)
        {
            if (c is Behaviour b && b.isEnabled && c.awakened) Send(c, "OnDisable");
            coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        internal static void SetActive(GameObject go, bool value)
        {
            List<GameObject> before = Subtree(go).Where(g => g.activeInHierarchy).ToList();
            go.active = value;
            if (building > 0 || go.asset) return;
            if (value)
            {
                Awaken(Subtree(go).Where(g => !before.Any(b => ReferenceEquals(b, g))).ToList());
            }
            else
            {
                foreach (GameObject g in before) foreach (Component c in g.components.ToArray()) Sleep(c);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (building > 0 || !b.awakened || b.owner.asset || !b.owner.activeInHierarchy) return;
            Send(b, value ? "OnEnable" : "OnDisable");
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        internal static IEnumerable<Component> Find(Type type)
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType);
        }

        internal static void KeepOnLoad(Object target)
        {
            Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
            while (!(t.parent is null)) t = t.parent;
            kept.Add(t.gameObject);
        }

        /// <summary>Calls a method by name, private or public, as Unity sends its messages.</summary>
        public static object Send(Component target, string name, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(all).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return null;
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var r = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(r);
            Resume(r);
            return r;
        }

        static void Resume(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more)
            {
                coroutines.Remove(r);
                return;
            }
            r.frame = FrameCount;
            // Only WaitForSeconds delays the routine here; any other yielded value, a nested
            // coroutine or IEnumerator included, resumes it on the next frame, unlike Unity, which
            // waits for a yielded coroutine to finish.
            r.until = r.routine.Current is WaitForSeconds wait ? Clock + wait.seconds : 0;
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !doomed.Any(o => ReferenceEquals(o, obj))) doomed.Add(obj);
        }

        /// <summary>OnDisable and OnDestroy, then the object is gone (but keeps its fields).</summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                {
                    bool on = g.activeInHierarchy;
                    foreach (Component c in g.components.ToArray()) End(c, on);
                }
                foreach (GameObject g in all) g.destroyed = true;
                objects.RemoveAll(g => g.destroyed);
                go.transform.Attach(null);
            }
            else if (o is Component c)
            {
                End(c, c.owner.activeInHierarchy);
                c.owner.components.RemoveAll(x => ReferenceEquals(x, c));
            }
        }

        static void End(Component c, bool on)
        {
            if (on) Sleep(c);
            if (c.awakened) Send(c, "OnDestroy");
            c.destroyed = true;
            coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        /// <summary>
        /// Copies a game object with its children and components; references inside the copy point
        /// at the copy's own parts.
        /// </summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            building++;
            try
            {
                copy = Copy(source, null, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                }
                if (place != null) place(copy.transform);
            }
            finally { building--; }
            Awaken(Subtree(copy));
            return (Object)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.Attach(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(all))
                {
                    // Private fields are copied here too unless marked NonSerialized, unlike
                    // Unity's Instantiate, which copies only serialized fields (public or
                    // SerializeField) and leaves the others at their defaults.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            // Lists and other reference values that are neither mapped parts nor Object arrays
            // come back unchanged, so the copy shares them with the original, unlike Unity, which
            // gives a clone its own copy of a serialized list.
            return value;
        }
    }
}
