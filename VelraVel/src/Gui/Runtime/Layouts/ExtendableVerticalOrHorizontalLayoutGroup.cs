using VelraVel.Gui.Runtime.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace VelraVel.Gui.Runtime.Layouts
{
    /// <summary>
    /// Stacks children along one axis and grows its own rect along that axis to fit them, then
    /// rescales child anchors so they keep their places in the new size.
    /// </summary>
    public class ExtendableVerticalOrHorizontalLayoutGroup : LayoutGroup
    {
        [SerializeField] private LayoutAxis _layoutAxis;
        [SerializeField] private LayoutDirection _layoutDirection = LayoutDirection.Positive;

        /// <summary>
        /// Left empty so this group reports no vertical layout input of its own.
        /// </summary>
        public override void CalculateLayoutInputVertical() { }

        public override void SetLayoutHorizontal()
        {
            // Only the configured axis is laid out; the pass for the other axis does nothing.
            if (_layoutAxis == LayoutAxis.Horizontal)
            {
                SetLayout(_layoutAxis);
            }
        }

        public override void SetLayoutVertical()
        {
            if (_layoutAxis == LayoutAxis.Vertical)
            {
                SetLayout(_layoutAxis);
            }
        }

        private void SetLayout(LayoutAxis axis)
        {
            // With no children the rect keeps its current size.
            if (rectChildren.Count == 0)
                return;

            float position = (axis == LayoutAxis.Vertical ? padding.top : padding.left) * (int)_layoutDirection;
            DrivenTransformProperties drivenProperties = axis == LayoutAxis.Vertical ? DrivenTransformProperties.AnchoredPositionY : DrivenTransformProperties.AnchoredPositionX;

            foreach (var child in rectChildren)
            {
                if (child == null)
                    continue;

                // Marks the child's anchored position on this axis as driven, so it can't be
                // edited by hand while the group owns it.
                m_Tracker.Add(this, child, drivenProperties);

                Vector2 pos = child.anchoredPosition;
                pos[(int)axis] = position;
                child.anchoredPosition = pos;
                // Positions run from the leading padding; with a negative direction each child is
                // placed one size further down or left than the one before.
                position += child.rect.size[(int)axis] * (int)_layoutDirection;
            }

            position += (axis == LayoutAxis.Vertical ? padding.bottom : padding.right) * (int)_layoutDirection;

            // Scale from the old size to the new extent. Example: a rect 200 tall and children
            // totalling -400 (or 400 in the positive direction) give a factor of 0.5.
            float factor = rectTransform.rect.size[(int)axis] / (position * (int)_layoutDirection);
            // The edge that the children are measured from: the far edge (1), or the near edge (0)
            // in the positive direction.
            float edge = _layoutDirection == LayoutDirection.Negative ? 1 : 0;

            if (_layoutDirection == LayoutDirection.Negative)
            {
                Vector2 offsetMin = rectTransform.offsetMin;
                // Moves the min edge so the rect's size along the axis becomes the padded extent of
                // its children.
                offsetMin[(int)axis] = rectTransform.offsetMin[(int)axis] + rectTransform.rect.size[(int)axis] + position;
                rectTransform.offsetMin = offsetMin;
            }
            else
            {
                // Moves the max edge instead, toward the children.
                Vector2 offsetMax = rectTransform.offsetMax;
                offsetMax[(int)axis] = rectTransform.offsetMax[(int)axis] - rectTransform.rect.size[(int)axis] + position;
                rectTransform.offsetMax = offsetMax;
            }

            foreach (var child in rectChildren)
            {
                if (child == null)
                    continue;

                Vector2 anchorMin = child.anchorMin;
                // Anchors are measured from that edge and scaled by the factor; with factor 0.5 and
                // the far edge, an anchor at 0 moves to 0.5.
                anchorMin[(int)axis] = edge - (edge - child.anchorMin[(int)axis]) * factor;
                child.anchorMin = anchorMin;

                Vector2 anchorMax = child.anchorMax;
                anchorMax[(int)axis] = edge - (edge - child.anchorMax[(int)axis]) * factor;
                child.anchorMax = anchorMax;
            }
        }
    }
}
