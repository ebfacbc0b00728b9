using UnityEngine.SceneManagement;

/// <summary>
/// Once shown, loads the menu (build scene 0) when Globals.loadingFrontScreen is set, else the
/// track Globals.level.
/// </summary>
public class LoadingScreen : BaseScreen
{
    /// <summary>
    /// Shows the screen and starts the load.
    /// </summary>
    public override void Show()
    {
        base.Show();
        SceneManager.LoadScene(Globals.loadingFrontScreen ? 0 : Globals.level);
    }
}
