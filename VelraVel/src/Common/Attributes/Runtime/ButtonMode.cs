namespace VelraVel.Common.Attributes.Runtime
{
    /// <summary>
    /// When the button of a <see cref="ButtonAttribute"/> can be pressed.
    /// </summary>
    public enum ButtonMode
    {
        /// <summary>
        /// Always.
        /// </summary>
        AlwaysEnabled
    }
}
