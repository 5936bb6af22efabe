// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines and Invoke by name).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        // Set by the runtime once Awake has been sent.
        internal bool awoken;
        internal bool started;
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (awoken && gameObject.activeInHierarchy) Runtime.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            var routine = (IEnumerator)Runtime.FindMethod(GetType(), methodName, args.Length).Invoke(this, args);
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName) { coroutines.FindAll(c => c.methodName == methodName).ForEach(c => c.Stop()); }

        public void StopCoroutine(IEnumerator routine) { coroutines.FindAll(c => c.routine == routine).ForEach(c => c.Stop()); }

        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }

        public void StopAllCoroutines() { coroutines.ToArray().ForEach(c => c.Stop()); }

        public void Invoke(string methodName, float time) { Runtime.ScheduleInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.ScheduleInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    static class ArrayExtensions
    {
        public static void ForEach<T>(this T[] items, Action<T> action) { foreach (T item in items) action(item); }
    }
}
