// Stand-in for the Unity engine: GameObject, an object of a scene or a prefab, made of components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An object made of components, the first its Transform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();

        internal Transform _transform;

        internal bool _activeSelf = true;

        internal bool _kept;

        internal bool _isAsset;

        /// <summary>
        /// Makes an active scene object with a Transform and the given components.
        /// </summary>
        public GameObject(string name, params Type[] components) : this(name, new Transform())
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Engine._objects.Add(this);
            _transform = (Transform)Attach(transform);
        }

        /// <summary>
        /// The object's Transform (a RectTransform once one replaced it).
        /// </summary>
        public Transform transform => _transform;

        /// <summary>
        /// The object's own active state.
        /// </summary>
        public bool activeSelf => _activeSelf;

        /// <summary>
        /// Active, with every parent active.
        /// </summary>
        public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy);

        /// <summary>
        /// Activates or deactivates the object.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// The first active scene object named <paramref name="name"/>, or null.
        /// </summary>
        public static GameObject Find(string name) => FindLive<Transform>().Select(t => t._gameObject).FirstOrDefault(g => g.name == name);

        /// <summary>
        /// Adds a component of type T.
        /// </summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds a component, after the components that its type requires; a Transform type replaces the Transform.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type type in require._types.Where(t => !_components.Any(t.IsInstanceOfType)))
                {
                    AddComponent(type);
                }
            }

            var component = (Component)Activator.CreateInstance(componentType, true);
            if (component is Transform transform)
            {
                Transform old = _transform;
                transform._gameObject = this;
                _components[_components.IndexOf(old)] = _transform = transform;
                if (old._parent != null)
                {
                    transform._parent = old._parent;
                    old._parent._children[old._parent._children.IndexOf(old)] = transform;
                }

                transform._children = old._children;
                transform._children.ForEach(c => c._parent = transform);
                transform.localScale = old.localScale;
                transform.localRotation = old.localRotation;
                transform.localPosition = old.localPosition;
                old._destroyed = true;
                return transform;
            }

            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Refresh(behaviour);
            }

            return component;
        }

        internal Component Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component of type T on this object, or null.
        /// </summary>
        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The components of type T on this object.
        /// </summary>
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        internal void Collect<T>(List<T> list)
        {
            if (!_activeSelf)
            {
                return;
            }

            list.AddRange(_components.OfType<T>());
            foreach (Transform child in _transform._children)
            {
                child._gameObject.Collect(list);
            }
        }

        /// <summary>
        /// Calls the method <paramref name="methodName"/> on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in _components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }

        internal void MarkAsset()
        {
            _isAsset = true;
            Engine._objects.Remove(this);
            _transform._children.ForEach(c => c._gameObject.MarkAsset());
        }
    }
}
