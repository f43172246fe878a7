// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Unity's null test for destroyed objects and its Instantiate, which clones a
// hierarchy and copies the serialized fields of its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        private string _name = string.Empty;
        internal bool Destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.Destroyed;
            var bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Engine.DestroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) Engine.DestroyNow(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.Suppress++;
            GameObject clone;
            try
            {
                clone = CloneTree(go, map);
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally
            {
                Engine.Suppress--;
            }
            clone.name = go.name + "(Clone)";
            clone.transform.position = go.transform.position;
            clone.transform.rotation = go.transform.rotation;
            // The clone's behaviours get OnEnable but never Awake here, unlike Unity, which sends
            // Awake and then OnEnable to each active clone.
            if (clone.activeInHierarchy) Engine.SetHierarchyActive(clone, true);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(go.name) { layer = go.layer };
            clone.ActiveSelf = go.activeSelf;
            map[go] = clone;
            map[go.transform] = clone.transform;
            clone.transform.localPosition = go.transform.localPosition;
            clone.transform.localRotation = go.transform.localRotation;
            clone.transform.localScale = go.transform.localScale;
            foreach (var c in go.Components)
                if (!(c is Transform))
                    map[c] = clone.AddComponent(c.GetType());
            foreach (var child in go.transform.Children)
                CloneTree(child.gameObject, map).transform.SetParentLocal(clone.transform);
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
                }
            }
        }

        private static bool Serializable(Type t)
        {
            // Nested arrays and lists pass this test here. Unity does not serialize an array or
            // list whose element is itself an array or list, so such fields are copied here but
            // dropped by Unity.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>
        /// Unity's copy of a serialized value: objects of the cloned hierarchy are pointed at their
        /// clones, lists, arrays and [Serializable] classes are copied by value, never left null.
        /// </summary>
        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object clone;
                return value != null && map.TryGetValue((Object)value, out clone) ? clone : value;
            }
            if (type.IsArray)
            {
                var src = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
                var arr = Array.CreateInstance(type.GetElementType(), src.Length);
                for (var i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                if (value != null)
                    foreach (var item in (IList)value) list.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return list;
            }
            if (type.IsClass && type != typeof(string))
            {
                var copy = Activator.CreateInstance(type, true);
                if (value != null) CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
        }

        public Transform transform { get { return (Transform)Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return ActiveSelf; } }
        public bool activeInHierarchy { get { return ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (ActiveSelf == value) return;
            var was = activeInHierarchy;
            ActiveSelf = value;
            if (was != activeInHierarchy) Engine.SetHierarchyActive(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Components.Add(c);
            Engine.Register(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in Components)
                if (c is T t && !c.Destroyed) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.Children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the named method, whatever its access, on every behaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no behaviour has is ignored silently here, unlike Unity, whose
            // SendMessage with the default options logs an error when nothing receives it.
            foreach (var c in Components.ToArray())
                if (c is MonoBehaviour b) b.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy && Engine.Suppress == 0)
                    b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { Owner = this, Routine = routine };
            if (Engine.Step(c)) Engine.Coroutines.Add(c);
            return c;
        }

        /// <summary>Runs a message by name, as Unity finds it: any access, declared on the type or a base.</summary>
        internal object Call(string message)
        {
            var key = GetType().FullName + "." + message;
            MethodInfo m;
            if (!Methods.TryGetValue(key, out m))
            {
                for (var t = GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal object Wait;
        internal float Until;
        internal int Frame;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
