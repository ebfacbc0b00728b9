using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen during the race: ends it when the player's car finishes and toggles the pause.
/// </summary>
public class InGameScreen : BaseScreen
{
    [SerializeField]
    private PlayerData _playerData;

    [SerializeField]
    private Text _musicText;

    private bool _raceEnded;

    /// <summary>
    /// Raised once when the player's car finishes first.
    /// </summary>
    public event Action RaceWon;

    /// <summary>
    /// Raised once when the player's car finishes behind another car.
    /// </summary>
    public event Action RaceLost;

    /// <summary>
    /// Writes whether the music is on into the music text.
    /// </summary>
    public void UpdateMusicText()
    {
        _musicText.text = Globals.musicEnabled ? "Music: on" : "Music: off";
    }

    private void Update()
    {
        if (UniversalInput.PauseKey)
        {
            UniversalInput.PauseKey = false;
            Globals.unpause(Globals.paused);
        }

        if (!_raceEnded && _playerData.Place > 0)
        {
            _raceEnded = true;
            (_playerData.Place == 1 ? RaceWon : RaceLost)?.Invoke();
        }
    }
}
