// Part of the UnityEngine stand-in: the engine loop the host drives (scenes, frames, messages, coroutines, delayed calls, destruction) and its settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        // Seconds of game time one frame lasts (before Time.timeScale).
        public static float FrameTime = 1f / 30f;

        // The shipped data folder Resources.Load reads (default: the "Resources" folder of the game's src/).
        public static string ResourcesPath = FindDefaultResources();

        // Application.persistentDataPath and Application.temporaryCachePath.
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
        public static string TemporaryCachePath = Path.Combine(Path.GetTempPath(), "game-cache");

        // The file PlayerPrefs keeps its values in.
        public static string PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "game-persistent", "playerprefs.json");

        // The device language Application.systemLanguage reports.
        public static SystemLanguage SystemLanguage = SystemLanguage.ChineseSimplified;

        // Where Debug.Log* writes (the console unless the host sets another writer, e.g. TextWriter.Null).
        public static TextWriter LogOutput = Console.Out;

        // The device's name lookup: a host name the game names, mapped to the address ("http://127.0.0.1:port")
        // that requests for it reach. The host points the game's servers at the stand-ins on this machine.
        public static readonly Dictionary<string, string> HostAddresses = new Dictionary<string, string>();

        // The address a request for this URI reaches.
        public static Uri Resolve(Uri uri)
        {
            string address;
            if (uri.IsFile || !HostAddresses.TryGetValue(uri.Host, out address))
                return uri;
            Uri to = new Uri(address);
            UriBuilder b = new UriBuilder(uri);
            b.Scheme = to.Scheme;
            b.Host = to.Host;
            b.Port = to.Port;
            return b.Uri;
        }

        // What Application.OpenURL was asked to open, and whether Application.Quit was called.
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        static readonly List<LevelLoad> pendingLoads = new List<LevelLoad>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        class PendingDestroy
        {
            public Object target;
            public float due;
        }

        class LevelLoad
        {
            public string name;
            public bool additive;
            public AsyncOperation operation;
        }

        static string FindDefaultResources()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "src", "Resources");
                if (Directory.Exists(candidate))
                    return candidate;
            }
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        // Maps a scene name (as Application.LoadLevel* names it) to the code that makes its objects.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Every live object of the scene, in creation order.
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.ToArray();
        }

        // Runs n frames.
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        // One frame: Start for new behaviours, Update, delayed calls, coroutines, LateUpdate,
        // end-of-frame coroutines, then the destructions and level loads that came due.
        public static void Frame()
        {
            // A frame here runs no FixedUpdate, physics or rendering, which Unity's player loop
            // also performs each frame.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // realtimeSinceStartup also advances by FrameTime each frame, so it counts simulated
            // frames, whereas Unity's follows the wall clock.
            Time.realtimeSinceStartup += FrameTime;

            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour mb in current)
            {
                if (mb.isOn && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    IEnumerator routine = Messages.Call(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                        mb.StartCoroutine(routine);
                }
            }
            CallEach(current, "Update");
            RunInvokes();
            StepCoroutines(false);
            CallEach(current, "LateUpdate");
            StepCoroutines(true);
            // Objects passed to Destroy are removed only after the end-of-frame coroutines here.
            // Unity removes them after the update loop and before rendering, which is before
            // WaitForEndOfFrame code resumes.
            RunDestroys();
            RunLevelLoads();
        }

        static void CallEach(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.isOn && mb.started && !mb.destroyed)
                    Messages.Call(mb, message, null);
            }
        }

        // Clears every object, scene, host address, coroutine and timer, and restarts time (the path settings stay).
        public static void Reset()
        {
            // The scene's objects go as an unloaded scene's do: OnDisable and OnDestroy, so they drop their subscriptions.
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                    DestroyNow(go);
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            pendingLoads.Clear();
            scenes.Clear();
            HostAddresses.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Application.ResetState();
            Resources.ClearCache();
            PlayerPrefs.Reload();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
                behaviours.Add(mb);
        }

        internal static GameObject GameObjectOf(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
                return go;
            Component c = o as Component;
            return c == null ? null : c.gameObject;
        }

        internal static IEnumerable<Object> LiveSceneObjects(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }

        // Brings the behaviours of an object (and its subtree when deep) in line with its active and
        // enabled state: Awake once when first active, OnEnable/OnDisable on each change.
        internal static void Sync(GameObject go, bool deep)
        {
            if (!go.inScene || go.destroyed)
                return;
            IEnumerable<Transform> targets = deep ? go.transform.SelfAndDescendants() : new Transform[] { go.transform };
            foreach (Transform t in targets)
            {
                GameObject g = t.gameObject;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed)
                        continue;
                    if (g.activeInHierarchy && !mb.awoken)
                    {
                        mb.awoken = true;
                        Messages.Call(mb, "Awake", null);
                    }
                    if (mb.destroyed)
                        continue;
                    bool active = g.activeInHierarchy;
                    bool on = active && mb.enabled;
                    if (on && !mb.isOn)
                    {
                        mb.isOn = true;
                        Messages.Call(mb, "OnEnable", null);
                    }
                    else if (!on && mb.isOn)
                    {
                        mb.isOn = false;
                        Messages.Call(mb, "OnDisable", null);
                    }
                    if (!active)
                        StopCoroutines(mb, r => true);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && match(c))
                    c.finished = true;
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || c.owner.destroyed)
                    continue;
                if (c.Ready(endOfFrame))
                    c.Step();
            }
            coroutines.RemoveAll(c => c.finished || c.owner.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            Invocation i = new Invocation();
            i.target = target;
            i.method = method;
            i.due = Time.time + delay;
            invokes.Add(i);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.target.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (Time.time < i.due)
                    continue;
                invokes.Remove(i);
                Messages.Call(i.target, i.method, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroy p = new PendingDestroy();
            p.target = obj;
            p.due = Time.time + delay;
            pendingDestroys.Add(p);
        }

        static void RunDestroys()
        {
            foreach (PendingDestroy p in pendingDestroys.ToArray())
            {
                if (p.due > Time.time)
                    continue;
                pendingDestroys.Remove(p);
                if (p.target)
                    DestroyNow(p.target);
            }
        }

        // Destroys at once: OnDisable and OnDestroy for the behaviours, then the object drops out of the scene.
        internal static void DestroyNow(Object obj)
        {
            if (obj.dying)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Transform[] tree = new List<Transform>(go.transform.SelfAndDescendants()).ToArray();
                foreach (Transform t in tree)
                    t.gameObject.dying = true;
                foreach (Transform t in tree)
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                        Retire(c);
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                    RemoveRef(parent.children, go.transform);
                foreach (Transform t in tree)
                {
                    t.gameObject.destroyed = true;
                    RemoveRef(objects, t.gameObject);
                }
                return;
            }
            Component component = obj as Component;
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                return;
            }
            if (component != null)
            {
                Retire(component);
                RemoveRef(component.gameObject.components, component);
                return;
            }
            obj.destroyed = true;
        }

        static void Retire(Component c)
        {
            c.dying = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.isOn)
                {
                    mb.isOn = false;
                    Messages.Call(mb, "OnDisable", null);
                }
                if (mb.awoken)
                    Messages.Call(mb, "OnDestroy", null);
                StopCoroutines(mb, r => true);
                invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
                RemoveRef(behaviours, mb);
            }
            c.destroyed = true;
        }

        // Engine objects compare equal to null once destroyed, so the engine's own lists go by reference.
        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            return list.FindIndex(x => ReferenceEquals(x, item));
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0)
                list.RemoveAt(i);
        }

        internal static void QueueLevel(string name, bool additive, AsyncOperation operation)
        {
            LevelLoad load = new LevelLoad();
            load.name = name;
            load.additive = additive;
            load.operation = operation;
            pendingLoads.Add(load);
        }

        // Loads the queued levels: a non-additive load first destroys
        // every object not kept with DontDestroyOnLoad.
        static void RunLevelLoads()
        {
            foreach (LevelLoad load in pendingLoads.ToArray())
            {
                pendingLoads.Remove(load);
                Action build;
                if (!scenes.TryGetValue(load.name, out build))
                {
                    Debug.LogError("Level '" + load.name + "' couldn't be loaded because it has not been added to the build settings.");
                    continue;
                }
                if (!load.additive)
                {
                    foreach (GameObject go in objects.ToArray())
                    {
                        if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                            DestroyNow(go);
                    }
                }
                // The scene is built by the Action given to RegisterScene, whereas Unity loads a
                // scene asset listed in the build settings.
                build();
                if (load.operation != null)
                    load.operation.Complete();
            }
        }
    }
}
