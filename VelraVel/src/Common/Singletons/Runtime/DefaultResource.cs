using System;
using UnityEngine;
using VelraVel.Common.Singletons.Runtime.Attributes;

namespace VelraVel.Common.Singletons.Runtime
{
    /// <summary>
    /// A settings asset with one instance, loaded from Resources where the type's <see cref="DefaultResourceAttribute"/> says.
    /// </summary>
    public abstract class DefaultResource<T> : ScriptableObject where T : DefaultResource<T>
    {
        private static T _instance;

        /// <summary>
        /// The asset, loaded on first use; null while there is none.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    var attribute = (DefaultResourceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(DefaultResourceAttribute));
                    _instance = Resources.Load<T>(attribute.Path.Replace("Assets/Resources/", "") + "/" + typeof(T).Name);
                }

                return _instance;
            }
        }
    }
}
