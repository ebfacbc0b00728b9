// Stand-in for the Unity engine: materials, textures and the UI graphics (nothing is drawn).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// A material; only its main texture offset is kept.
    /// </summary>
    public class Material : Object
    {
        /// <summary>
        /// Offset of the main texture.
        /// </summary>
        public Vector2 mainTextureOffset { get; set; }
    }

    /// <summary>
    /// Base of the textures.
    /// </summary>
    public abstract class Texture : Object
    {
        /// <summary>
        /// Width in pixels.
        /// </summary>
        public int width { get; protected set; }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public int height { get; protected set; }
    }

    /// <summary>
    /// A 2D texture; only its size is kept.
    /// </summary>
    public class Texture2D : Texture
    {
        /// <summary>
        /// Makes a texture of the given size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the UI elements that are drawn.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [NonSerialized]
        private Material _material;

        /// <summary>
        /// Colour of the graphic.
        /// </summary>
        public Color color { get; set; }

        /// <summary>
        /// The material the graphic is drawn with, one for each graphic.
        /// </summary>
        public Material materialForRendering => _material ??= new Material();
    }

    /// <summary>
    /// A text label.
    /// </summary>
    public class Text : Graphic
    {
        /// <summary>
        /// The text shown.
        /// </summary>
        public string text { get; set; } = "";

        /// <summary>
        /// Size of the font.
        /// </summary>
        public int fontSize { get; set; } = 14;
    }

    /// <summary>
    /// Shows a texture.
    /// </summary>
    public class RawImage : Graphic
    {
        /// <summary>
        /// The texture shown.
        /// </summary>
        public Texture texture { get; set; }
    }
}
