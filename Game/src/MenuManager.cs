/*
 * Runs the menu scene's screens. Start unpauses, clears Globals.loadingFrontScreen, and shows the
 * first assigned screen in this order: start, vehicle select, level select. It also keeps a single
 * music object alive across scene loads. Each Show method either swaps screens directly through
 * ShowScreen, which tracks the active screen, or swaps them under the transition screen when one
 * is assigned.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{

	[SerializeField]
	private StartScreen _startScreen;

    [SerializeField]
    private VehicleSelectScreen _vehicleSelectScreen;

    [SerializeField]
    private LevelSelectScreen _levelSelectScreen;

    [SerializeField]
    private LoadingScreen _loadingScreen;

    [SerializeField]
    private TransitionScreen _transitionScreen;

    [SerializeField]
    private GameObject _songPrefab;

    private BaseScreen _activeScreen;

    private GameObject _songInstance;

    // Use this for initialization
    void Start()
    {
        Globals.unpause(true);

        Globals.loadingFrontScreen = false;

        if (_startScreen != null)
        {
            ShowScreen(_startScreen);
        }
        else if (_vehicleSelectScreen != null)
        {
            ShowScreen(_vehicleSelectScreen);
        }
        else if (_levelSelectScreen != null)
        {
            ShowScreen(_levelSelectScreen);
        }

        if (_songPrefab != null)
        {
            // A music object from an earlier load is reused. DontDestroyOnLoad keeps it across
            // scenes, so returning to the menu does not start a second copy.
            _songInstance = GameObject.Find("Song(Clone)") ?? Instantiate(_songPrefab);
            DontDestroyOnLoad(_songInstance);
        }
    }

    public void ShowVehicleSelect()
    {
        if (_transitionScreen == null)
        {
            ShowScreen(_vehicleSelectScreen);
        }
        else
        {
            DoTransitionForScreen(_vehicleSelectScreen);
        }
    }

    public void ShowLevelSelect()
    {
        if (_transitionScreen == null)
        {
            ShowScreen(_levelSelectScreen);
        }
        else
        {
            DoTransitionForScreen(_levelSelectScreen);
        }
    }

    public void ShowLoadingScreen()
    {
        if (_transitionScreen == null)
        {
            ShowScreen(_loadingScreen);
        }
        else
        {
            DoTransitionForScreen(_loadingScreen);
        }
    }

    private void ShowScreen(BaseScreen screen)
    {
        // Picking the current screen again does nothing, so it is never hidden and shown again.
        if (_activeScreen == screen)
        {
            return;
        }

        if (_activeScreen != null)
        {
            _activeScreen.Hide();
        }

        screen.Show();

        _activeScreen = screen;
    }

    private void DoTransitionForScreen(BaseScreen newScreen)
    {
        _transitionScreen.OnFinishTransitionIn.RemoveAllListeners();
        _transitionScreen.OnBeginTransitionOut.RemoveAllListeners();

        // Unlike Start, this reads IsActive on every screen, so all four must be assigned when a
        // transition screen is used.
        if (_startScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_startScreen.Hide);
        }
        if (_levelSelectScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_levelSelectScreen.Hide);
        }
        if (_vehicleSelectScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_vehicleSelectScreen.Hide);
        }
        if (_loadingScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_loadingScreen.Hide);
        }
        _transitionScreen.OnFinishTransitionIn.AddListener(newScreen.Show);

        // The new screen's own event is not cleared above, so removing first stops a screen
        // reached more than once from holding duplicate Hide hooks.
        newScreen.OnFinishTransitionIn.RemoveListener(_transitionScreen.Hide);
        newScreen.OnFinishTransitionIn.AddListener(_transitionScreen.Hide);
        _transitionScreen.Show();
    }
}
