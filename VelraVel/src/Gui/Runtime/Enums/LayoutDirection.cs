namespace VelraVel.Gui.Runtime.Enums
{
    /// <summary>
    /// The way a layout goes along its axis; its value is the sign.
    /// </summary>
    public enum LayoutDirection
    {
        /// <summary>
        /// Towards greater values.
        /// </summary>
        Positive = 1,

        /// <summary>
        /// Towards smaller values.
        /// </summary>
        Negative = -1
    }
}
