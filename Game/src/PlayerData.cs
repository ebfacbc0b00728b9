using UnityEngine;

/// <summary>
/// A car's progress through the race's waypoints.
/// </summary>
public class PlayerData : MonoBehaviour
{
    private RaceData _raceData;

    private int _waypointIndex;

    /// <summary>
    /// The last waypoint reached in order; the start until the next one is reached.
    /// </summary>
    public Transform PreviousWaypoint => _raceData.Waypoints[_waypointIndex];

    /// <summary>
    /// The finishing place; 0 until the car crosses the finish line.
    /// </summary>
    public int Place { get; private set; }

    private void Awake()
    {
        _raceData = FindObjectOfType<RaceData>();
    }

    /// <summary>
    /// Moves on to the next waypoint when <paramref name="other"/> is its trigger; at the finish the car gets its place.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Transform[] waypoints = _raceData.Waypoints;
        if (_waypointIndex + 1 < waypoints.Length && other.transform == waypoints[_waypointIndex + 1])
        {
            _waypointIndex++;
            if (_waypointIndex == waypoints.Length - 1)
            {
                Place = _raceData.TakePlace();
            }
        }
    }
}
