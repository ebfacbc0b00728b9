using UnityEngine;

/// <summary>
/// The race's waypoints and finishing order.
/// </summary>
public class RaceData : MonoBehaviour
{
    [SerializeField]
    private Transform[] _waypoints;

    private int _finished;

    /// <summary>
    /// True once the intro camera view has ended: the cars may race.
    /// </summary>
    public bool _carsEnabled => !Globals.introCameraView;

    /// <summary>
    /// The waypoints in order: the first is the start, the last the finish line.
    /// </summary>
    public Transform[] Waypoints => _waypoints;

    /// <summary>
    /// Hands out the next finishing place: 1, 2, ...
    /// </summary>
    public int TakePlace()
    {
        return ++_finished;
    }
}
