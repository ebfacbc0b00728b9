/*
 * Class attribute that stores an integer execution order; it only holds the number and applies
 * nothing by itself.
 */
using System;

namespace VelraVel.Common.Attributes.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ScriptExecutionOrderAttribute : Attribute
    {
        #region Constructors

        public ScriptExecutionOrderAttribute(int order)
        {
            Order = order;
        }

        #endregion

        #region Public Properties

        public int Order { get; private set; }

        #endregion
    }
}
