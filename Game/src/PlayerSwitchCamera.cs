/*
 * Cinemachine follows the virtual camera with the highest priority, so this class keeps exactly
 * one camera at priority 1 and the rest at 0.
 */
using Cinemachine;
using UnityEngine;

public class PlayerSwitchCamera : MonoBehaviour
{
    [SerializeField]
    private int _indexOfTheDefaultCamera;

    [SerializeField]
    private CinemachineVirtualCamera[] _virtualCameras;

    private int _currentIndex = 0;

    private void Awake()
    {
        // Init. priorities.
        foreach (CinemachineVirtualCamera virtualCamera in _virtualCameras)
        {
            virtualCamera.Priority = 0;
        }
        // The default index is clamped. For example, 5 with 3 cameras gives 2, and -1 gives 0.
        _currentIndex = Mathf.Clamp(_indexOfTheDefaultCamera, 0, _virtualCameras.Length - 1);
        _virtualCameras[_currentIndex].Priority = 1;
    }

    public void Switch()
    {
        // Switch virtual cameras.
        _virtualCameras[_currentIndex].Priority = 0;
        // Cycles through the cameras. For example, index 2 of 3 wraps to 0.
        _currentIndex = (_currentIndex + 1) % _virtualCameras.Length;
        _virtualCameras[_currentIndex].Priority = 1;
    }
}
