// Stand-in for Cinemachine: a virtual camera that holds only its priority.
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// A virtual camera; the live one with the highest priority leads.
    /// </summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>
        /// The camera's priority.
        /// </summary>
        public int Priority;
    }
}
