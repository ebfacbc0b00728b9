// Stand-in for the Unity engine: UIBehaviour and the pointer event data of UnityEngine.EventSystems.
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
}
