using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    /// <summary>
    /// A scroll rect whose <see cref="BaseScrollRectContent"/> moves itself and is told when a drag ends.
    /// </summary>
    public class ContentDrivenScrollRect : ScrollRect
    {
        /// <summary>
        /// Whether the content is being dragged.
        /// </summary>
        public bool IsDragging { get; private set; }

        /// <inheritdoc />
        public override void OnBeginDrag(PointerEventData eventData)
        {
            IsDragging = true;
            base.OnBeginDrag(eventData);
        }

        /// <inheritdoc />
        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            IsDragging = false;
            content.GetComponent<BaseScrollRectContent>().UpdateAfterDrag();
        }

        /// <inheritdoc />
        protected override void SetContentAnchoredPosition(Vector2 position)
        {
            var scrollRectContent = content.GetComponent<BaseScrollRectContent>();
            scrollRectContent.UpdateAnchorPosition(position[scrollRectContent.LayoutAxis]);
        }
    }
}
