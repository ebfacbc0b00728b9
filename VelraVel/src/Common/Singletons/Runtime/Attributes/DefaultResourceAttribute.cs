using System;

namespace VelraVel.Common.Singletons.Runtime.Attributes
{
    /// <summary>
    /// Names the folder that holds the asset of a <see cref="DefaultResource{T}"/> type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultResourceAttribute : Attribute
    {
        /// <summary>
        /// The asset is in the folder <paramref name="path"/>, such as "Assets/Resources/Settings"; <paramref name="flag"/> is not read at runtime.
        /// </summary>
        public DefaultResourceAttribute(string path, bool flag)
        {
            Path = path;
        }

        /// <summary>
        /// The folder of the asset, from the project's root.
        /// </summary>
        public string Path { get; }
    }
}
