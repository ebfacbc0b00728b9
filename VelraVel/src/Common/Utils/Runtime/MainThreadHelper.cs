using System;
using System.Collections.Generic;
using UnityEngine;
using VelraVel.Common.Singletons.Runtime;
using VelraVel.Common.Singletons.Runtime.Attributes;

namespace VelraVel.Common.Utils.Runtime
{
    /// <summary>
    /// Runs actions queued from any thread on the main thread, in its Update.
    /// </summary>
    [Singleton(SingletonTypes = new[] { SingletonAttribute.Type.CreateOnNewGameObject }, HideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector, Persistent = true)]
    public class MainThreadHelper : BaseGameobjectSingleton<MainThreadHelper>
    {
        private static readonly Queue<Action> _actions = new Queue<Action>();

        /// <summary>
        /// Queues <paramref name="action"/> to run in the next Update (null is skipped); makes the helper if there is none.
        /// </summary>
        public static void Enqueue(Action action)
        {
            if (action == null)
            {
                return;
            }

            lock (_actions)
            {
                _actions.Enqueue(action);
            }

            _ = Instance;
        }

        // Made at start on the main thread, so that later calls from other threads find it.
        [RuntimeInitializeOnLoadMethod]
        private static void CreateOnLoad()
        {
            _ = Instance;
        }

        private void Update()
        {
            Action[] actions;
            lock (_actions)
            {
                actions = _actions.ToArray();
                _actions.Clear();
            }

            foreach (var action in actions)
            {
                action();
            }
        }
    }
}
