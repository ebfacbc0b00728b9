using UnityEngine;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class RectTransformExtension
    {
        #region Public Methods

        /// <summary>
        /// Sets the rect transform size. Pivot is respected.
        /// </summary>
        public static void SetSize(this  RectTransform rectTransform, Vector2 newSize)
        {
            var currentSize = rectTransform.rect.size;
            // The growth is split by pivot so the pivot point stays fixed. Width 100 to 140 with
            // pivot.x 0.5: difference 40, offsetMin.x -20, offsetMax.x +20. Pivot.x 0: offsetMax.x
            // +40 only.
            var difference = newSize - currentSize;
            rectTransform.offsetMin = rectTransform.offsetMin - new Vector2(difference.x * rectTransform.pivot.x, difference.y * rectTransform.pivot.y);
            rectTransform.offsetMax = rectTransform.offsetMax + new Vector2(difference.x * (1f - rectTransform.pivot.x), difference.y * (1f - rectTransform.pivot.y));
        }

        /// <summary>
        /// Sets the rect transform width. Pivot is respected.
        /// </summary>
        public static void SetWidth(this  RectTransform rectTransform, float newSize)
        {
            rectTransform.SetSize(new Vector2(newSize, rectTransform.rect.size.y));
        }

        /// <summary>
        /// Sets the rect transform height. Pivot is respected.
        /// </summary>
        public static void SetHeight(this  RectTransform rectTransform, float newSize)
        {
            rectTransform.SetSize(new Vector2(rectTransform.rect.size.x, newSize));
        }

        #endregion
    }
}
