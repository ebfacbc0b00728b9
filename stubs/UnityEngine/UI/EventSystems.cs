// Stand-in for the Unity engine: UIBehaviour and the pointer drag events of UnityEngine.EventSystems.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// Data of a pointer event.
    /// </summary>
    public class PointerEventData
    {
        /// <summary>
        /// Pointer movement since the last event.
        /// </summary>
        public Vector2 delta { get; set; }
    }

    /// <summary>
    /// Receives the start of a drag.
    /// </summary>
    public interface IBeginDragHandler
    {
        /// <summary>
        /// Called when a drag starts.
        /// </summary>
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the moves of a drag.
    /// </summary>
    public interface IDragHandler
    {
        /// <summary>
        /// Called when the pointer moves during a drag.
        /// </summary>
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the end of a drag.
    /// </summary>
    public interface IEndDragHandler
    {
        /// <summary>
        /// Called when a drag ends.
        /// </summary>
        void OnEndDrag(PointerEventData eventData);
    }
}
