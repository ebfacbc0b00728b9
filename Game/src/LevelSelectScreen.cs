/// <summary>
/// The menu's screen for choosing the track.
/// </summary>
public class LevelSelectScreen : BaseScreen
{
    /// <summary>
    /// Sets the track to load: its build scene index.
    /// </summary>
    public void SelectLevel(int level)
    {
        Globals.level = level;
    }
}
