/*
 * Wraps one menu entry's RectTransform so the layout can read and move it, and passes the layout's
 * selection progress on to the entry's effects.
 */
using UnityEngine;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollingMenuItem : MonoBehaviour
    {
        [SerializeField] private bool _isSelectable;
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private BaseScrollingMenuEffect[] _effects;

        public bool IsSelectable => _isSelectable;

        public Vector3 Position
        {
            get => _rectTransform.position;
            set => _rectTransform.position = value;
        }

        public Vector2 AnchoredPosition
        {
            get => _rectTransform.anchoredPosition;
            set => _rectTransform.anchoredPosition = value;
        }

        public Rect Rect => _rectTransform.rect;
        public RectTransform RectTransform => _rectTransform;

        public virtual void SetSelectionProgress(float progress)
        {
            // Non-selectable items ignore progress entirely, so their canvas group and effects
            // keep whatever state they already had.
            if (!_isSelectable)
                return;

            // Only a fully selected item (progress 1 or more) accepts input; partly faded items
            // stay visible but can't be used.
            _canvasGroup.interactable = progress >= 1;

            if (_effects == null)
                return;
            
            foreach (var effect in _effects)
            {
                effect.ApplyEffect(progress);
            }
        }
    }
}
