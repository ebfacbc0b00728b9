using System;
using UnityEngine;
using VelraVel.Common.Singletons.Runtime.Attributes;

namespace VelraVel.Common.Singletons.Runtime
{
    /// <summary>
    /// A component with one live instance, found or made as the type's <see cref="SingletonAttribute"/> says.
    /// </summary>
    public abstract class BaseGameobjectSingleton<T> : MonoBehaviour where T : BaseGameobjectSingleton<T>
    {
        private static T _instance;

        /// <summary>
        /// The live instance, else the first that the attribute's ways give; null if none does.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                var attribute = (SingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SingletonAttribute));
                foreach (var type in attribute.SingletonTypes)
                {
                    T instance = null;
                    switch (type)
                    {
                        case SingletonAttribute.Type.ExistsInScene:
                            instance = FindObjectOfType<T>();
                            break;
                        case SingletonAttribute.Type.LoadedFromResources:
                            var prefab = Resources.Load<T>(attribute.ResourcePath);
                            instance = prefab == null ? null : Instantiate(prefab);
                            break;
                        case SingletonAttribute.Type.CreateOnNewGameObject:
                            instance = new GameObject(typeof(T).Name).AddComponent<T>();
                            break;
                    }

                    if (instance == null)
                    {
                        continue;
                    }

                    instance.gameObject.hideFlags = attribute.HideFlags;
                    if (attribute.Persistent)
                    {
                        DontDestroyOnLoad(instance.gameObject);
                    }

                    return _instance = instance;
                }

                return null;
            }
        }

        /// <summary>
        /// Becomes the instance, or destroys itself when there is another.
        /// </summary>
        protected void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }

            _instance = (T)this;
            Initialise();
        }

        /// <summary>
        /// Cleans up when the instance is destroyed.
        /// </summary>
        protected void OnDestroy()
        {
            if (_instance == this)
            {
                CleanUp();
                _instance = null;
            }
        }

        /// <summary>
        /// Runs once when the instance wakes.
        /// </summary>
        protected virtual void Initialise()
        {
        }

        /// <summary>
        /// Runs when the instance is destroyed.
        /// </summary>
        protected virtual void CleanUp()
        {
        }
    }
}
