// Stand-in for the Unity engine: Transform hierarchy and RectTransform layout values (no drawing).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position here is the sum of the local positions up the parent chain, so it
            // leaves out the parents' rotation and scale, which Unity's Transform.position
            // includes.
            get { return parentField == null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField == null ? value : value - parentField.position; }
        }

        public Transform parent { get { return parentField; } set { SetParent(value); } }

        public Transform root { get { return parentField == null ? this : parentField.root; } }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            // Unparenting moves the object into the active scene here, whereas in Unity
            // SetParent(null) keeps it in the scene it was already in.
            if (newParent == null) gameObject.MoveToScene(SceneManagement.SceneManager.ActiveOrDefault());
            else SetParentSilently(newParent);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Runtime.ActivationChanged(gameObject, nowActive);
        }

        internal void SetParentSilently(Transform newParent)
        {
            if (parentField != null) parentField.children.Remove(this);
            else SceneManagement.SceneManager.Detach(gameObject);
            parentField = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        // Finds a child (active or not) by name or by a path "a/b".
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // Root objects are left in place here, whereas Unity also reorders root objects within
            // their scene.
            if (parentField == null) return;
            List<Transform> list = parentField.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        // Enumerates a snapshot, so children may be destroyed or moved while iterating.
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal virtual void CopyLayout(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
        }
    }

    // On this stand-in every object's transform is a RectTransform, as on a UI object.
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }

        /// <summary>
        /// The size here comes from sizeDelta alone, whereas Unity's rect also adds the anchor span
        /// times the parent's size when the anchors are stretched.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyLayout(Transform source)
        {
            base.CopyLayout(source);
            var r = (RectTransform)source;
            sizeDelta = r.sizeDelta;
            anchorMin = r.anchorMin;
            anchorMax = r.anchorMax;
            pivot = r.pivot;
        }
    }
}
