// Stand-in for the Unity engine: objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, only a GameObject can be cloned, only public instance fields are copied
        /// (Unity also copies private serialized ones), rotation is ignored, and references and
        /// lists pointing inside the original are remapped to the clone's copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.Clone((GameObject)original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            clone.transform.position = position;
            clone.Wake();
            return clone;
        }

        static object Remap(object _value, Dictionary<Object, Object> _map)
        {
            if (_value is Object obj && _map.ContainsKey(obj))
                return _map[obj];
            if (!(_value is IList list))
                return _value;
            IList copy = (IList)Activator.CreateInstance(_value.GetType());
            foreach (object item in list)
                copy.Add(Remap(item, _map));
            return copy;
        }

        /// <summary>
        /// Unity also takes components and destroys at the end of the frame; here only GameObjects
        /// are accepted, and they leave the scene at once, detached from their parent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            go.transform.parent = null;
            go.destroyed = true;
        }

        // The scene's components of that type, in the order they were made; inactive ones only when asked.
        public static T[] FindObjectsOfType<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.InScene || !(includeInactive || go.activeInHierarchy))
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool asset;
        internal bool destroyed;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Not a prefab asset's, nor destroyed.
        internal bool InScene
        {
            get { return !transform.root.gameObject.destroyed && !transform.root.gameObject.asset; }
        }

        /// <summary>
        /// No OnDisable is sent when an object is switched off, which Unity would do.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was)
                Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform tr)
            {
                components.Remove(transform);
                transform = tr;
            }
            c.Attach(this);
            Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        /// <summary>
        /// Includes components on inactive children, which Unity leaves out by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                    found.Add(t);
            }
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        // Awake on first activation, then OnEnable, for each behaviour of the object and its active children.
        internal void Wake(Component _only = null)
        {
            if (!activeInHierarchy || !InScene)
                return;
            foreach (Component c in components.ToArray())
            {
                if ((_only == null || c == _only) && c is MonoBehaviour b)
                    b.Activate();
            }
            if (_only == null)
            {
                foreach (Transform child in transform.children.ToArray())
                    child.gameObject.Wake();
            }
        }

        internal static GameObject Clone(GameObject _original, Dictionary<Object, Object> _map)
        {
            GameObject go = new GameObject(_original.name);
            go.active = _original.active;
            _map[_original] = go;
            foreach (Component c in _original.components)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
                if (copy != go.transform)
                    copy.Attach(go);
                _map[c] = copy;
            }
            foreach (Transform child in _original.transform.children)
                Clone(child.gameObject, _map).transform.parent = go.transform;
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform { get { return gameObject.transform; } }

        internal void Attach(GameObject _go)
        {
            gameObject = _go;
            name = _go.name;
            _go.components.Add(this);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled)
                Send("OnEnable");
        }

        internal void Send(string _method)
        {
            MethodInfo m = GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Send(methodName)));
        }

        /// <summary>
        /// Each later frame advances the routine one step whatever it yields, so any yielded wait
        /// lasts one frame, unlike in Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.routine = routine;
            if (routine.MoveNext())
                Engine.coroutines.Add(co);
            return co;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parent_tr;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent rotation and scale are ignored: world position is the sum of the local
            // positions.
            get { return parent_tr == null ? localPosition : parent_tr.position + localPosition; }
            set { localPosition = parent_tr == null ? value : value - parent_tr.position; }
        }

        // Like Unity's, setting the parent keeps the world position.
        public Transform parent
        {
            get { return parent_tr; }
            set
            {
                Vector3 pos = position;
                if (parent_tr != null)
                    parent_tr.children.Remove(this);
                parent_tr = value;
                if (value != null)
                    value.children.Add(this);
                position = pos;
            }
        }

        public Transform root { get { return parent_tr == null ? this : parent_tr.root; } }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}
