// Stand-in for the Unity engine: Object, the base of everything the engine holds, and the deep copy of Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects; a destroyed object equals null.
    /// </summary>
    public class Object
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        internal bool _destroyed;

        internal bool _dying;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name { get; set; }

        /// <summary>
        /// Whether the object is hidden or saved.
        /// </summary>
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// True while the object exists.
        /// </summary>
        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>
        /// Same object, or both null or destroyed.
        /// </summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        /// <summary>
        /// Not the same object.
        /// </summary>
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <inheritdoc />
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        /// <inheritdoc />
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        /// <summary>
        /// Destroys <paramref name="obj"/> at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine._doomed.Add(obj);

        /// <summary>
        /// Keeps the root of <paramref name="target"/> when a scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => GameObjectOf(target).transform.root.gameObject._kept = true;

        /// <summary>
        /// The first component of type T on an active scene object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// The components of type T on active scene objects, those kept across loads included.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => FindLive<T>().ToArray();

        /// <summary>
        /// Components of type T on active scene objects in hierarchy order.
        /// </summary>
        internal static List<T> FindLive<T>()
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.Roots())
            {
                go.Collect(list);
            }

            return list;
        }

        /// <summary>
        /// Copies <paramref name="original"/>'s whole GameObject hierarchy and returns the copy of <paramref name="original"/>.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = GameObjectOf(original);
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }

            Engine.Refresh(copy);
            return (T)map[original];
        }

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, (Transform)Activator.CreateInstance(source._transform.GetType(), true)) { hideFlags = source.hideFlags };
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source._transform] = go._transform;
            foreach (Component c in source._components.Where(c => c != source._transform))
            {
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }

            foreach (Transform child in source._transform._children)
            {
                Clone(child.gameObject, map)._transform.Attach(go._transform);
            }

            return go;
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (!_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))));
                }

                _fields[type] = fields = list.ToArray();
            }

            return fields;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                object value = Copy(f.GetValue(source), map);
                if (value != map)
                {
                    f.SetValue(target, value);
                }
            }
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string:
                case ValueType:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyItem(a.GetValue(i), map), i);
                    }

                    return array;
            }

            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyItem(item, map));
                }

                return list;
            }

            if (!type.IsDefined(typeof(SerializableAttribute), false) || value is Delegate || type.Assembly == typeof(object).Assembly)
            {
                return map;
            }

            object result = New(type);
            CopyFields(value, result, map);
            return result;
        }

        private static object CopyItem(object item, Dictionary<Object, Object> map)
        {
            object copy = Copy(item, map);
            return copy == map ? null : copy;
        }

        internal static object New(Type type) => type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(type, true)
            : RuntimeHelpers.GetUninitializedObject(type);
    }
}
