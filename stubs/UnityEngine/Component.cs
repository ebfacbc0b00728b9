// Stand-in for the Unity engine: Component, Behaviour, and the AudioSource and Animator components (values only).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;

        /// <summary>
        /// The object this component is on.
        /// </summary>
        public GameObject gameObject => _gameObject;

        /// <summary>
        /// The object's Transform.
        /// </summary>
        public Transform transform => _gameObject._transform;

        /// <summary>
        /// The object's name.
        /// </summary>
        public override string name
        {
            get => _gameObject.name;
            set => _gameObject.name = value;
        }

        /// <summary>
        /// The first component of type T on the object, or null.
        /// </summary>
        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        /// <summary>
        /// The components of type T on the object.
        /// </summary>
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();

        /// <summary>
        /// The first component of type T on the object or its active children, or null.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// The components of type T on the object and its active children, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            if (_gameObject.activeInHierarchy)
            {
                _gameObject.Collect(list);
            }

            return list.ToArray();
        }

        /// <summary>
        /// The components of type T on the object and its active parents, nearest first.
        /// </summary>
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t._parent)
            {
                if (t._gameObject.activeInHierarchy)
                {
                    list.AddRange(t._gameObject._components.OfType<T>());
                }
            }

            return list.ToArray();
        }
    }

    /// <summary>
    /// A component that can be enabled; here every one is.
    /// </summary>
    public class Behaviour : Component
    {
        /// <summary>
        /// Whether the component is enabled: always true here.
        /// </summary>
        public bool enabled => true;
    }

    /// <summary>
    /// Plays a sound (nothing is heard); keeps its volume.
    /// </summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Volume from 0 to 1.
        /// </summary>
        public float volume { get; set; } = 1;
    }

    /// <summary>
    /// Animation controller; keeps the bool parameters set.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized]
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        /// <summary>
        /// Sets the bool parameter <paramref name="name"/>.
        /// </summary>
        public void SetBool(string name, bool value) => _bools[name] = value;
    }
}
