// Stand-in for the Unity engine's player loop: messages by name, the frame step, Invoke, coroutines and deferred Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

// The host (scene table, typed commands) and the tests drive the player loop.
[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public static class Runtime
    {
        // The fixed time step of one frame.
        public const float FrameTime = 1f / 30f;

        public static int FrameCount { get; private set; }

        static int suspended;
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // Pending work (web requests, scene loads) that the host waits for.
        internal static int pendingRequests;

        sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at;
            public float repeat;
        }

        internal sealed class Suspension : IDisposable
        {
            public Suspension() { suspended++; }
            public void Dispose() { suspended--; }
        }

        // While suspended, new components get no Awake/OnEnable; WakeHierarchy sends them afterwards.
        internal static IDisposable SuspendMessages() { return new Suspension(); }

        internal static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            if (methodCache.TryGetValue((type, name + "/" + argCount), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount));
            methodCache[(type, name + "/" + argCount)] = found;
            return found;
        }

        // Sends a message to one component, private methods included; a missing method is ignored.
        internal static void Send(Component c, string message, params object[] args)
        {
            if (c.destroyed || !(c is MonoBehaviour)) return;
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, args);
                if (result is System.Collections.IEnumerator routine && c.gameObject.activeInHierarchy) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspended > 0 || !c.gameObject.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        // Sends Awake and OnEnable to the active components of a hierarchy that was built while suspended.
        internal static void WakeHierarchy(GameObject root)
        {
            if (suspended > 0 || !root.activeInHierarchy) return;
            foreach (GameObject go in Walk(root).ToList())
                foreach (Component c in go.components.ToList())
                    if (!c.destroyed && go.activeInHierarchy) Wake(c);
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (suspended > 0) return;
            foreach (GameObject g in Walk(go).ToList())
            {
                if (active && !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (c.destroyed) continue;
                    if (active) Wake(c);
                    else if (c.awoken && c is Behaviour b && b.enabled)
                    {
                        Send(c, "OnDisable");
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (suspended > 0) return;
            Send(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj.destroyQueued) return;
            obj.destroyQueued = delay <= 0;
            destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy) ActivationChanged(go, false);
                    foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                    foreach (Component c in go.components.ToList()) DestroyComponent(c, false);
                    if (go.transform.parent != null) go.transform.SetParentSilently(null);
                    else SceneManagement.SceneManager.Detach(go);
                    go.destroyed = true;
                    break;
                case Transform t:
                    DestroyNow(t.gameObject);
                    break;
                case Component c:
                    DestroyComponent(c, true);
                    break;
                default:
                    obj.destroyed = true;
                    obj.OnDestroyed();
                    break;
            }
        }

        static void DestroyComponent(Component c, bool alone)
        {
            if (c.destroyed) return;
            if (alone && c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.awoken) Send(c, "OnDestroy");
            CancelInvoke(c as MonoBehaviour, null);
            c.destroyed = true;
            if (alone) c.gameObject.components.Remove(c);
        }

        internal static void ScheduleInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }

        // A fresh start of the player: no scenes, objects, invokes or pending work, not quitting.
        internal static void Reset()
        {
            SceneManagement.SceneManager.Reset();
            Application.IsQuitting = false;
            invocations.Clear();
            destroyQueue.Clear();
            endOfFrame.Clear();
        }

        // Runs one frame: Start for new scripts, Update, due invokes, coroutines, end of frame, then destroys and scene loads.
        public static void Step()
        {
            FrameCount++;
            // Time advances by the fixed FrameTime each frame, whatever real time has passed,
            // unlike Unity, where Time.deltaTime is the measured duration of the previous frame.
            Time.Advance(FrameTime);
            SceneManagement.SceneManager.RunPendingLoads();
            List<MonoBehaviour> live = GameObject.AllLive().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            // FixedUpdate is sent once per frame here, after Update, unlike Unity, which runs it
            // on its fixed timestep before Update, zero or more times per frame.
            foreach (MonoBehaviour b in live)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in live)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "LateUpdate");
            // OnGUI is sent once per frame here, whereas Unity can call it several times in a
            // frame, once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour b in live)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "OnGUI");
            RunInvokes();
            // Coroutines waiting on yield null resume here after LateUpdate and OnGUI, whereas in
            // Unity they resume after Update and before LateUpdate.
            Coroutine.ResumeAll(false);
            var pending = endOfFrame.ToList();
            endOfFrame.Clear();
            pending.ForEach(a => a());
            Coroutine.ResumeAll(true);
            RunDestroys();
            Input.EndFrame();
            GUI.EndFrame();
            PlayerPrefs.SaveIfChanged();
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invocations.Where(i => i.at <= Time.time).ToList())
            {
                if (!invocations.Contains(inv)) continue;
                if (inv.target.destroyed) { invocations.Remove(inv); continue; }
                if (inv.repeat > 0) inv.at += inv.repeat; else invocations.Remove(inv);
                if (!inv.target.isActiveAndEnabled && inv.repeat > 0) continue;
                MethodInfo m = FindMethod(inv.target.GetType(), inv.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                try { m.Invoke(inv.target, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        static void RunDestroys()
        {
            foreach (var entry in destroyQueue.Where(e => e.at <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        // Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every live script.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in GameObject.AllLive().Where(g => g.activeInHierarchy).ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b && b.enabled && b.awoken) Send(c, message, args);
        }
    }
}
