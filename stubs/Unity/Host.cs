// Stand-in for the Unity engine: the host's handle on the player loop (simulated time, one thread), scenes and input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every Step advances time by exactly this, while Unity's frame time varies from frame to
        /// frame.
        /// </summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }
        public static event Action<string> Log;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Action tweens;          // LeanTween's per-frame update
        internal static Action resetHooks;      // cleared by Reset (LeanTween, records)
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static int suspended;
        internal static double now, delta;
        internal static int frame;
        internal static string activeScene = "";

        internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public int frame; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Destroys the roots not kept by DontDestroyOnLoad, then runs the builder; its objects wake as on a scene load.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (var g in roots.Where(g => !g.persistent).ToList()) DestroyNow(g);
            activeScene = name;
            Suspended(build);
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end && !QuitRequested) Step();
        }

        /// <summary>
        /// A key given here counts as held only during the next Step, while Unity reports a real
        /// key as held until it is released.
        /// </summary>
        public static void HoldKeys(params KeyCode[] keys) => keysNext.UnionWith(keys);
        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void Focus(bool focused) => Broadcast("OnApplicationFocus", focused);

        public static void Step()
        {
            frame++;
            delta = FrameTime;
            now += FrameTime;
            keysHeld.Clear(); keysHeld.UnionWith(keysNext); keysNext.Clear();
            foreach (var op in pendingLoads.ToList()) { pendingLoads.Remove(op); LoadScene(op.scene); op.isDone = true; }

            var snapshot = behaviours.ToArray();
            foreach (var m in snapshot)
                if (m.live && !m.started)
                {
                    m.started = true;
                    Call(m, "Start");
                    // the app has focus: a script that starts gets OnApplicationFocus(true), as in Unity
                    var focus = FindMethod(m.GetType(), "OnApplicationFocus", 1);
                    if (focus != null) Call(m, focus, true);
                }
            foreach (var m in snapshot) if (m.live && m.started) Call(m, "Update");

            foreach (var i in invokes.Where(i => i.due <= now + 1e-6 && i.frame < frame).ToList())
            {
                invokes.Remove(i);
                if (!i.owner) continue;
                MethodInfo method = FindMethod(i.owner.GetType(), i.method, 0);
                if (method == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, method);
            }

            foreach (var c in coroutines.ToArray()) if (!c.done && c.Ready()) c.Advance();
            coroutines.RemoveAll(c => c.done);

            tweens?.Invoke();

            keysHeld.Clear();
            while (pendingDestroy.Count > 0)
            {
                var o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Reset()
        {
            foreach (var g in AllObjects().ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); pendingLoads.Clear();
            pendingAwake.Clear(); suspended = 0;
            scenes.Clear(); activeScene = "";
            keysNext.Clear(); keysHeld.Clear();
            now = delta = 0; frame = 0;
            QuitRequested = false;
            EventSystems.EventSystem.current = null;
            resetHooks?.Invoke();
        }

        // Scene deserialisation helper: null serialised fields (public or [SerializeField], not [HideInInspector]) of the
        // components under root get blank placeholders: a child named after the field carrying the field's type
        // (placeholders' own fields are filled too, two levels deep, never with a type already above them);
        // Sprite/AudioClip fields get blank assets; null arrays and lists become empty.
        public static void FillPlaceholders(GameObject root)
        {
            // Unity leaves an unassigned object reference null; here child objects and blank
            // assets take its place, while the empty arrays and lists match what Unity's
            // serializer gives.
            var queue = new Queue<(Component c, List<Type> above)>();
            foreach (var g in root.Subtree()) foreach (var c in g.components) queue.Enqueue((c, new List<Type>()));
            Suspended(() =>
            {
                while (queue.Count > 0)
                {
                    var (c, above) = queue.Dequeue();
                    for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                            Type ft = f.FieldType;
                            object value = f.GetValue(c);
                            if (value is Object o ? o : value != null) continue;
                            if (ft == typeof(Sprite) || ft == typeof(AudioClip))
                            {
                                var asset = (Object)Activator.CreateInstance(ft);
                                asset.name = f.Name;
                                f.SetValue(c, asset);
                            }
                            else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                            {
                                var child = new GameObject(f.Name);
                                child.transform.SetParent(c.transform, false);
                                if (ft == typeof(GameObject)) { f.SetValue(c, child); continue; }
                                var added = child.AddComponent(ft);
                                f.SetValue(c, added);
                                if (!(added is Transform) && above.Count < 2 && !above.Contains(ft) && ft != c.GetType())
                                    queue.Enqueue((added, new List<Type>(above) { c.GetType() }));
                            }
                            else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                            else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                        }
                }
            });
        }

        // ---- the engine's side ----

        internal static void WriteLog(string line) => Log?.Invoke(line);

        // Every live GameObject, roots in order, each followed by its descendants.
        internal static IEnumerable<GameObject> AllObjects()
        {
            for (int i = 0; i < roots.Count; i++)
                foreach (var g in roots[i].Subtree()) yield return g;
        }

        // Runs code that creates objects (scene builder, Instantiate); their behaviours wake afterwards.
        internal static void Suspended(Action build)
        {
            // Unity runs Awake and OnEnable of an instantiated object's scripts before Instantiate
            // returns; here they wait until the outermost Suspended call ends, in the order the
            // scripts were added.
            suspended++;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { suspended--; }
            if (suspended > 0) return;
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var m in list) m.pending = false;
            foreach (var m in list) Refresh(m);
        }

        internal static void Added(MonoBehaviour m)
        {
            behaviours.Add(m);
            if (suspended > 0) { m.pending = true; pendingAwake.Add(m); }
            else Refresh(m);
        }

        // Brings a behaviour's callbacks in line with its object's state: Awake once active, OnEnable/OnDisable.
        internal static void Refresh(MonoBehaviour m)
        {
            if (m.destroyed || m.pending) return;
            if (m.gameObject.activeInHierarchy && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.destroyed) return;
            bool shouldLive = m.gameObject.activeInHierarchy && m.enabled;
            if (shouldLive && !m.live) { m.live = true; Call(m, "OnEnable"); }
            else if (!shouldLive && m.live) { m.live = false; Call(m, "OnDisable"); }
            if (!m.gameObject.activeInHierarchy) m.StopAllCoroutines();
        }

        // Applies a change to go (activation, parent) and fires the callbacks that follow from it.
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var list = go.Subtree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            change();
            foreach (var m in list) Refresh(m);
        }

        /// <summary>
        /// Destroying a Transform alone does nothing here, without the error Unity logs for it.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var objects = g.Subtree().ToList();
                var monos = objects.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList();
                foreach (var m in monos) if (m.live) { m.live = false; Call(m, "OnDisable"); }
                foreach (var m in monos) if (m.awoken) Call(m, "OnDestroy");
                foreach (var m in monos) { m.StopAllCoroutines(); m.CancelInvoke(); }
                var p = g.transform.parentT;
                if (p != null) p.children.Remove(g.transform); else roots.Remove(g);
                foreach (var x in objects) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
            }
            else if (o is MonoBehaviour m)
            {
                if (m.live) { m.live = false; Call(m, "OnDisable"); }
                if (m.awoken) Call(m, "OnDestroy");
                m.StopAllCoroutines(); m.CancelInvoke();
                m.gameObject.components.Remove(m);
                m.destroyed = true;
            }
            else if (o is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; }
            else if (!(o is Component)) o.destroyed = true;
        }

        internal static void Quit()
        {
            QuitRequested = true;
            Broadcast("OnApplicationQuit");
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (var m in behaviours.ToArray())
                if (!m.destroyed && m.awoken && m.gameObject.activeInHierarchy)
                {
                    var method = FindMethod(m.GetType(), message, args.Length);
                    if (method != null) Call(m, method, args);
                }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A method by name and arity, public or not, declared on the script's own classes.
        internal static MethodInfo FindMethod(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
            return methods[(type, name, arity)] = found;
        }

        static object Call(MonoBehaviour m, string name)
        {
            var method = FindMethod(m.GetType(), name, 0);
            return method == null ? null : Call(m, method);
        }

        // Calls a script method; an exception is logged and the loop goes on, as in Unity.
        static object Call(MonoBehaviour m, MethodInfo method, params object[] args)
        {
            try { return method.Invoke(m, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }
    }
}
