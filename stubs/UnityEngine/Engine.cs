// The engine stand-in's runtime: the object registry, messages found by name, coroutines, Invoke, the frame clock and
// scene loading. It draws nothing. The host and the tests drive it: Start, Step/Run, PressKey, Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static float time, unscaledTime, levelLoadTime;
        internal static float deltaTime;
        internal static int frameCount;
        internal static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        internal static bool mouseUpThisFrame, mouseUpNextFrame;

        /// <summary>Errors and exceptions logged since the start (Debug.LogError, LogException, failing messages).</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        public static string SceneName { get; private set; }

        public static bool Running { get; private set; }

        /// <summary>Starts the engine afresh on a data folder and loads the layout's first scene.</summary>
        public static void Start(string dataPath) { Start(dataPath, null); }

        public static void Start(string dataPath, string scene)
        {
            Shutdown();
            Application.persistentDataPathValue = System.IO.Path.GetFullPath(dataPath);
            System.IO.Directory.CreateDirectory(Application.persistentDataPathValue);
            PlayerPrefs.LoadStore();
            Running = true;
            LoadSceneNow(scene ?? Layout.FirstScene);
        }

        /// <summary>Destroys every object and clears all state, so that a new start begins clean.</summary>
        public static void Shutdown()
        {
            Quietly(() => DestroyObjects(gameObjects.Where(g => g.transform.parent == null && !g.destroyed).ToList()));
            gameObjects.Clear();
            behaviours.Clear();
            routines.Clear();
            invocations.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            pendingOperation = null;
            keysThisFrame.Clear();
            keysNextFrame.Clear();
            mouseUpThisFrame = mouseUpNextFrame = false;
            time = unscaledTime = levelLoadTime = 0f;
            deltaTime = 0f;
            frameCount = 0;
            Time.timeScale = 1f;
            Errors.Clear();
            QuitRequested = false;
            Running = false;
            SceneName = null;
            Resources.ClearCache();
            Input.mousePosition = Vector3.zero;
        }

        static void Quietly(Action a)
        {
            try { a(); } catch (Exception) { }
        }

        // ---------------------------------------------------------------- registry

        internal static void Register(GameObject go) { gameObjects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (mb.gameObject.activeInHierarchy) Activate(new List<MonoBehaviour> { mb });
            }
        }

        public static IEnumerable<GameObject> AllGameObjects() { return gameObjects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset); }

        public static IEnumerable<GameObject> Roots() { return AllGameObjects().Where(g => g.transform.parent == null); }

        internal static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return AllGameObjects().Where(g => g.activeInHierarchy).Cast<Object>();
            return AllGameObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabledFlag))
                .Cast<Object>();
        }

        /// <summary>An active object by name, or by a path of names joined by '/' from a root.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Trim('/').Split('/');
            if (parts.Length == 1)
                return AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == parts[0]);
            foreach (GameObject root in Roots().Where(r => r.activeInHierarchy && r.name == parts[0]))
            {
                Transform t = FindActive(root.transform, parts, 1);
                if (t != null) return t.gameObject;
            }
            // also a path that starts below a root
            foreach (GameObject g in AllGameObjects().Where(g => g.activeInHierarchy && g.name == parts[0]))
            {
                Transform t = FindActive(g.transform, parts, 1);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>The active object down the path's names, among same-named siblings the first active one that leads
        /// on (a closed popup beside an open one of the same name is passed over).</summary>
        static Transform FindActive(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            foreach (Transform child in t.children.Where(c => !c.destroyed && c.name == parts[i] && c.gameObject.activeInHierarchy))
            {
                Transform found = FindActive(child, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo FindMessage(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argc;
            if (messageCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            messageCache[key] = found;
            return found;
        }

        internal static bool HasMessage(MonoBehaviour mb, string name, int argc = 0) { return FindMessage(mb.GetType(), name, argc) != null; }

        /// <summary>Calls a message by name on the most-derived class; an exception is logged, as the engine does.
        /// A message that returns an IEnumerator runs as a coroutine.</summary>
        internal static object CallMessage(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            object result = null;
            try
            {
                result = m.Invoke(m.IsStatic ? null : mb, ConvertArguments(m, args));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            if (result is IEnumerator routine && (name == "Start" || name == "OnMouseDown" || name == "OnEnable"))
                StartCoroutine(mb, routine);
            return result;
        }

        /// <summary>A text argument (an animation event's or a scene's persistent call's) given to a method that takes
        /// a number, a flag or an enum is read as one, as the engine stores those arguments typed.</summary>
        internal static object[] ConvertArguments(MethodBase m, object[] args)
        {
            if (args == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            var converted = (object[])args.Clone();
            for (int i = 0; i < ps.Length && i < args.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (!(args[i] is string text) || t == typeof(string) || t == typeof(object)) continue;
                converted[i] = t.IsEnum ? Enum.Parse(t, text) : System.Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            return converted;
        }

        static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }

        static void Activate(List<MonoBehaviour> list)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                mb.awoken = true;
                Call(mb, "Awake");
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.enableCalled || !mb.enabledFlag || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void HierarchyActivated(GameObject go) { ActivateAll(new[] { go }); }

        static void ActivateAll(IEnumerable<GameObject> roots)
        {
            Activate(roots.SelectMany(r => r.Walk(false)).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToList());
        }

        internal static void HierarchyDeactivated(GameObject go)
        {
            List<GameObject> all = Subtree(go).ToList();
            foreach (MonoBehaviour mb in all.SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
            {
                if (mb.enableCalled && !mb.destroyed)
                {
                    mb.enableCalled = false;
                    Call(mb, "OnDisable");
                }
                if (!mb.gameObject.activeInHierarchy) StopAllCoroutines(mb);
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed) return;
            if (mb.enabledFlag)
            {
                if (mb.gameObject.activeInHierarchy) Activate(new List<MonoBehaviour> { mb });
            }
            else if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        /// <summary>Sends a message with arguments to every awake behaviour (OnApplicationPause, OnApplicationQuit).</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken) CallMessage(mb, name, args.Length == 0 ? null : args);
        }

        // ---------------------------------------------------------------- destruction

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (pendingDestroy.Any(p => ReferenceEquals(p.Key, obj))) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform given here is passed over without any message, where Unity logs an error
            // that a Transform can't be destroyed and keeps it.
            if (obj is GameObject go) DestroyObjects(new List<GameObject> { go });
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Call(mb, "OnDisable");
                    }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                Forget(c);
                c.gameObject?.components.Remove(c);
            }
            else if (!(obj is Transform)) obj.destroyed = true;
        }

        /// <summary>As the engine unloads: OnDisable to all, then OnDestroy to all, then the objects are gone, so that
        /// each still finds the others while it takes leave.</summary>
        static void DestroyObjects(List<GameObject> roots)
        {
            foreach (GameObject go in roots)
                if (go.activeInHierarchy) HierarchyDeactivated(go);
            List<GameObject> all = roots.SelectMany(Subtree).ToList();
            foreach (MonoBehaviour mb in all.SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            foreach (GameObject go in roots) go.transform.parentTransform?.children.Remove(go.transform);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components) Forget(c);
                g.destroyed = true;
                gameObjects.Remove(g);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator root;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float resumeAt;
            public int yieldFrame;
            public bool done;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, root = e };
            r.handle = new Coroutine { routine = r };
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    r.done = true;
                    break;
                }
                if (r.done) break;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) r.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = y;
                r.yieldFrame = frameCount;
                if (y is WaitForSeconds w) r.resumeAt = time + w.seconds;
                else if (y is WaitForSecondsRealtime wr) r.resumeAt = unscaledTime + wr.seconds;
                break;
            }
            if (r.done) routines.Remove(r);
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            object w = r.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (frameCount <= r.yieldFrame) return false;
            switch (w)
            {
                case null: return true;
                case WaitForSeconds _: return time >= r.resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return unscaledTime >= r.resumeAt - 1e-5f;
                case Coroutine c: return c.routine == null || c.routine.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                // WaitForFixedUpdate and any other yielded object end up here and resume on the
                // next frame, while Unity resumes WaitForFixedUpdate after its physics step.
                default: return true;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.owner.destroyed) { routines.Remove(r); continue; }
                if (Ready(r, endOfFrame)) Advance(r);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, object which)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner).ToArray())
            {
                bool match = which is Coroutine c ? c.routine == r
                    : which is string s ? r.root.GetType().Name.Contains("<" + s + ">")
                    : ReferenceEquals(r.root, which);
                if (match)
                {
                    r.done = true;
                    routines.Remove(r);
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => ReferenceEquals(r.owner, owner)).ToArray())
            {
                r.done = true;
                routines.Remove(r);
            }
        }

        // ---------------------------------------------------------------- Invoke

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = time + Math.Max(0f, delay), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.OrderBy(i => i.due).ToArray())
            {
                if (!invocations.Contains(inv) || inv.due > time + 1e-5f) continue;
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (inv.repeat < 0f) invocations.Remove(inv);
                else inv.due += Math.Max(inv.repeat, FrameStep);
                // A method name with no match is skipped silently, since CallMessage returns null,
                // while Unity logs an error that the invoked method couldn't be called.
                CallMessage(inv.owner, inv.method, null);
            }
        }

        // ---------------------------------------------------------------- frames

        /// <summary>Runs one frame of 1/30 s: Start, Update, coroutines, Invoke, LateUpdate, end of frame,
        /// destruction, then a pending scene load.</summary>
        public static void Step()
        {
            frameCount++;
            // Each frame advances a fixed 1/30 s scaled by Time.timeScale, and unscaledTime
            // advances by the same fixed step at any scale, while Unity measures both from real
            // time. Step sends no FixedUpdate, while Unity runs it on its own fixed timestep, zero
            // or more times before each Update.
            deltaTime = FrameStep * Time.timeScale;
            time += deltaTime;
            unscaledTime += FrameStep;
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(keysNextFrame);
            keysNextFrame.Clear();
            mouseUpThisFrame = mouseUpNextFrame;
            mouseUpNextFrame = false;

            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunRoutines(false);
            RunInvocations();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            RunRoutines(true);
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
            {
                if (p.Value > time + 1e-5f) continue;
                pendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadSceneNow(scene);
                // The load completes in the same frame it runs, and allowSceneActivation is never
                // read, while Unity holds an async load at progress 0.9 without activating the
                // scene until allowSceneActivation is true.
                if (op != null) op.Complete();
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>A key press for the next frame (down and up in that frame).</summary>
        public static void PressKey(KeyCode key) { keysNextFrame.Add(key); }

        /// <summary>A tap ends in the next frame (Input.GetMouseButtonUp(0)) at the given screen position.</summary>
        public static void Tap(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            mouseUpNextFrame = true;
        }

        /// <summary>The application goes to the background (true) or comes back (false).</summary>
        public static void SetPaused(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>OnApplicationQuit to all, and the prefs are written, as on the device.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            // Only OnApplicationQuit is sent and nothing is destroyed, so objects stay until the
            // next Start or Shutdown. A Unity player follows OnApplicationQuit with OnDisable and
            // OnDestroy on every object.
            QuitRequested = true;
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingOperation = op;
        }

        static void LoadSceneNow(string name)
        {
            DestroyObjects(Roots().Where(r => !r.keepOnLoad).ToList());
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
                if (p.Key.destroyed) pendingDestroy.Remove(p);
            SceneName = name;
            levelLoadTime = time;
            List<GameObject> roots = Layout.BuildScene(name);
            foreach (GameObject r in roots) r.isAsset = false;
            ActivateAll(roots);
            Broadcast("OnLevelWasLoaded", Layout.SceneIndex(name));
            SceneManager.RaiseSceneLoaded(name);
        }
    }
}
