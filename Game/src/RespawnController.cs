/*
 * Respawns a vehicle at its PlayerData's previous waypoint for either of two reasons. The first is
 * that it moves less than _minMovement per physics step for _maxTimeBeforeRespawn seconds. The
 * second is that no wheel is grounded for that same time. Both timers count only while RaceData
 * reports cars enabled.
 */
using UnityEngine;

public class RespawnController : MonoBehaviour
{

    [SerializeField]
    private float _maxTimeBeforeRespawn;
    
    [SerializeField]
    private float _minMovement;

    [SerializeField]
    private PlayerData m_playerData;

    [SerializeField]
    private WheelCollider[] m_WheelColliders;

    private float _noMovementDuration;

    private float _wheelsOffGroundDuration;

    private Vector3 _previousPosition;

    private RaceData _raceData;

    private void OnEnable()
    {
        _raceData = FindObjectOfType<RaceData>();

        _previousPosition = transform.position;
    }

    private void FixedUpdate()
    {
        if (m_playerData == null || !_raceData._carsEnabled)
        {
            return;
        }
        
        // Movement is measured per step. For example, with _minMovement 0.01, a car moving 0.005
        // each step is counted as stuck.
        if (Vector3.Distance(_previousPosition, transform.position) < _minMovement)
        {
            _noMovementDuration += Time.fixedDeltaTime;
        }
        else
        {
            _noMovementDuration = 0f;           
        }

        // The position is stored every step, so each distance compares consecutive steps only.
        _previousPosition = transform.position;

        if (_noMovementDuration >= _maxTimeBeforeRespawn)
        {
            SpawnAtClosestWaypoint();
        }

        // The stuck check runs before this loop, so returning early when a wheel is grounded does
        // not skip it.
        foreach(WheelCollider wheel in m_WheelColliders)
        {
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

    private void SpawnAtClosestWaypoint()
    {
        // Both timers are cleared so the next step doesn't trigger another respawn.
        _noMovementDuration = 0f;
        _wheelsOffGroundDuration = 0f;

        Transform waypoint = m_playerData.PreviousWaypoint;
        transform.position = waypoint.position + Vector3.up * 2f;
        transform.eulerAngles = waypoint.eulerAngles + new Vector3(0f, 180f, 0f);
    }
}
