// Stand-in for the Unity engine: the layout system (LayoutGroup, the layout interfaces and LayoutRebuilder).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A component that sets the layout of rects.
    /// </summary>
    public interface ILayoutController
    {
        /// <summary>
        /// Sets the layout along the x axis.
        /// </summary>
        void SetLayoutHorizontal();

        /// <summary>
        /// Sets the layout along the y axis.
        /// </summary>
        void SetLayoutVertical();
    }

    /// <summary>
    /// A layout controller that lays out its children.
    /// </summary>
    public interface ILayoutGroup : ILayoutController
    {
    }

    /// <summary>
    /// Base of the layout groups, which lay out their active child rects.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutGroup
    {
        /// <summary>
        /// Tracks the child properties that the group drives.
        /// </summary>
        protected DrivenRectTransformTracker m_Tracker;

        [NonSerialized]
        private List<RectTransform> _rectChildren = new List<RectTransform>();

        /// <summary>
        /// Space kept inside the group's edges.
        /// </summary>
        public RectOffset padding { get; set; } = new RectOffset();

        /// <summary>
        /// The group's own rect.
        /// </summary>
        protected RectTransform rectTransform => (RectTransform)transform;

        /// <summary>
        /// The active child rects, gathered by <see cref="CalculateLayoutInputHorizontal"/>.
        /// </summary>
        protected List<RectTransform> rectChildren => _rectChildren;

        /// <summary>
        /// Gathers the active child rects.
        /// </summary>
        public virtual void CalculateLayoutInputHorizontal()
        {
            _rectChildren = new List<RectTransform>();
            foreach (Transform child in transform)
            {
                if (child is RectTransform rect && child.gameObject.activeInHierarchy)
                {
                    _rectChildren.Add(rect);
                }
            }
        }

        /// <summary>
        /// Computes the vertical layout input.
        /// </summary>
        public abstract void CalculateLayoutInputVertical();

        /// <inheritdoc />
        public abstract void SetLayoutHorizontal();

        /// <inheritdoc />
        public abstract void SetLayoutVertical();
    }

    /// <summary>
    /// Runs the layout controllers.
    /// </summary>
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Runs the layout controllers of <paramref name="layoutRoot"/> at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (ILayoutController controller in layoutRoot.GetComponents<ILayoutController>())
            {
                Rebuild(controller);
            }
        }

        /// <summary>
        /// The frame's layout pass: runs every active layout controller.
        /// </summary>
        internal static void RunLayoutPass()
        {
            foreach (ILayoutController controller in Object.FindLive<ILayoutController>())
            {
                Rebuild(controller);
            }
        }

        private static void Rebuild(ILayoutController controller)
        {
            LayoutGroup group = controller as LayoutGroup;
            group?.CalculateLayoutInputHorizontal();
            controller.SetLayoutHorizontal();
            group?.CalculateLayoutInputVertical();
            controller.SetLayoutVertical();
        }
    }
}
