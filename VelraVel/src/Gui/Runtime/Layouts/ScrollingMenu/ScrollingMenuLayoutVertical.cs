/*
 * Scrolling menu on the vertical axis; Unity's vertical layout pass is routed to SetEditorLayout.
 */
using UnityEngine;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    public class ScrollingMenuLayoutVertical : ScrollingMenuLayout
    {
        public override int LayoutAxis => (int)Enums.LayoutAxis.Vertical;

        public override void SetLayoutVertical()
        {
            SetEditorLayout();
        }
    }
}
