using System;
using System.Collections;

namespace VelraVel.Common.Utils.Runtime
{
    /// <summary>
    /// Runs code later, on the <see cref="CoroutineHelper"/>.
    /// </summary>
    public static class Run
    {
        /// <summary>
        /// Waits for <paramref name="instruction"/> (anything a coroutine yields), then calls <paramref name="action"/>.
        /// </summary>
        public static void Coroutine(object instruction, Action action)
        {
            CoroutineHelper.Instance.StartCoroutine(Wait(instruction, action));
        }

        private static IEnumerator Wait(object instruction, Action action)
        {
            yield return instruction;
            action();
        }
    }
}
