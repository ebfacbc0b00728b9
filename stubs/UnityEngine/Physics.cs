// Stand-in for the Unity engine: Collider, Rigidbody and WheelCollider without a physics engine.
namespace UnityEngine
{
    /// <summary>
    /// A collider; contacts come from the host through SendMessage("OnTriggerEnter", collider).
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// A wheel; the host says whether it touches the ground.
    /// </summary>
    public class WheelCollider : Collider
    {
        /// <summary>
        /// Whether the wheel touches the ground (default true).
        /// </summary>
        public bool isGrounded { get; set; } = true;
    }

    /// <summary>
    /// A body of mass 1 that each fixed step moves by its velocity.
    /// </summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// Velocity in units per second.
        /// </summary>
        public Vector3 velocity { get; set; }

        /// <summary>
        /// Angular velocity in radians per second.
        /// </summary>
        public Vector3 angularVelocity { get; set; }

        /// <summary>
        /// Adds a force for one fixed step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }
}
