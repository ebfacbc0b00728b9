/*
 * Marker attribute for classes that stores one component type named as forbidden; it does no
 * checking itself.
 */
using System;

namespace VelraVel.Common.Attributes.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponentOfTypeAttribute : Attribute
    {
        #region Constructors

        public DisallowMultipleComponentOfTypeAttribute(Type forbiddenType)
        {
            ForbiddenType = forbiddenType;
        }

        #endregion

        #region Public Properties

        public Type ForbiddenType { get; private set; }

        #endregion
    }
}
