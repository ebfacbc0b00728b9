// Stand-in for the Unity engine: the host's entry points, the frame loop on simulated time and the objects' lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the stand-in engine for the host: build scenes, start-up and frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();

        internal static readonly List<Action> _scenes = new List<Action>();

        internal static readonly List<Object> _doomed = new List<Object>();

        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal static readonly List<Invocation> _invokes = new List<Invocation>();

        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal static int _sceneToLoad = -1;

        internal static bool _building;

        internal static bool _inFixed;

        private static bool _initialised;

        /// <summary>
        /// Registers the next build scene (index 0, 1, …); <paramref name="build"/> makes its objects.
        /// </summary>
        public static void AddBuildScene(Action build) => _scenes.Add(build);

        /// <summary>
        /// The first time, runs every [RuntimeInitializeOnLoadMethod] method; then loads build scene 0 at once, if there is one.
        /// </summary>
        public static void Start()
        {
            if (!_initialised)
            {
                _initialised = true;
                // All [RuntimeInitializeOnLoadMethod] methods run here, before build scene 0 is
                // made. Unity by default runs them after the first scene has loaded.
                RunInitialiseMethods();
            }

            if (_scenes.Count > 0)
            {
                Load(0);
            }
        }

        /// <summary>
        /// Runs one frame: Starts, fixed steps, Update, coroutines and Invokes, LateUpdate, layout, destroys and a requested scene load.
        /// </summary>
        public static void RunFrame()
        {
            Time.Advance();
            foreach (MonoBehaviour behaviour in Object.FindLive<MonoBehaviour>().Where(b => b._onEnabled && !b._started))
            {
                behaviour._started = true;
                Call(behaviour, "Start");
            }

            // Every fixed step that has come due runs, however many there are. Unity limits the
            // fixed steps of one frame by Time.maximumDeltaTime.
            while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-7)
            {
                Time._fixedTime += Time.fixedDeltaTime;
                _inFixed = true;
                Each("FixedUpdate");
                // Each body only moves by its velocity times the fixed step. Unity's physics would
                // also apply gravity, drag and collisions, which this stub leaves out.
                foreach (Rigidbody body in Object.FindLive<Rigidbody>())
                {
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                }

                _inFixed = false;
            }

            Each("Update");
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (coroutine._owner == null || !coroutine._owner.gameObject.activeInHierarchy)
                {
                    coroutine._done = true;
                }
                else if (!coroutine._done && Time.frameCount > coroutine._frame && coroutine._wait switch
                {
                    WaitForSeconds => Time._time >= coroutine._until,
                    WaitForSecondsRealtime => Time._unscaledTime >= coroutine._until,
                    AsyncOperation operation => operation.isDone,
                    Coroutine other => other._done,
                    _ => true
                })
                {
                    Step(coroutine);
                }
            }

            _coroutines.RemoveAll(c => c._done);
            _invokes.RemoveAll(i => i.Owner == null);
            foreach (Invocation invocation in _invokes.Where(i => Time._time >= i.Due).ToList().Where(i => _invokes.Contains(i)))
            {
                invocation.Due += invocation.Rate;
                if (invocation.Rate <= 0)
                {
                    _invokes.Remove(invocation);
                }

                Call(invocation.Owner, invocation.Name);
            }

            Each("LateUpdate");
            UI.LayoutRebuilder.RunLayoutPass();
            while (_doomed.Count > 0)
            {
                List<Object> doomed = _doomed.ToList();
                _doomed.Clear();
                Kill(doomed);
            }

            if (_sceneToLoad >= 0)
            {
                Load(_sceneToLoad);
            }
        }

        /// <summary>
        /// Runs <paramref name="count"/> frames.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// For tests: destroys every object at once, clears build scenes, resources, PlayerPrefs and keys, and sets timeScale to 1; time goes on, with the fixed steps counted afresh.
        /// </summary>
        public static void Reset()
        {
            _sceneToLoad = -1;
            _building = false;
            _doomed.Clear();
            while (_objects.Count > 0)
            {
                Kill(_objects.ToList<Object>());
            }

            Kill(Resources._assets.Values.ToList());
            Resources._assets.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _scenes.Clear();
            PlayerPrefs._ints.Clear();
            Input._down.Clear();
            Time.timeScale = 1;
            Time._fixedTime = Time._time;
        }

        /// <summary>
        /// A stand-in's helper: a T on a new hidden object, named after T, that survives scene loads.
        /// </summary>
        internal static T Helper<T>() where T : MonoBehaviour
        {
            var go = new GameObject(typeof(T).Name) { hideFlags = HideFlags.HideAndDontSave };
            Object.DontDestroyOnLoad(go);
            return go.AddComponent<T>();
        }

        private static void Load(int index)
        {
            _sceneToLoad = -1;
            Kill(Roots().Where(g => !g._kept).ToList<Object>());
            _building = true;
            try
            {
                _scenes[index]();
            }
            finally
            {
                _building = false;
            }

            foreach (GameObject go in Roots())
            {
                Refresh(go);
            }

            SceneManager.Loaded();
        }

        internal static List<GameObject> Roots() => _objects.Where(g => g._transform._parent == null).ToList();

        private static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Object.FindLive<MonoBehaviour>().Where(b => b._onEnabled && b._started))
            {
                Call(behaviour, method);
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go._components.OfType<MonoBehaviour>().ToList())
            {
                Refresh(behaviour);
            }

            foreach (Transform child in go._transform._children.ToArray())
            {
                Refresh(child._gameObject);
            }
        }

        internal static void Refresh(MonoBehaviour behaviour)
        {
            GameObject go = behaviour._gameObject;
            if (_building || go._isAsset || behaviour._dying || go._dying)
            {
                return;
            }

            if (!behaviour._awoken && go.activeInHierarchy)
            {
                behaviour._awoken = true;
                Call(behaviour, "Awake");
            }

            bool active = behaviour._awoken && go.activeInHierarchy;
            if (active != behaviour._onEnabled)
            {
                behaviour._onEnabled = active;
                Call(behaviour, active ? "OnEnable" : "OnDisable");
            }
        }

        private static void Kill(List<Object> targets)
        {
            var objects = new List<Object>();
            foreach (Object target in targets.Where(t => t != null && !t._dying))
            {
                Mark(target, objects);
            }

            MonoBehaviour[] behaviours = objects.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b._onEnabled))
            {
                behaviour._onEnabled = false;
                Call(behaviour, "OnDisable");
            }

            foreach (MonoBehaviour behaviour in behaviours.Where(b => b._awoken))
            {
                Call(behaviour, "OnDestroy");
            }

            foreach (Object o in objects)
            {
                if (o is GameObject go)
                {
                    if (go._transform._parent != null && !go._transform._parent._dying)
                    {
                        go._transform.Attach(null);
                    }

                    _objects.Remove(go);
                }
                else if (o is Component component && !component._gameObject._dying)
                {
                    component._gameObject._components.Remove(component);
                }

                o._destroyed = true;
            }
        }

        private static void Mark(Object target, List<Object> objects)
        {
            target._dying = true;
            objects.Add(target);
            if (target is GameObject go)
            {
                go._components.ForEach(c => Mark(c, objects));
                go._transform._children.ForEach(c => Mark(c._gameObject, objects));
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            while (coroutine._stack.Count > 0)
            {
                IEnumerator routine = coroutine._stack.Peek();
                try
                {
                    if (!routine.MoveNext())
                    {
                        coroutine._stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.Exception(e);
                    break;
                }

                if (routine.Current is IEnumerator nested)
                {
                    coroutine._stack.Push(nested);
                    continue;
                }

                coroutine._wait = routine.Current;
                coroutine._frame = Time.frameCount;
                coroutine._until = routine.Current switch
                {
                    WaitForSeconds wait => Time._time + wait._seconds,
                    WaitForSecondsRealtime wait => Time._unscaledTime + wait._seconds,
                    _ => 0
                };
                return;
            }

            coroutine._done = true;
        }

        internal static void Call(object target, string name, object argument = null)
        {
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }

                _methods[(type, name)] = method;
            }

            if (method != null)
            {
                Invoke(method, target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
        }

        private static void Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.Exception(e.InnerException);
            }
        }

        private static void RunInitialiseMethods()
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly assembly = queue.Dequeue();
                AssemblyName[] references = assembly.GetReferencedAssemblies();
                if (seen.Add(assembly.GetName().Name) && references.Any(r => r.Name == typeof(Engine).Assembly.GetName().Name))
                {
                    references.ToList().ForEach(r => queue.Enqueue(Assembly.Load(r)));
                    foreach (MethodInfo method in assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
                    {
                        if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                        {
                            Invoke(method, null, null);
                        }
                    }
                }
            }
        }

        internal sealed class Invocation
        {
            internal MonoBehaviour Owner;

            internal string Name;

            internal float Rate;

            internal double Due;
        }
    }
}
