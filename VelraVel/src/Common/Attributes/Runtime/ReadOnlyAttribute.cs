/*
 * Property attribute with no data, used only as a marker on fields.
 */
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
