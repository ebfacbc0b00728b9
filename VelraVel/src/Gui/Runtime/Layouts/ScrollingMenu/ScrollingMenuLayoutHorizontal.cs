using UnityEngine;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    /// <summary>
    /// Scrolling menu that works along the x axis (index 0).
    /// </summary>
    public class ScrollingMenuLayoutHorizontal : ScrollingMenuLayout
    {
        /// <summary>
        /// Returns the axis that is affected by this layout, this is a read-only property.
        /// </summary>
        public override int LayoutAxis => (int)Enums.LayoutAxis.Horizontal;

        /// <summary>
        /// Layout is done in Start, not by the layout system.
        /// </summary>
        public override void SetLayoutHorizontal()
        {
            SetEditorLayout();
        }
    }
}
