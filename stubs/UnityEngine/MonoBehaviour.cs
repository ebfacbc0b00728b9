// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke), ScriptableObject and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scripts; the engine calls Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool _awoken;

        [NonSerialized]
        internal bool _onEnabled;

        [NonSerialized]
        internal bool _started;

        /// <summary>
        /// Runs <paramref name="routine"/> up to its first yield, then on in later frames while the object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine._coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Calls the method <paramref name="methodName"/> after <paramref name="time"/> seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        /// <summary>
        /// Calls the method <paramref name="methodName"/> after <paramref name="time"/> seconds, then every <paramref name="repeatRate"/> seconds.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine._invokes.Add(new Engine.Invocation { Owner = this, Name = methodName, Due = Time._time + time, Rate = repeatRate });

        /// <summary>
        /// Cancels the pending calls of the method <paramref name="methodName"/>.
        /// </summary>
        public void CancelInvoke(string methodName) => Engine._invokes.RemoveAll(i => i.Owner == this && i.Name == methodName);
    }

    /// <summary>
    /// A data object that lives outside the scenes.
    /// </summary>
    public class ScriptableObject : Object
    {
        /// <summary>
        /// Makes an instance of T.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    /// <summary>
    /// Base of the values a coroutine waits on.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;

        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();

        internal object _wait;

        internal double _until;

        internal int _frame;

        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }

    /// <summary>
    /// Waits a number of seconds of scaled time.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        /// <summary>
        /// Waits <paramref name="seconds"/> seconds of scaled time.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>
    /// Waits a number of seconds of unscaled time.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float _seconds;

        /// <summary>
        /// Waits <paramref name="time"/> seconds of unscaled time.
        /// </summary>
        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }
    }

    /// <summary>
    /// A piece of work that a coroutine can wait on until it is done.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Whether the work is done.
        /// </summary>
        public bool isDone { get; internal set; }
    }
}
