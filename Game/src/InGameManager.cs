/*
 * Runs the race UI. It shows the ready screen on Start and the in-game screen on StartRace, and it
 * handles the in-game screen's RaceWon and RaceLost events by moving to the won or lost screen.
 * With no TransitionScreen assigned, screens are swapped at once. With one, DoTransitionForScreen
 * swaps them while the transition covers the view. Restart, main menu and next track set
 * Globals.loadingFrontScreen and open the loading screen through the transition in the same way.
 * Globals.introCameraView stays true from Start until StartRace.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameManager : MonoBehaviour
{

    [SerializeField]
    private ReadyScreen _readyScreen;

    [SerializeField]
    private InGameScreen _inGameScreen;

    [SerializeField]
    private RaceWonScreen _raceWonScreen;

    [SerializeField]
    private RaceLostScreen _raceLostScreen;

    [SerializeField]
    private LoadingScreen _loadingScreen;

    [SerializeField]
    private TransitionScreen _transitionScreen;

    /// <summary>
    /// These two are looked up only in StartRace, so Respawn and SwitchCamera depend on StartRace
    /// having run first.
    /// </summary>
    private PlayerRespawn _playerRespawn;
    private PlayerSwitchCamera _playerSwitchCamera;

    // Use this for initialization
    void Start()
    {
        Globals.introCameraView = true;

        _readyScreen.Show();

        _inGameScreen.RaceWon += () =>
        {
            if (_transitionScreen == null)
            {
                _inGameScreen.Hide();
                _raceWonScreen.Show();
            }
            else
            {
                DoTransitionForScreen(_raceWonScreen);
            }
        };

        _inGameScreen.RaceLost += () =>
        {
            if (_transitionScreen == null)
            {
                _inGameScreen.Hide();
                _raceLostScreen.Show();
            }
            else
            {
                DoTransitionForScreen(_raceLostScreen);
            }
        };
    }

    public void StartRace()
    {
        _playerRespawn = FindObjectOfType<PlayerRespawn>();
        _playerSwitchCamera = FindObjectOfType<PlayerSwitchCamera>();

        Globals.introCameraView = false;

        if (_transitionScreen == null)
        {
            _readyScreen.Hide();
            _inGameScreen.Show();
        }
        else
        {
            DoTransitionForScreen(_inGameScreen);
        }
    }

    public void TogglePause()
    {
        UniversalInput.PauseKey = true;
    }

    public void Respawn()
    {
        _playerRespawn.SpawnAtClosestWaypoint();
    }

    public void RestartRace()
    {
        // Passing false means the interstitial delay still applies. No callback is given, so
        // loading starts at once whether or not an ad shows.
        AdvertManager.Instance.ShowInterstitial(false);

        Globals.loadingFrontScreen = false;
        ShowLoadingScreen();
    }

    public void MainMenu()
    {
        Globals.loadingFrontScreen = true;
        ShowLoadingScreen();
        Globals.unpause(true);
    }

    public void NextTrack()
    {
        AdvertManager.Instance.ShowInterstitial(false);

        Globals.loadingFrontScreen = false;
        // The level wraps at the scene count. For example, with 5 scenes in the build, level 4
        // becomes 0.
        Globals.level = (Globals.level + 1) % SceneManager.sceneCountInBuildSettings;
        ShowLoadingScreen();
    }

    public void ToggleMusic()
    {
        Globals.musicEnabled = !Globals.musicEnabled;

        // Update UI elements and audio.
        GameObject song = GameObject.Find("Song(Clone)");
        if (song != null)
        {
            song.GetComponent<AudioSource>().volume = Globals.musicEnabled ? 0.5f : 0;
        }

        if (_inGameScreen.IsActive)
        {
            _inGameScreen.UpdateMusicText();
        }
    }

    public void SwitchCamera()
    {
        _playerSwitchCamera.Switch();
    }

    private void ShowLoadingScreen()
    {
        if (_transitionScreen == null)
        {
            _loadingScreen.Show();
        }
        else
        {
            // The transition screen is shared by every swap, so stale hooks are cleared before new
            // ones are added.
            _transitionScreen.OnFinishTransitionIn.RemoveAllListeners();
            _transitionScreen.OnBeginTransitionOut.RemoveAllListeners();

            _transitionScreen.OnFinishTransitionIn.AddListener(_loadingScreen.Show);
            // When the loading screen finishes appearing behind the transition, the transition
            // hides to reveal it.
            _loadingScreen.OnFinishTransitionIn.AddListener(_transitionScreen.Hide);

            _transitionScreen.Show();
        }
    }

    private void DoTransitionForScreen(BaseScreen newScreen)
    {
        _transitionScreen.OnFinishTransitionIn.RemoveAllListeners();
        _transitionScreen.OnBeginTransitionOut.RemoveAllListeners();

        // Only the screens that are active right now are hidden, and that happens once the
        // transition fully covers them.
        if (_readyScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_readyScreen.Hide);
        }
        if (_inGameScreen.IsActive)
        {
            _transitionScreen.OnFinishTransitionIn.AddListener(_inGameScreen.Hide);
        }
        _transitionScreen.OnFinishTransitionIn.AddListener(newScreen.Show);

        // The transition stays up until the new screen has finished its own entry.
        newScreen.OnFinishTransitionIn.AddListener(_transitionScreen.Hide);
        _transitionScreen.Show();
    }
}
