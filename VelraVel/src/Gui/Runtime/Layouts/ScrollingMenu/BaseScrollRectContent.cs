using UnityEngine;
using UnityEngine.UI;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    /// <summary>
    /// Content of a <see cref="ContentDrivenScrollRect"/>, which moves itself along its axis.
    /// </summary>
    public abstract class BaseScrollRectContent : MonoBehaviour, ILayoutGroup
    {
        /// <summary>
        /// The content's rect.
        /// </summary>
        [SerializeField] protected RectTransform _rectTransform;

        /// <summary>
        /// The index of the axis the content moves along.
        /// </summary>
        public abstract int LayoutAxis { get; }

        /// <summary>
        /// Moves the content's anchored position along its axis to <paramref name="position"/>.
        /// </summary>
        public abstract void UpdateAnchorPosition(float position);

        /// <summary>
        /// Called by the scroll rect when a drag ends.
        /// </summary>
        public abstract void UpdateAfterDrag();

        /// <summary>
        /// Does nothing.
        /// </summary>
        public virtual void SetLayoutHorizontal()
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public virtual void SetLayoutVertical()
        {
        }
    }
}
