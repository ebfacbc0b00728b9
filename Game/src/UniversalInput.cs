/// <summary>
/// Input from on-screen buttons, read by the game like keys.
/// </summary>
public static class UniversalInput
{
    /// <summary>
    /// True while the nitro button is held.
    /// </summary>
    public static bool NitroKey { get; set; }

    /// <summary>
    /// Set by the pause button; cleared by the in-game screen, which toggles the pause.
    /// </summary>
    public static bool PauseKey { get; set; }
}
