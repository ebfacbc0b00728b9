/*
 * Field-only property attribute with no data, serving purely as a marker.
 */
using System;
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TimeSpanAttribute : PropertyAttribute
    {
    }
}
