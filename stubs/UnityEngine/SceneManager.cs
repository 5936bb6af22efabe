// Stand-in for the Unity engine: scenes. What a scene holds comes from the scene table that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;

        internal Scene(int handle) { this.handle = handle; }

        internal SceneManager.Entry Entry { get { return SceneManager.Lookup(handle); } }

        public string name { get { return Entry?.name; } }

        public bool isLoaded { get { return Entry != null && Entry.loaded; } }

        public bool IsValid() { return Entry != null; }

        /// <summary>
        /// An invalid handle gives an empty array here, and an unloaded scene still returns its
        /// roots, unlike Unity, which throws ArgumentException for a scene that is invalid or not
        /// loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return Entry?.roots.ToArray() ?? new GameObject[0]; }

        public bool Equals(Scene other) { return handle == other.handle; }

        public override bool Equals(object obj) { return obj is Scene s && Equals(s); }

        public override int GetHashCode() { return handle; }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }

        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
    }

    public static class SceneManager
    {
        internal sealed class Entry
        {
            public int handle;
            public string name;
            public int buildIndex;
            public bool loaded;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        // The scene table: scene names in build order, and what builds each scene's root objects.
        public static IList<string> BuildScenes = new List<string>();
        public static Action<string> SceneBuilder;

        static readonly List<Entry> scenes = new List<Entry>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int nextHandle = 1;
        static Entry active;
        static Entry building;
        static Entry dontDestroy;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static Entry Lookup(int handle) { return scenes.FirstOrDefault(e => e.handle == handle); }

        static Scene Of(Entry e) { return new Scene(e?.handle ?? 0); }

        internal static Scene DontDestroyScene
        {
            get
            {
                if (dontDestroy == null)
                {
                    dontDestroy = new Entry { handle = nextHandle++, name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
                    scenes.Add(dontDestroy);
                }
                return Of(dontDestroy);
            }
        }

        // The scene that a new GameObject goes into: the one being built, else the active one.
        internal static Scene ActiveOrDefault()
        {
            if (building != null) return Of(building);
            if (active == null)
            {
                active = new Entry { handle = nextHandle++, name = "", buildIndex = -1, loaded = true };
                scenes.Add(active);
            }
            return Of(active);
        }

        internal static void Attach(GameObject go) { Lookup(go.sceneField.handle)?.roots.Add(go); }

        internal static void Detach(GameObject go) { Lookup(go.sceneField.handle)?.roots.Remove(go); }

        internal static IEnumerable<GameObject> AllRoots() { return scenes.Where(s => s.loaded).SelectMany(s => s.roots).ToList(); }

        public static Scene GetActiveScene() { return Of(active); }

        public static Scene GetSceneByName(string name) { return Of(scenes.FirstOrDefault(s => s.name == name && s != dontDestroy)); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The load runs in a single step at the start of the next frame, whereas in Unity an
        /// asynchronous load may take several frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, mode); }

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (!BuildScenes.Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((sceneName, mode, op));
            return op;
        }

        // Loads run at the start of the next frame, as in the engine.
        internal static void RunPendingLoads()
        {
            while (pendingLoads.Count > 0)
            {
                var load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                Load(load.name, load.mode);
                load.op.Complete();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (Entry e in scenes.Where(s => s != dontDestroy).ToList()) Unload(e);
            var entry = new Entry { handle = nextHandle++, name = sceneName, buildIndex = BuildScenes.IndexOf(sceneName) };
            scenes.Add(entry);
            if (mode == LoadSceneMode.Single || active == null) active = entry;
            building = entry;
            try
            {
                using (Runtime.SuspendMessages()) SceneBuilder?.Invoke(sceneName);
            }
            finally
            {
                building = null;
            }
            entry.loaded = true;
            foreach (GameObject root in entry.roots.ToList()) Runtime.WakeHierarchy(root);
            sceneLoaded?.Invoke(Of(entry), mode);
            Runtime.Broadcast("OnLevelWasLoaded", entry.buildIndex);
        }

        static void Unload(Entry e)
        {
            foreach (GameObject root in e.roots.ToList()) Runtime.DestroyNow(root);
            e.loaded = false;
            scenes.Remove(e);
            if (active == e) active = null;
        }

        static Entry Loaded(string sceneName)
        {
            Entry e = scenes.FirstOrDefault(s => s.name == sceneName && s.loaded && s != dontDestroy);
            if (e == null) throw new ArgumentException("Scene to unload is invalid");
            return e;
        }

        static void UnloadEntry(Entry e)
        {
            if (!scenes.Contains(e)) return;
            Unload(e);
            if (active == null) active = scenes.FirstOrDefault(s => s.loaded && s != dontDestroy);
        }

        // The asynchronous unload finishes at the end of the frame.
        // Destroys every scene, DontDestroyOnLoad included, for a fresh start of the player.
        internal static void Reset()
        {
            pendingLoads.Clear();
            foreach (Entry e in scenes.ToList()) Unload(e);
            dontDestroy = null;
            active = null;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Entry e = Loaded(sceneName);
            var op = new AsyncOperation();
            Runtime.AtEndOfFrame(() => { UnloadEntry(e); op.Complete(); });
            return op;
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) { UnloadEntry(Loaded(sceneName)); return true; }
    }
}
