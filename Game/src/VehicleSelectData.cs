using System;
using UnityEngine;

/// <summary>
/// The vehicles that the player can choose, in order; the asset "Vehicles" in Resources.
/// </summary>
public class VehicleSelectData : ScriptableObject
{
    /// <summary>
    /// The vehicles, by PlayerPrefs "vehicle-index".
    /// </summary>
    public Vehicle[] Vehicles;

    /// <summary>
    /// One vehicle.
    /// </summary>
    [Serializable]
    public class Vehicle
    {
        /// <summary>
        /// The vehicle's model.
        /// </summary>
        public GameObject Prefab;
    }
}
