using UnityEngine;

namespace VelraVel.Common.Singletons.Runtime.Attributes
{
    /// <summary>
    /// Says how a <see cref="BaseGameobjectSingleton{T}"/> gets its instance.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SingletonAttribute : System.Attribute
    {
        /// <summary>
        /// A way to get the instance.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Found among the scene's objects.
            /// </summary>
            ExistsInScene,

            /// <summary>
            /// The prefab at <see cref="ResourcePath"/>, instantiated.
            /// </summary>
            LoadedFromResources,

            /// <summary>
            /// Added to a new GameObject named after the type.
            /// </summary>
            CreateOnNewGameObject
        }

        /// <summary>
        /// Set the ways and the other settings by their properties.
        /// </summary>
        public SingletonAttribute()
        {
        }

        /// <summary>
        /// One way to get the instance, its hide flags, whether it is <paramref name="persistent"/> (kept across scene loads) and its resource path; the other flags are not read at runtime.
        /// </summary>
        public SingletonAttribute(Type type, bool flag1, bool flag2, HideFlags hideFlags, bool persistent, bool flag3, string resourcePath)
        {
            SingletonTypes = new[] { type };
            HideFlags = hideFlags;
            Persistent = persistent;
            ResourcePath = resourcePath;
        }

        /// <summary>
        /// The ways to get the instance, tried in this order.
        /// </summary>
        public Type[] SingletonTypes { get; set; }

        /// <summary>
        /// The hide flags given to the instance's GameObject.
        /// </summary>
        public HideFlags HideFlags { get; set; }

        /// <summary>
        /// The prefab's path under Resources, for <see cref="Type.LoadedFromResources"/>.
        /// </summary>
        public string ResourcePath { get; set; }

        /// <summary>
        /// Whether the instance is kept across scene loads.
        /// </summary>
        public bool Persistent { get; set; }
    }
}
