using UnityEngine;

/// <summary>
/// A nitro pickup on the track.
/// </summary>
public class Powerups : MonoBehaviour
{
    /// <summary>
    /// Hides the pickup once taken.
    /// </summary>
    public void PickUp()
    {
        gameObject.SetActive(false);
    }
}
