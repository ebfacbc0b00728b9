using UnityEngine;

/// <summary>
/// The menu's screen for choosing the player's vehicle.
/// </summary>
public class VehicleSelectScreen : BaseScreen
{
    /// <summary>
    /// Stores the chosen vehicle as PlayerPrefs "vehicle-index", which CarVisuals reads.
    /// </summary>
    public void SelectVehicle(int index)
    {
        PlayerPrefs.SetInt("vehicle-index", index);
    }
}
