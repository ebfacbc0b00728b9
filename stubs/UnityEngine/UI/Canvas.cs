// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasScaler and GraphicRaycaster (settings only; nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// How a canvas is drawn.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        WorldSpace = 2
    }

    /// <summary>
    /// Root of a UI; a canvas without a parent sits at the screen's centre.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        /// <summary>
        /// How the canvas is drawn.
        /// </summary>
        public RenderMode renderMode { get; set; }

        /// <summary>
        /// Order in which the canvas is drawn; higher is in front.
        /// </summary>
        public int renderOrder { get; set; }

        /// <summary>
        /// Display that an overlay canvas is drawn on.
        /// </summary>
        public int targetDisplay { get; set; }

        /// <summary>
        /// Scale of the canvas: always 1 here.
        /// </summary>
        public float scaleFactor => 1;
    }

    /// <summary>
    /// Alpha and interaction settings for a group of UI elements.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// Opacity of the group.
        /// </summary>
        public float alpha { get; set; } = 1;

        /// <summary>
        /// Whether the group's elements accept input.
        /// </summary>
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Whether the group's elements block raycasts.
        /// </summary>
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Scaling settings of a canvas (not applied by the stand-in).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// How UI elements are scaled.
        /// </summary>
        public enum ScaleMode
        {
            ScaleWithScreenSize = 1
        }

        /// <summary>
        /// How the screen is matched to the reference resolution.
        /// </summary>
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight
        }

        /// <summary>
        /// How UI elements are scaled.
        /// </summary>
        public ScaleMode uiScaleMode { get; set; }

        /// <summary>
        /// How the screen is matched to the reference resolution.
        /// </summary>
        public ScreenMatchMode screenMatchMode { get; set; }

        /// <summary>
        /// Resolution the UI is laid out for.
        /// </summary>
        public Vector2 referenceResolution { get; set; }

        /// <summary>
        /// Blend between matching the width (0) and the height (1).
        /// </summary>
        public float matchWidthOrHeight { get; set; }

        /// <summary>
        /// Pixels per unit of sprites.
        /// </summary>
        public float referencePixelsPerUnit { get; set; }
    }

    /// <summary>
    /// Raycast settings of a canvas (no raycasts in the stand-in).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        /// <summary>
        /// Kinds of objects that block the raycasts.
        /// </summary>
        public enum BlockingObjects
        {
            None = 0
        }

        /// <summary>
        /// Whether graphics facing away are ignored.
        /// </summary>
        public bool ignoreReversedGraphics { get; set; }

        /// <summary>
        /// Kinds of objects that block the raycasts.
        /// </summary>
        public BlockingObjects blockingObjects { get; set; }
    }
}
