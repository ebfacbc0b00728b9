using UnityEngine;

/// <summary>
/// Game state shared by the scenes.
/// </summary>
public static class Globals
{
    /// <summary>
    /// True while the race's intro camera view shows, before StartRace.
    /// </summary>
    public static bool introCameraView;

    /// <summary>
    /// True when the loading screen is to load the menu instead of a track.
    /// </summary>
    public static bool loadingFrontScreen;

    /// <summary>
    /// The chosen track's build scene index.
    /// </summary>
    public static int level = 1;

    /// <summary>
    /// Whether the music plays.
    /// </summary>
    public static bool musicEnabled = true;

    /// <summary>
    /// True while the game is paused (time stopped).
    /// </summary>
    public static bool paused;

    /// <summary>
    /// Ends the pause when <paramref name="value"/> is true, else starts it.
    /// </summary>
    public static void unpause(bool value)
    {
        paused = !value;
        Time.timeScale = paused ? 0f : 1f;
    }
}
