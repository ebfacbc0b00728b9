// Stand-in for the Unity engine: RectTransform, the rectangle of a UI element, and its driven-properties tracker.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Position, size, anchors and pivot of a rectangle, placed in its parent's rect as Unity documents.
    /// </summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// An edge of the parent's rect.
        /// </summary>
        public enum Edge
        {
            Left = 0,
            Bottom = 3
        }

        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _anchoredPosition;
        private Vector2 _sizeDelta = new Vector2(100, 100);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Lower left anchor, normalized in the parent's rect.
        /// </summary>
        public Vector2 anchorMin
        {
            get => _anchorMin;
            set => _anchorMin = value;
        }

        /// <summary>
        /// Upper right anchor, normalized in the parent's rect.
        /// </summary>
        public Vector2 anchorMax
        {
            get => _anchorMax;
            set => _anchorMax = value;
        }

        /// <summary>
        /// Position of the pivot relative to the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => _anchoredPosition;
            set => _anchoredPosition = value;
        }

        /// <summary>
        /// Size of the rect relative to the distance between the anchors.
        /// </summary>
        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => _sizeDelta = value;
        }

        /// <summary>
        /// Normalized point of the rect that it is placed and scaled around.
        /// </summary>
        public Vector2 pivot
        {
            get => _pivot;
            set => _pivot = value;
        }

        /// <summary>
        /// Offset of the lower left corner from the lower left anchor.
        /// </summary>
        public Vector2 offsetMin
        {
            get => _anchoredPosition - Vector2.Scale(_sizeDelta, _pivot);
            set
            {
                Vector2 change = value - offsetMin;
                _sizeDelta -= change;
                _anchoredPosition += Vector2.Scale(change, Vector2.one - _pivot);
            }
        }

        /// <summary>
        /// Offset of the upper right corner from the upper right anchor.
        /// </summary>
        public Vector2 offsetMax
        {
            get => _anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot);
            set
            {
                Vector2 change = value - offsetMax;
                _sizeDelta += change;
                _anchoredPosition += Vector2.Scale(change, _pivot);
            }
        }

        /// <summary>
        /// The rect in local space, its origin at the pivot; a root canvas covers the screen divided by its scale factor.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 size = IsRootCanvas
                    ? new Vector2(Screen.width, Screen.height) / GetComponent<Canvas>().scaleFactor
                    : Vector2.Scale(ParentRect.size, _anchorMax - _anchorMin) + _sizeDelta;
                return new Rect(-size.x * _pivot.x, -size.y * _pivot.y, size.x, size.y);
            }
        }

        /// <summary>
        /// The pivot's place in the parent's space, from the anchors and the parent's rect; a root canvas sits at the screen's centre.
        /// </summary>
        public override Vector3 localPosition
        {
            get
            {
                Vector2 position = IsRootCanvas ? new Vector2(Screen.width, Screen.height) / 2f : AnchorReference + _anchoredPosition;
                return new Vector3(position.x, position.y, base.localPosition.z);
            }
            set
            {
                if (!IsRootCanvas)
                {
                    _anchoredPosition = new Vector2(value.x, value.y) - AnchorReference;
                }

                base.localPosition = value;
            }
        }

        private bool IsRootCanvas => parent == null && GetComponent<Canvas>() != null;

        private Rect ParentRect => parent is RectTransform rectParent ? rectParent.rect : default;

        private Vector2 AnchorReference
        {
            get
            {
                Rect parentRect = ParentRect;
                return parentRect.position + Vector2.Scale(parentRect.size, _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot));
            }
        }

        /// <summary>
        /// Anchors the rect to a parent edge, <paramref name="inset"/> away from it and <paramref name="size"/> long along that axis.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Bottom ? 1 : 0;
            _anchorMin[axis] = _anchorMax[axis] = 0;
            _sizeDelta[axis] = size;
            _anchoredPosition[axis] = inset + size * _pivot[axis];
        }
    }

    /// <summary>
    /// RectTransform properties that a layout drives.
    /// </summary>
    [Flags]
    public enum DrivenTransformProperties
    {
        AnchoredPositionX = 2,
        AnchoredPositionY = 4
    }

    /// <summary>
    /// Marks properties as driven by a layout; the stand-in records nothing.
    /// </summary>
    public struct DrivenRectTransformTracker
    {
        /// <summary>
        /// Marks <paramref name="drivenProperties"/> of <paramref name="rectTransform"/> as driven by <paramref name="driver"/>.
        /// </summary>
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
        {
        }
    }
}
