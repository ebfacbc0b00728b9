/*
 * Lets Unity's name-based Invoke, InvokeRepeating and CancelInvoke take a method delegate instead
 * of a string, passing on the delegate's method name.
 */
using System;
using UnityEngine;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class MonobehaviourExtension
    {
        public static void Invoke(this MonoBehaviour monoBehaviour, Action methodToInvoke, float delayInSeconds)
        {
            // Only the method name is passed, so the delegate's target object is ignored and the
            // method is looked up by name on monoBehaviour.
            monoBehaviour.Invoke(methodToInvoke.Method.Name, delayInSeconds);
        }

        public static void InvokeRepeating(this MonoBehaviour monoBehaviour, Action methodToInvoke, float delayInSeconds, float intervalInSeconds)
        {
            monoBehaviour.InvokeRepeating(methodToInvoke.Method.Name, delayInSeconds, intervalInSeconds);
        }

        public static void CancelInvoke(this MonoBehaviour monoBehaviour, Action methodToCancelInvoke)
        {
            monoBehaviour.CancelInvoke(methodToCancelInvoke.Method.Name);
        }
    }
}
