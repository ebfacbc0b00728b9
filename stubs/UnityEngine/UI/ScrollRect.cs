// Stand-in for the Unity engine: ScrollRect, moved by drag events and carried on by its inertia.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Scrolls its content when dragged; after a drag the content moves on and slows down.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        private bool _dragging;

        /// <summary>
        /// The rect that scrolls.
        /// </summary>
        public RectTransform content { get; set; }

        /// <summary>
        /// The rect that shows the content.
        /// </summary>
        public RectTransform viewport { get; set; }

        /// <summary>
        /// Speed of the content, in units per second.
        /// </summary>
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Part of the velocity left after each second.
        /// </summary>
        public float decelerationRate => 0.135f;

        /// <summary>
        /// Whether the content moves on after a drag: always here.
        /// </summary>
        public bool inertia => true;

        /// <summary>
        /// Starts a drag.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            _dragging = true;
            velocity = Vector2.zero;
        }

        /// <summary>
        /// Moves the content by the pointer's movement.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
            velocity = eventData.delta / Time.unscaledDeltaTime;
        }

        /// <summary>
        /// Ends a drag; the velocity carries the content on.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) => _dragging = false;

        /// <summary>
        /// Carries the content on by its decaying velocity.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (_dragging || velocity == Vector2.zero)
            {
                return;
            }

            float deltaTime = Time.unscaledDeltaTime;
            Vector2 speed = velocity * Mathf.Pow(decelerationRate, deltaTime);
            for (int axis = 0; axis < 2; axis++)
            {
                if (Mathf.Abs(speed[axis]) < 1)
                {
                    speed[axis] = 0;
                }
            }

            velocity = speed;
            SetContentAnchoredPosition(content.anchoredPosition + speed * deltaTime);
        }

        /// <summary>
        /// Moves the content to <paramref name="position"/>.
        /// </summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}
