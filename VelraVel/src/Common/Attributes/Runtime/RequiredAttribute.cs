/*
 * Field-only property attribute carrying the message for a required field; Message starts as the
 * default text and can be replaced through its setter.
 */
using System;
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredAttribute : PropertyAttribute
    {
        #region Constants

        private const string DefaultMessage = "This field is required.";

        #endregion

        #region Constructors

        public RequiredAttribute()
        {
            Message = DefaultMessage;
        }

        #endregion

        #region Public Properties

        public string Message { get; set; }

        #endregion
    }
}
