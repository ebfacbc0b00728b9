namespace VelraVel.Gui.Runtime.Enums
{
    /// <summary>
    /// The axis a layout works along; its value is the axis' index in a vector.
    /// </summary>
    public enum LayoutAxis
    {
        /// <summary>
        /// x.
        /// </summary>
        Horizontal = 0,

        /// <summary>
        /// y.
        /// </summary>
        Vertical = 1
    }
}
