// Stand-in for the Unity engine: GameObject, its components and its place in a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal SceneManagement.Scene sceneField;
        readonly Transform transformField;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // placeInScene false: an object outside every scene (a prefab, or a shell while cloning).
        internal GameObject(string name, bool placeInScene)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity only UI objects have one and the
            // others have a plain Transform.
            transformField = new RectTransform();
            transformField.Attach(this);
            components.Add(transformField);
            if (placeInScene) MoveToScene(SceneManagement.SceneManager.ActiveOrDefault());
        }

        public Transform transform { get { return transformField; } }

        public GameObject gameObject { get { return this; } }

        public SceneManagement.Scene scene { get { return transform.root.gameObject.sceneField; } }

        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField) return false;
                Transform p = transform.parent;
                return p == null ? scene.IsValid() : p.gameObject.activeInHierarchy;
            }
        }

        [Obsolete("use SetActive / activeSelf")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (was != now) Runtime.ActivationChanged(this, now);
        }

        internal void MoveToScene(SceneManagement.Scene target)
        {
            if (transform.parent != null) transform.SetParentSilently(null);
            SceneManagement.SceneManager.Detach(this);
            sceneField = target;
            SceneManagement.SceneManager.Attach(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type);
            Runtime.ComponentAdded(c);
            return c;
        }

        internal Component AddComponentSilently(Type type)
        {
            // Asking for either transform type returns the existing one instead of adding a
            // component; Unity refuses to add a second Transform.
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        // Finds an active object by name (or by path "a/b") in the loaded scenes.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in AllLive())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool matches = true;
                for (int i = parts.Length - 2; i >= 0 && matches; i--)
                {
                    t = t.parent;
                    matches = t != null && t.name == parts[i];
                }
                if (matches && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        // Every live object in the loaded scenes, parents before children.
        internal static IEnumerable<GameObject> AllLive()
        {
            foreach (GameObject root in SceneManagement.SceneManager.AllRoots())
                foreach (GameObject go in Walk(root))
                    yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.destroyed) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Walk(child.gameObject))
                    yield return g;
        }
    }
}
