// Stand-in for the game engine (not the engine itself): the world that holds every object, the
// frame loop (wake, Start, Update, invokes, coroutines, plain physics, OnGUI, end-of-frame
// destroys) and scene loading. The host program drives it; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Game time moves by this fixed step times timeScale on every frame, whatever real time
        /// passes, unlike Unity, which uses the measured frame time; with timeScale 0.5 each Frame
        /// adds exactly 0.01 to Time.time.
        /// </summary>
        public const float FrameStep = 0.02f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static float lookX, lookY;
        static int frameCount;
        static readonly HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The scenes in build order; the host names them.</summary>
        public static string[] Scenes = new string[0];
        /// <summary>Builds the objects of the named scene; set by the host.</summary>
        public static Action<string> BuildScene;
        /// <summary>Where the console lines of the scripts go.</summary>
        public static Action<string> Log = Console.WriteLine;
        public static string ActiveScene { get; internal set; } = "";
        public static bool QuitRequested { get; internal set; }
        internal static string pendingScene;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public Action action;
            public float at, repeat;
        }

        /// <summary>Empties the world: objects, invokes, time, input and the loaded PlayerPrefs.</summary>
        public static void Reset(string dataPath)
        {
            foreach (Transform t in roots.ToList()) MarkDestroyed(t.gameObject);
            roots.Clear(); destroyQueue.Clear(); AsyncOperation.Clear(); invokes.Clear(); coroutines.Clear(); keysDown.Clear(); touching.Clear();
            lookX = lookY = 0;
            Time.timeScale = 1f; Time.time = 0f; Time.timeSinceLevelLoad = 0f; Time.deltaTime = 0f;
            ActiveScene = ""; pendingScene = null; QuitRequested = false;
            Application.persistentDataPath = Application.dataPath = dataPath;
            PlayerPrefs.Load();
        }

        public static void LoadScene(string name)
        {
            foreach (Transform t in roots.ToList())
                if (!t.gameObject.kept) MarkDestroyed(t.gameObject);
            roots.RemoveAll(t => t.gameObject.destroyed);
            invokes.RemoveAll(i => i.target != null && i.target.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            ActiveScene = name;
            Time.timeSinceLevelLoad = 0f;
            BuildScene?.Invoke(name);
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void Look(float dx, float dy) { lookX = dx; lookY = dy; }

        /// <summary>Runs one frame of FrameStep real seconds.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            List<Behaviour> live = LiveBehaviours();
            foreach (Behaviour b in live)
                if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in live)
                if (b.started && IsLive(b)) Send(b, "Update");

            RunInvokes();
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                bool ready = co.waitingOn is AsyncOperation op ? op.isDone : frameCount >= co.resumeFrame && Time.time >= co.resumeAt;
                if (ready && !Step(co)) coroutines.Remove(co);
            }

            // Physics steps once per frame here, after Update and the coroutines, and over the
            // frame's whole deltaTime; Unity runs its fixed-rate physics steps before Update.
            Physics.Simulate(Time.deltaTime);
            Contacts();

            // OnGUI gets exactly one call per frame here, while Unity may call it several times a
            // frame, once per GUI event.
            foreach (Behaviour b in LiveBehaviours())
                if (b.started && IsLive(b)) Send(b, "OnGUI");

            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            AsyncOperation.Check();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
            keysDown.Clear();
            lookX = lookY = 0;
        }

        static bool IsLive(Behaviour b) => b && b.enabled && b.owner.activeInHierarchy;

        static List<Behaviour> LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.enabled) list.Add(b);
            return list;
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.gameObject.destroyed) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToList()) WakeComponent(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void WakeComponent(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed || !b.owner.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.owner.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void StopInactiveCoroutines() =>
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);

        /// <summary>Calls a message method of any access on a script, if it has one.</summary>
        public static bool Send(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour) || !target) return false;
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null) return false;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            object result;
            try { result = m.Invoke(target, pass); }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return true;
            }
            if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            return true;
        }

        // As the engine does, a script's exception is logged and the frame goes on.
        internal static void Report(Exception e) =>
            Log("EXCEPTION " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });

        internal static void Later(float time, Action action) =>
            invokes.Add(new Invocation { action = action, at = Time.time + time, repeat = -1f });

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove(inv);
                if (inv.action != null) { inv.action(); continue; }
                if (!inv.target) { invokes.Remove(inv); continue; }
                if (!Send(inv.target, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { Report(e); return false; }
            object y = co.routine.Current;
            co.waitingOn = y;
            co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
            co.resumeFrame = frameCount + 1;
            return true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                MarkDestroyed(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // Copies an object, its children and components with their field values; references to
        // objects inside the copy point at their copies.
        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, active = source.active };
            if (parent != null) { roots.Remove(go.transform); go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and non-serialized ones included, unlike
            // Unity's Instantiate, which carries over only serialized fields. Lists, and arrays
            // whose elements are not Objects, end up shared with the source rather than
            // duplicated.
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        v = na;
                    }
                    f.SetValue(to, v);
                }
        }

        // After the frame's Update: pairs that start to overlap get their contact messages;
        // overlapping 2D pairs with a trigger hear of it every frame.
        static void Contacts()
        {
            var colliders = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Component, Component)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Physics.Overlap(a, b)) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // 3D pairs only get Enter messages in this stub; unlike Unity, no Stay or Exit
                    // message is sent while an overlap lasts or when it ends.
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                    else { Tell(a, "OnCollisionEnter", new Collision(b)); Tell(b, "OnCollisionEnter", new Collision(a)); }
                }
            touching.Clear();
            touching.UnionWith(now);

            var colliders2D = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            for (int i = 0; i < colliders2D.Count; i++)
                for (int j = i + 1; j < colliders2D.Count; j++)
                {
                    Collider2D a = colliders2D[i], b = colliders2D[j];
                    // 2D pairs only get OnTriggerStay2D here, never OnTriggerEnter2D or
                    // OnTriggerExit2D, and unlike Unity neither collider needs a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Physics2D.Overlap(a, b))
                    { Tell(a, "OnTriggerStay2D", b); Tell(b, "OnTriggerStay2D", a); }
                }
        }

        static void Tell(Component at, string message, object arg)
        {
            if (!at || !at.gameObject.activeInHierarchy) return;
            // Only enabled scripts hear contact messages here, whereas Unity also sends collision
            // and trigger messages to disabled MonoBehaviours.
            foreach (Component c in at.gameObject.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled) Send(mb, message, arg);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}
