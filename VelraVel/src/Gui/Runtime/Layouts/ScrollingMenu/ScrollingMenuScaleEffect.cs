/*
 * Scales the item uniformly from the background scale at progress 0 to the foreground scale at
 * progress 1, keeping each axis's sign so a mirrored item stays mirrored, and sets z scale to 1.
 * For example, 0.5 and 1.5 at progress 0.5 give 1.0.
 */
using UnityEngine;

namespace VelraVel.Gui.Runtime.Layouts.ScrollingMenu
{
    public class ScrollingMenuScaleEffect : BaseScrollingMenuEffect
    {
        [SerializeField, Range(0.1f, 1f)] private float _backgroundScale;
        [SerializeField, Range(1f, 2f)] private float _foregroundScale;

        public override void ApplyEffect(float selectionProgress)
        {
            float signX = Mathf.Sign(transform.localScale.x);
            float signY = Mathf.Sign(transform.localScale.y);
            float effectProgress = Mathf.Lerp(_backgroundScale, _foregroundScale, selectionProgress);

            transform.localScale = new Vector3(signX * effectProgress, signY * effectProgress, 1);
        }
    }
}
