using UnityEngine;
using VelraVel.Common.Singletons.Runtime;
using VelraVel.Common.Singletons.Runtime.Attributes;

namespace VelraVel.Common.Utils.Runtime
{
    /// <summary>
    /// Implements a gameobject singleton to use coroutines outside MonoBehaviour.
    /// </summary>
    [Singleton(SingletonAttribute.Type.CreateOnNewGameObject, false, false, HideFlags.HideInHierarchy | HideFlags.HideInInspector, true, false, "")]
    public class CoroutineHelper : BaseGameobjectSingleton<CoroutineHelper>
    {
    }
}
