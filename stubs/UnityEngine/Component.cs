// Part of the plain stand-in for the Unity engine (Unity can't run here): Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        /// <summary>
        /// Setting enabled only stores the flag. Unity would also call OnEnable or OnDisable on the
        /// behaviour.
        /// </summary>
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!", this);
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            Host.Advance(co);
            return co;
        }

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(co => co.owner == this);
    }
}
