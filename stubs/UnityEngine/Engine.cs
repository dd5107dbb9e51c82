// Stand-in for the Unity engine: the host API (not Unity's) and the player loop (frames, lifecycle messages, invokes, coroutines, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static bool QuitCalled;
        public static List<string> OpenedUrls = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        /// <summary>
        /// Seed 1 is fixed, and Reset restores it, so every run draws the same numbers, unlike
        /// Unity's time-seeded random.
        /// </summary>
        internal static System.Random random = new System.Random(1);
        internal static int frame;
        internal static Vector3 pointer;
        internal static bool pointerHeld, pointerDown, pointerUp;
        // The screen in pixels, portrait 9:16 as the game's camera.
        internal const float screenWidth = 720, screenHeight = 1280;
        static bool? pointerNext;
        static readonly List<GameObject> destroys = new List<GameObject>();
        static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();
        static List<Action> nextFrame = new List<Action>();
        static string pendingScene;
        static AsyncOperation pendingOp;

        internal static event Action<float> Tick;
        internal static event Action Resetting;

        internal class InvokeEntry
        {
            public MonoBehaviour target; public string name; public float due, rate; public bool repeat, cancelled;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); assets.Clear();
            destroys.Clear(); nextFrame.Clear(); keysUp.Clear(); keysReleased.Clear();
            pendingScene = null; pendingOp = null; frame = 0;
            pointer = Vector3.zero; pointerHeld = pointerDown = pointerUp = false; pointerNext = null;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.prefs.Clear();
            random = new System.Random(1);
            QuitCalled = false; OpenedUrls.Clear();
            AudioListener.volume = 1;
            SceneManager.Clear();
            if (Resetting != null) Resetting();
        }

        public static void Step(float seconds = 1 / 30f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale; Time.time += Time.deltaTime;
            keysUp.Clear(); keysUp.UnionWith(keysReleased); keysReleased.Clear();
            pointerDown = pointerNext == true && !pointerHeld; pointerUp = pointerNext == false && pointerHeld;
            pointerHeld = pointerNext ?? pointerHeld; pointerNext = null;
            List<Action> actions = nextFrame; nextFrame = new List<Action>();
            foreach (Action a in actions) Guard(a);
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.running && !b.started) { b.started = true; Call(b, "Start", null); }
            }
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.running && b.started) Call(b, "Update", null);
            }
            for (int i = 0; i < invokes.Count; i++)
            {
                InvokeEntry e = invokes[i];
                if (e.cancelled || e.due > Time.time) continue;
                if (e.target.destroyed) { e.cancelled = true; continue; }
                if (e.repeat) e.due += e.rate; else e.cancelled = true;
                Call(e.target, e.name, null);
            }
            invokes.RemoveAll(e => e.cancelled);
            for (int i = 0; i < coroutines.Count; i++)
                if (coroutines[i].Ready()) Advance(coroutines[i]);
            coroutines.RemoveAll(c => c.done);
            if (Tick != null) Guard(() => Tick(Time.deltaTime));
            // Each body only moves by its velocity times deltaTime. Unlike Unity's 2D physics,
            // there is no gravity, drag or collision.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            for (int i = 0; i < destroys.Count; i++) DestroyNow(destroys[i]);
            destroys.Clear();
            // Progress of an asynchronous load rises by 0.3 each frame and is capped at 0.9,
            // giving 0.3, 0.6, then 0.9. The scene is swapped on the following Step, so the load
            // ends on the fourth Step, whatever the scene's size.
            if (pendingOp != null && pendingOp.progress < 0.9f) pendingOp.progress = Math.Min(0.9f, pendingOp.progress + 0.3f);
            else if (pendingScene != null) LoadNow();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        public static void Run(float seconds, float frame = 1 / 30f)
        {
            int n = (int)Math.Ceiling(seconds / frame - 1e-4);
            for (int i = 0; i < n; i++) Step(frame);
        }

        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
            GameObject go = asset as GameObject;
            if (go != null && !go.IsAsset) { go.transform.root.gameObject.asset = true; Refresh(go); }
        }

        public static void ReleaseKey(KeyCode key) { keysReleased.Add(key); }

        // The finger (mouse button 0) at a screen point in pixels; like a key, it counts from the next frame.
        public static void PressPointer(float x, float y) { pointer = new Vector3(x, y, 0); pointerNext = true; }
        public static void MovePointer(float x, float y) { pointer = new Vector3(x, y, 0); }
        public static void ReleasePointer() { pointerNext = false; }

        internal static void NextFrame(Action action) { nextFrame.Add(action); }

        internal static void Destroy(GameObject go)
        {
            if ((object)go != null) destroys.Add(go);
        }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            pendingScene = name; pendingOp = op;
        }

        static void LoadNow()
        {
            string name = pendingScene; AsyncOperation op = pendingOp;
            pendingScene = null; pendingOp = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset && !go.dontDestroy) DestroyNow(go);
            if (op != null) { op.progress = 1; op.isDone = true; }
            SceneManager.Activate(name);
        }

        // Awake/OnEnable/OnDisable for every behaviour of the object and its children, as their state now asks.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (b.destroyed || go.destroyed) return;
            bool live = !go.dying && !go.IsAsset && go.activeInHierarchy;
            if (live && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
                live = !b.destroyed && !go.dying && !go.IsAsset && go.activeInHierarchy;
            }
            bool run = live && b.enabled;
            if (run && !b.running) { b.running = true; Call(b, "OnEnable", null); }
            else if (!run && b.running) { b.running = false; Call(b, "OnDisable", null); }
            if (!live) StopCoroutines(b);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree) g.dying = true;
            Refresh(go);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray()) DestroyComponent(c);
            foreach (GameObject g in tree) g.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.destroyed)
            {
                if (b.running) { b.running = false; Call(b, "OnDisable", null); }
                StopCoroutines(b);
                foreach (InvokeEntry e in invokes) if (e.target == (object)b) e.cancelled = true;
                if (b.awoken) Call(b, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // Methods by name, whatever their visibility, on the type or its base classes.
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool oneArg)
        {
            string key = type.FullName + ":" + name + (oneArg ? "1" : "0");
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == (oneArg ? 1 : 0) && !m.ContainsGenericParameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a message; a thrown exception is logged and the frame goes on, as in Unity.
        internal static bool Call(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args != null);
            if (m == null) return false;
            try
            {
                IEnumerator routine = m.Invoke(b, args) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done) { c.done = true; return; }
            c.Wait(c.routine.Current);
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)b) c.done = true;
        }
    }
}
