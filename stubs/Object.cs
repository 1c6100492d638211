// Stand-in for Unity's Object, Component and MonoBehaviour: a destroyed object equals null, and
// Instantiate copies a hierarchy with its serialised fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool destroyed;

        /// <summary>A component's name is its object's.</summary>
        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.name : mName; }
            set
            {
                if (this is Component)
                    ((Component)this).gameObject.name = value;
                else
                    mName = value;
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unlike ==, a destroyed object never equals null here; Unity's Equals compares the way ==
        /// does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Clone(original, null, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Clone(original, parent, Vector3.zero, Quaternion.identity);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, position, rotation);
        }

        /// <summary>The components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }

        /// <summary>Takes effect at the end of the frame, after OnDisable.</summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        // parent given: the copy keeps the original's local values under it; else it is placed
        // at the world position and rotation.
        static GameObject Clone(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(original, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (var p in pairs)
                CopyFields(p.Key, p.Value, map);
            if (parent != null)
            {
                root.transform.Attach(parent);
            }
            else
            {
                root.transform.localPosition = position;
                root.transform.localRotation = rotation;
            }
            Engine.UpdateActive(root);
            return root;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(original.name, original.transform is RectTransform);
            go.layer = original.layer;
            go.activeSelfField = original.activeSelfField;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.Attach(go.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> serialisedFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>Public fields and [SerializeField] ones; not static, readonly or delegates.</summary>
        static List<FieldInfo> SerialisedFields(Type type)
        {
            List<FieldInfo> list;
            if (serialisedFields.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    // A public field marked [NonSerialized] is still copied here, although Unity
                    // skips it.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        list.Add(f);
                }
            }
            serialisedFields[type] = list;
            return list;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerialisedFields(from.GetType()))
            {
                object value;
                if (TryCopyValue(f.GetValue(from), f.FieldType, map, out value))
                    f.SetValue(to, value);
            }
        }

        // False for a type Unity would not serialise: the copy keeps its own initial value.
        static bool TryCopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped))
                    copy = mapped;
                return true;
            }
            if (type.IsValueType || type == typeof(string) || type == typeof(AnimationCurve))
                return true;
            if (type.IsArray)
            {
                // A null array, list or [Serializable] object stays null in the copy; Unity's
                // serialiser gives an empty array or list and a new object instead.
                if (value == null)
                    return true;
                var source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    TryCopyValue(source.GetValue(i), type.GetElementType(), map, out item);
                    array.SetValue(item, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null)
                    return true;
                var list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item;
                    TryCopyValue(element, type.GetGenericArguments()[0], map, out item);
                    list.Add(item);
                }
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                if (value == null)
                    return true;
                copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.stopped = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            // Only constructs the object, where Unity's CreateInstance also runs Awake and
            // OnEnable.
            return new T();
        }
    }
}
