// Stand-in for Unity's GameObject: components, active state and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        // What the lifecycle last saw: Awake/OnEnable ran for true, OnDisable for false.
        internal bool activeCached;
        internal bool destroying;
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false)
        {
            Engine.UpdateActive(this);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(rect ? new RectTransform() : new Transform());
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform)
                transform = (Transform)c;
            components.Add(c);
            Engine.Register(c);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get
            {
                // While destroying is set the object already reads as inactive here; in Unity an
                // object passed to Destroy stays active until it is removed at the end of the
                // frame.
                if (destroyed || destroying || !activeSelfField)
                    return false;
                return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            activeSelfField = value;
            Engine.UpdateActive(this);
        }

        /// <summary>Adding a RectTransform replaces the Transform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is RectTransform)
            {
                transform.CopyTo((RectTransform)(object)c);
                components.Remove(transform);
            }
            Attach(c);
            if (activeCached && c is MonoBehaviour)
                Engine.Enable((MonoBehaviour)(object)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Send((MonoBehaviour)c, methodName, value);
        }
    }
}
