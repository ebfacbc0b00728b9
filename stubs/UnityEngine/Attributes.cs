// Stand-in for the Unity engine: the serialization, inspector and start-up attributes, and ISerializationCallbackReceiver.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Serializes a private field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Base of the attributes that change how the inspector shows a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Shows a number field as a slider between two values.
    /// </summary>
    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// Limits the field to [min, max] in the inspector.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>
    /// Shows a header above a field.
    /// </summary>
    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// Shows <paramref name="header"/> above the field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// Shows a tooltip for a field.
    /// </summary>
    public class TooltipAttribute : PropertyAttribute
    {
        /// <summary>
        /// Shows <paramref name="tooltip"/> for the field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>
    /// Components that AddComponent adds first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] _types;

        /// <summary>
        /// Requires the components of the given types.
        /// </summary>
        public RequireComponent(params Type[] types)
        {
            _types = types;
        }
    }

    /// <summary>
    /// A static method that Engine.Start runs once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Receives callbacks around the serialization of an object.
    /// </summary>
    public interface ISerializationCallbackReceiver
    {
        /// <summary>
        /// Called before the object is serialized.
        /// </summary>
        void OnBeforeSerialize();

        /// <summary>
        /// Called after the object is deserialized.
        /// </summary>
        void OnAfterDeserialize();
    }
}
