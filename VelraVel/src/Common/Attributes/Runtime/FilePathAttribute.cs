/*
 * Property attribute marking a string field as a file path, with an extension filter that is null
 * when the parameterless constructor is used.
 */
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    public class FilePathAttribute : PropertyAttribute
    {
        #region Fields

        public string ExtensionFilter;

        #endregion

        #region Constructors

        public FilePathAttribute(): this(null)
        {
        }

        public FilePathAttribute(string extensionFilter)
        {
            ExtensionFilter = extensionFilter;
        }

        #endregion
    }
}
