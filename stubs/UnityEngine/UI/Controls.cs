// Stand-in for the Unity engine: the UI controls (Selectable, Button) and AspectRatioFitter.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the UI controls.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        /// <summary>
        /// How a control shows its state.
        /// </summary>
        public enum Transition
        {
            None
        }

        /// <summary>
        /// How the control shows its state.
        /// </summary>
        public Transition transition { get; set; }
    }

    /// <summary>
    /// A button; a click invokes <see cref="onClick"/>.
    /// </summary>
    public class Button : Selectable
    {
        /// <summary>
        /// The event that a click raises.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Raised when the button is clicked.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    /// <summary>
    /// Keeps a rect at an aspect ratio (settings only in the stand-in).
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class AspectRatioFitter : UIBehaviour
    {
        /// <summary>
        /// Which size follows the aspect ratio.
        /// </summary>
        public enum AspectMode
        {
            WidthControlsHeight = 1
        }

        /// <summary>
        /// Which size follows the aspect ratio.
        /// </summary>
        public AspectMode aspectMode { get; set; }

        /// <summary>
        /// Width divided by height.
        /// </summary>
        public float aspectRatio { get; set; }
    }
}
