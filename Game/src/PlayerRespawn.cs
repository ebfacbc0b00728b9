/*
 * Respawns the player's vehicle when no wheel has touched the ground for _maxTimeBeforeRespawn
 * seconds. It only counts while RaceData reports cars enabled. SpawnAtClosestWaypoint is also
 * public, so InGameManager.Respawn can call it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PlayerRespawn : MonoBehaviour
{

    [SerializeField]
    private float _maxTimeBeforeRespawn;

    [SerializeField]
    private Rigidbody _rigidBody;

    [SerializeField]
    private WheelCollider[] m_WheelColliders;

    private float _wheelsOffGroundDuration;

    private RaceData _raceData;

    private PlayerData _playerData;

    private void OnEnable()
    {
        _raceData = FindObjectOfType<RaceData>();
    }

    private void FixedUpdate()
    {
        if (_raceData == null || !_raceData._carsEnabled)
        {
            return;
        }

        foreach (WheelCollider wheel in m_WheelColliders)
        {
            // A single grounded wheel resets the count and ends the step.
            if (wheel.isGrounded)
            {
                _wheelsOffGroundDuration = 0f;
                return;
            }
        }

        _wheelsOffGroundDuration += Time.fixedDeltaTime;
        if (_wheelsOffGroundDuration >= _maxTimeBeforeRespawn)
        {
            SpawnAtClosestWaypoint();
        }
    }

    public void SpawnAtClosestWaypoint()
    {
        // PlayerData is found in the children on the first respawn and cached after that.
        if (_playerData == null)
        {
            _playerData = GetComponentInChildren<PlayerData>();
        }

        // reset velocity
        _rigidBody.angularVelocity = _rigidBody.velocity = Vector3.zero;

        // reset state
        _wheelsOffGroundDuration = 0f;

        // reset transform
        Transform waypoint = _playerData.PreviousWaypoint;
        // The car is placed 2 units above the previous waypoint, turned a further 180 degrees
        // about Y from the waypoint's rotation.
        transform.position = waypoint.position + Vector3.up * 2f;
        transform.eulerAngles = waypoint.eulerAngles + new Vector3(0f, 180f, 0f);
    }
}
