// Stand-in for the Unity engine: UnityEvent and UnityAction of UnityEngine.Events (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// A callback without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A callback with one argument.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A callback with two arguments.
    /// </summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// An event without arguments; its listeners are not copied or saved.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction call) => _listeners.Add(call);

        /// <summary>
        /// Removes a listener.
        /// </summary>
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void RemoveAllListeners() => _listeners.Clear();

        /// <summary>
        /// Calls the listeners in the order they were added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>
    /// An event with one argument; its listeners are not copied or saved.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized]
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        /// <summary>
        /// Removes a listener.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void RemoveAllListeners() => _listeners.Clear();

        /// <summary>
        /// Calls the listeners in the order they were added.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
