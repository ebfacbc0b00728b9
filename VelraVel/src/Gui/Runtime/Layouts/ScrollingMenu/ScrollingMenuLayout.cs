/*
 * Lays the menu items out one after another along one axis, then moves the content so that a
 * chosen item lands on a selection area. Start lays out the items and resizes the content to fit
 * them. Update rates each selectable item by its distance from the selection area and, while an
 * item is queued in _nextSelectedItem, eases the content toward it. UpdateAfterDrag predicts where
 * inertia will stop and queues the nearest item. Item positions are in world units, and they are
 * divided by the root canvas scale factor to get anchored units.
 */
using UnityEngine;
using VelraVel.Gui.Runtime.Enums;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    public abstract class ScrollingMenuLayout : BaseScrollRectContent
    {
        [SerializeField] protected LayoutDirection _layoutDirection = LayoutDirection.Positive;
        [SerializeField] protected float _snappingSpeed = 2;
        [SerializeField] protected float _smoothTime = .75f;
        /// <summary>
        /// Distance past the selection area's half size over which an item's progress falls from 1
        /// to 0, in the same units as item positions.
        /// </summary>
        [SerializeField] protected float _scrollingMenuEffectThreshold = 400f;
        [SerializeField] protected int _startItemIndex = 0;
        [SerializeField] protected ContentDrivenScrollRect _scrollRect;
        [SerializeField] protected RectTransform _selectionArea;
        [SerializeField, HideInInspector] protected RectTransform _rootCanvas;
        [SerializeField, HideInInspector] protected RectTransform _viewport;
        [SerializeField] protected ScrollingMenuItem[] _items;

        /// <summary>
        /// Makes the next Update refresh progress even when the scroll rect is still and no item is
        /// queued.
        /// </summary>
        private bool _forceUpdate = false;
        private float _canvasScaleFactor;
        /// <summary>
        /// Half the selection area's size along the axis, scaled by the canvas scale factor; an
        /// item whose position lies within this distance gets full progress.
        /// </summary>
        private float _selectionAreaDistance;
        /// <summary>
        /// Position of the selection area along the axis, cached once in Start, so moving the area
        /// later is not picked up.
        /// </summary>
        private float _selectionAreaPosition;
        private DrivenRectTransformTracker _tracker;
        /// <summary>
        /// Item that the content is easing toward; it is cleared once the remaining offset is one
        /// unit or less.
        /// </summary>
        private ScrollingMenuItem _nextSelectedItem;

        public RectTransform Content => _rectTransform;
        public ScrollingMenuItem[] Items => _items;

        protected void Start()
        {
            // Set before any early return so that the first Update assigns a progress to each item
            // even though nothing is moving.
            _forceUpdate = true;
            InitialiseSerializedFields();

            if (_selectionArea == null)
            {
                Debug.LogError("No selection are defined for " + gameObject.name + ".");
                return;
            }

            // With a centred pivot, the area's position is its middle, which is the point that
            // items are measured against.
            _selectionArea.pivot = new Vector2(0.5f, 0.5f);

            // With no items nothing is cached; Update also returns early for an empty array.
            if (_items.Length == 0)
            {
                return;
            }

            InitialiseNonSerializedFields();
            AdjustMenuItemPositions(true);

            // A start index of 0 or below skips selection; the bounds-checked overload ignores an
            // index past the end, and the jump is not animated.
            if (_startItemIndex > 0)
            {
                SelectItem(_startItemIndex, false);
            }
        }

        private void Update()
        {
            if (_items.Length == 0 || _selectionArea == null || _scrollRect == null)
            {
                return;
            }

            // Skips all work while the content is at rest, unless a refresh is forced or an item
            // is being snapped to.
            if (_scrollRect.velocity == Vector2.zero && !_forceUpdate && _nextSelectedItem == null)
            {
                return;
            }

            _forceUpdate = false;
            float nextPos = 0;

            foreach (var item in _items)
            {
                if (!item.IsSelectable)
                    continue;

                // A positive distance means the selection area lies further along the axis than
                // the item.
                float distance = _selectionAreaPosition - item.Position[LayoutAxis];

                if (item == _nextSelectedItem)
                {
                    nextPos = distance;
                }

                if (Mathf.Abs(distance) <= _selectionAreaDistance)
                {
                    item.SetSelectionProgress(1);
                }
                else
                {
                    // Example: with a half size of 50 and a threshold of 400, a distance of 250
                    // gives 1 - (250 - 50) / 400 = 0.5; a distance of 450 or more gives 0.
                    float selectionProgress = 1f - Mathf.Clamp01((Mathf.Abs(distance) - _selectionAreaDistance) / _scrollingMenuEffectThreshold);
                    item.SetSelectionProgress(selectionProgress);
                }
            }

            // Snapping waits while the user drags, and the queued item stays set until the drag
            // ends.
            if (_nextSelectedItem == null || _scrollRect.IsDragging)
            {
                return;
            }

            // The target shifts the content by the item's world offset converted to anchored
            // units; for example, an offset of 120 at scale factor 2 moves the content by 60.
            float nextAnchorPos = _rectTransform.anchoredPosition[LayoutAxis] + nextPos / _canvasScaleFactor;

            // SmoothDamp's velocity is round-tripped through the scroll rect's velocity. This
            // keeps it between frames and keeps Update running through the check above. The time
            // step is unscaled time times _snappingSpeed, so snapping still runs when the time
            // scale is zero, and it runs faster with a higher speed.
            if (Mathf.Abs(nextPos) > 1f)
            {
                float velocity = _scrollRect.velocity[LayoutAxis];
                nextAnchorPos = Mathf.SmoothDamp(_rectTransform.anchoredPosition[LayoutAxis], nextAnchorPos, ref velocity, _smoothTime, float.PositiveInfinity, Time.unscaledDeltaTime * _snappingSpeed);
                Vector2 scrollVelocity = _scrollRect.velocity;
                scrollVelocity[LayoutAxis] = velocity;
                _scrollRect.velocity = scrollVelocity;
            }
            else
            {
                // Within one unit the content jumps straight to the exact target and the snap
                // ends.
                _nextSelectedItem = null;
            }

            UpdateAnchorPosition(nextAnchorPos);
        }

        /// <summary>
        /// Indexes _items directly, unlike the bounds-checked overload below.
        /// </summary>
        public void SelectItem(int itemIndex)
        {
            SelectItem(_items[itemIndex], false);
        }

        public void SelectItemAnimated(int itemIndex)
        {
            SelectItem(_items[itemIndex], true);
        }

        public void SelectItem(int itemIndex, bool animated)
        {
            if (_items == null || itemIndex < 0) return;
            if (_items.Length <= itemIndex) return;

            SelectItem(_items[itemIndex], animated);
        }

        /// <summary>
        /// Animated selection only queues the item for Update to ease toward; otherwise the content
        /// jumps at once.
        /// </summary>
        public void SelectItem(ScrollingMenuItem item, bool animated)
        {
            if (item == null)
                return;

            if (animated)
            {
                _nextSelectedItem = item;
                return;
            }

            float anchoredPosition = GetContentAnchoredPositionForItem(item);
            UpdateAnchorPosition(anchoredPosition);
            // A jump leaves no velocity, so a refresh is forced for Update to recompute progress.
            _forceUpdate = true;
        }

        public override void UpdateAnchorPosition(float position)
        {
            Vector2 anchor = _rectTransform.anchoredPosition;
            anchor[LayoutAxis] = position;
            _rectTransform.anchoredPosition = anchor;
        }

        /// <summary>
        /// Simulates the inertia frame by frame and queues the selectable item nearest to where the
        /// content should come to rest.
        /// </summary>
        public override void UpdateAfterDrag()
        {
            float deltaTime = Time.deltaTime;
            // Per-frame velocity factor, the rate raised to this frame's delta time; a delta time
            // of 0 gives 1, which skips the loop.
            float deceleration = Mathf.Pow(_scrollRect.decelerationRate, deltaTime);

            float contribution = 0;
            float velocity = _scrollRect.velocity[LayoutAxis];

            // The deceleration < 1 condition stops the loop from running forever when the rate is
            // 1 or more; otherwise frames of the current length are simulated until the speed
            // drops to 1 or below.
            while (Mathf.Abs(velocity) > 1 && deceleration < 1)
            {
                velocity *= deceleration;
                contribution += velocity * deltaTime;
            }

            float distance = float.PositiveInfinity;
            // The predicted travel is in anchored units, so it is scaled to world units. It is
            // subtracted because content moving forward is the same as the selection point moving
            // back over the items; for example, travel of +100 at scale 1 tests items against a
            // point 100 below the area.
            float predictionPosition = _selectionAreaPosition - contribution * _canvasScaleFactor;

            foreach (var candidate in _items)
            {
                if (!candidate.IsSelectable)
                    continue;

                float dst = Mathf.Abs(predictionPosition - candidate.Position[LayoutAxis]);
                // Using >= means the earlier item wins on a tie; with no selectable items, the
                // queued item is left unchanged.
                if (dst >= distance)
                    continue;

                distance = dst;
                _nextSelectedItem = candidate;
            }
        }

        protected void SetEditorLayout()
        {
        }

        /// <summary>
        /// Sets up the references that were not set already.
        /// </summary>
        private void InitialiseSerializedFields()
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            if (_scrollRect == null)
            {
                _scrollRect = GetComponent<ContentDrivenScrollRect>();
            }

            if (_viewport == null && _scrollRect != null)
            {
                _viewport = _scrollRect.viewport;
            }

            if (_viewport != null && _rectTransform.parent != _viewport)
            {
                Debug.LogError("Content needs to be a child of viewport");
            }

            // An array that is already assigned is kept; otherwise the array is filled from this
            // object and its active children.
            if (_items != null)
            {
                return;
            }

            _items = GetComponentsInChildren<ScrollingMenuItem>();
        }

        /// <summary>
        /// Initialises the non-serialised fields with the values given by the serialised fields
        /// </summary>
        private void InitialiseNonSerializedFields()
        {
            // Expects a Canvas on the hierarchy root; its scale factor converts between anchored
            // and world units for every later calculation.
            var rootCanvas = _rectTransform.root.GetComponent<Canvas>();
            _canvasScaleFactor = rootCanvas.scaleFactor;
            _selectionAreaPosition = _selectionArea.position[LayoutAxis];
            _selectionAreaDistance = Mathf.Abs(_selectionArea.rect.size[LayoutAxis] * .5f * _canvasScaleFactor);
        }

        /// <summary>
        /// Stretches the content over its parent with a one-unit size delta, no offset, unit scale
        /// and a centred pivot, so the layout below starts from a known rect.
        /// </summary>
        private void ResetContentRect()
        {
            _rectTransform.anchorMin = Vector2.zero;
            _rectTransform.anchorMax = Vector2.one;
            _rectTransform.sizeDelta = Vector2.one;
            _rectTransform.anchoredPosition = Vector2.zero;
            _rectTransform.localScale = Vector3.one;
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// Adjust the menu items so that they are spaced between each other
        /// </summary>
        /// <param name="adjustContentSize">Adjust the content to fit all the elements</param>
        private void AdjustMenuItemPositions(bool adjustContentSize = false)
        {
            if (_items == null || _items.Length == 0)
            {
                return;
            }

            ResetContentRect();

            float[] insets = new float[_items.Length];
            float[] sizes = new float[_items.Length];

            // Start point: the selection area's anchored position turned into a distance from the
            // content's min edge. The content's pivot is centred, so half its size is added.
            float itemPosition = _selectionArea.anchoredPosition[LayoutAxis] - _rectTransform.anchoredPosition[LayoutAxis] + _rectTransform.rect.size[LayoutAxis] * .5f;

            for (int i = 0; i < _items.Length; i++)
            {
                var item = _items[i];

                float itemSize = item.Rect.size[LayoutAxis];
                // Example: an item 100 tall with pivot 0.5 gets -50 in the positive direction and
                // +50 in the negative one. For the first item this offset is subtracted and then
                // added back, so its pivot lands on the start point. itemPosition then tracks the
                // edge where the next item begins, so with a height of 100 the second item's pivot
                // lands at start + 100.
                float pivotOffset = itemSize * (item.RectTransform.pivot[LayoutAxis] - (_layoutDirection == LayoutDirection.Negative ? 0 : 1));
                // Converts a distance from the content's min edge into one relative to the
                // midpoint of the item's anchors; for example, content 1000 long with both anchors
                // at 0.5 gives -500.
                float anchorOffset = -_rectTransform.rect.size[LayoutAxis] * (item.RectTransform.anchorMin[LayoutAxis] + (item.RectTransform.anchorMax[LayoutAxis] - item.RectTransform.anchorMin[LayoutAxis]) / 2f);

                if (i == 0)
                {
                    itemPosition -= pivotOffset;
                }

                var pos = item.AnchoredPosition;
                pos[LayoutAxis] = itemPosition + pivotOffset + anchorOffset;
                item.AnchoredPosition = pos;

                itemPosition += itemSize * (int)_layoutDirection;

                if (adjustContentSize)
                {
                    sizes[i] = itemSize;
                    // Distance from the content's min edge to the item's min edge, recorded so the
                    // items can be placed again after the content is resized.
                    insets[i] = _rectTransform.rect.size[LayoutAxis] * item.RectTransform.anchorMin[LayoutAxis] + item.AnchoredPosition[LayoutAxis] - itemSize * item.RectTransform.pivot[LayoutAxis];
                }

                if (i == _items.Length - 1)
                {
                    itemPosition -= pivotOffset;
                }
            }

            if (!adjustContentSize)
            {
                return;
            }

            itemPosition += -_rectTransform.anchoredPosition[LayoutAxis] - _selectionArea.anchoredPosition[LayoutAxis] + _rectTransform.rect.size[LayoutAxis] * .5f;
            // Size before resizing, used below to work out how far the min edge moved.
            float contentSize = _rectTransform.rect.size[LayoutAxis];

            // The content grows at the edge toward the items: the min edge in the negative direction.
            if (_layoutDirection == LayoutDirection.Negative)
            {
                Vector2 offset = Vector2.zero;
                // The other axis is left at zero, so the content still stretches flush across its
                // parent on that axis.
                offset[LayoutAxis] = itemPosition - _rectTransform.rect.size[LayoutAxis];
                _rectTransform.offsetMin = offset;
            }
            else
            {
                Vector2 offset = Vector2.zero;
                offset[LayoutAxis] = itemPosition - _rectTransform.rect.size[LayoutAxis];
                _rectTransform.offsetMax = offset;
            }

            // In the negative direction that min edge moved by as much as the content grew.
            float insetShift = _layoutDirection == LayoutDirection.Negative ? _rectTransform.rect.size[LayoutAxis] - contentSize : 0;

            for (int i = 0; i < _items.Length; i++)
            {
                var item = _items[i];
                // Pins each item by its left (or bottom) edge with the recorded inset and size; the content
                // was resized above, so positions are applied again.
                item.RectTransform.SetInsetAndSizeFromParentEdge(LayoutAxis == (int)Enums.LayoutAxis.Horizontal ? RectTransform.Edge.Left : RectTransform.Edge.Bottom, insets[i] + insetShift, sizes[i]);
            }
        }

        /// <summary>
        /// Content anchored position that puts the item's position on the selection area. Example:
        /// area at 500, item at 300, scale factor 2 and current position 0 give 0 + 200 / 2 = 100.
        /// </summary>
        private float GetContentAnchoredPositionForItem(ScrollingMenuItem item)
        {
            float offset = _selectionAreaPosition - item.Position[LayoutAxis];
            return _rectTransform.anchoredPosition[LayoutAxis] + offset / _canvasScaleFactor;
        }
    }
}
