/*
 * Plays a race through the host's commands and checks the canvas screens, car and waypoint state,
 * the pause's hold on timers, the music toggle and the camera priorities. Play.Race reaches a
 * started race on track 1. Commands such as touch, key, frames and the wheel settings act on the
 * game the way the host does. Each Play.Run command is followed by a frame, so its effects can be
 * asserted at once.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game
{
    /// <summary>
    /// Jobs 3, 4, 6 and 7: the race's screens, the pause, the music and the cameras.
    /// </summary>
    public class RaceTests
    {
        [Fact]
        public void StartRaceThenFinishingFirstShowsTheWonScreen()
        {
            Play.Menu();
            Play.ToRace();
            Assert.Equal(new[] { "ReadyScreen" }, Play.ActiveChildren("Canvas"));
            // The cars stay disabled on the ready screen until StartRace.
            Assert.False(Play.Get<RaceData>("RaceData")._carsEnabled);

            Play.Run("InGameManager StartRace");
            Assert.Equal(new[] { "InGameScreen" }, Play.ActiveChildren("Canvas"));
            Assert.True(Play.Get<RaceData>("RaceData")._carsEnabled);

            // The checkpoint is touched before the finish so that the finish counts.
            Play.Run("touch Car Checkpoint", "touch Car Finish");
            Assert.Equal(new[] { "RaceWonScreen" }, Play.ActiveChildren("Canvas"));
        }

        [Fact]
        public void OpponentFinishingFirstShowsTheLostScreenWhenThePlayerFinishes()
        {
            Play.Race();
            Play.Run("touch Opponent Checkpoint", "touch Opponent Finish");
            // An opponent that finishes changes no screen; the result waits until the player
            // finishes.
            Assert.Equal(new[] { "InGameScreen" }, Play.ActiveChildren("Canvas"));

            Play.Run("touch Car Checkpoint", "touch Car Finish");
            Assert.Equal(new[] { "RaceLostScreen" }, Play.ActiveChildren("Canvas"));
        }

        [Fact]
        public void WaypointsCountOnlyInOrder()
        {
            Play.Race();
            PlayerData car = Play.Get<PlayerData>("Car");
            Play.Run("touch Car Finish");
            // A finish touched without the checkpoint is ignored, so the last counted waypoint is
            // still Start.
            Assert.Equal("Start", car.PreviousWaypoint.name);

            Play.Run("touch Car Checkpoint", "touch Car Start");
            // Start after the checkpoint is not the next waypoint either, so Checkpoint stays last
            // and no place has been given.
            Assert.Equal("Checkpoint", car.PreviousWaypoint.name);
            Assert.Equal(0, car.Place);
        }

        [Fact]
        public void TogglePauseHoldsTheNitroAndRespawnTimersAndASecondPressResumes()
        {
            Play.Race();
            PlayerNitro nitro = Play.Get<PlayerNitro>("Car");
            Transform car = GameObject.Find("Car").transform;
            // Picks up nitro, holds LeftControl, which burns nitro here, and lifts all four wheels
            // so the respawn timer runs, then pauses.
            Play.Run("touch Car Nitro", "key LeftControl down", "CarWheel0 isGrounded false", "CarWheel1 isGrounded false",
                "CarWheel2 isGrounded false", "CarWheel3 isGrounded false", "InGameManager TogglePause");
            float level = nitro.NitroLevel;
            // Over 300 paused frames neither the nitro level nor the car's height changes, and a
            // respawn would change the height.
            Play.Run("frames 300");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(level, nitro.NitroLevel);
            Assert.Equal(0f, car.position.y);

            Play.Run("InGameManager TogglePause", "frames 150");
            Assert.True(nitro.NitroLevel < level);
            // After the resume, nitro burns and the airborne car is put back at height 2.
            Assert.Equal(2f, car.position.y);
        }

        [Fact]
        public void ToggleMusicTurnsTheKeptSongDownAndUpAndWritesTheText()
        {
            // Set before the race starts so that the kept song begins audible.
            Globals.musicEnabled = true;
            Play.Race();
            AudioSource song = Play.Get<AudioSource>("Song(Clone)");
            Text text = Play.Get<Text>("MusicText");

            Play.Run("InGameManager ToggleMusic");
            // Off mutes the song by its volume instead of stopping it, and on sets the volume back
            // to 0.5.
            Assert.Equal(0f, song.volume);
            Assert.Equal("Music: off", text.text);
            Play.Run("InGameManager ToggleMusic");
            Assert.Equal(0.5f, song.volume);
            Assert.Equal("Music: on", text.text);
        }

        [Fact]
        public void SwitchCameraCyclesTheVirtualCameras()
        {
            Play.Race();
            CinemachineVirtualCamera chase = Play.Get<CinemachineVirtualCamera>("ChaseCamera");
            CinemachineVirtualCamera hood = Play.Get<CinemachineVirtualCamera>("HoodCamera");
            // The chase camera starts with the higher priority, so Cinemachine shows it.
            Assert.Equal((1, 0), (chase.Priority, hood.Priority));

            Play.Run("InGameManager SwitchCamera");
            Assert.Equal((0, 1), (chase.Priority, hood.Priority));
            Play.Run("InGameManager SwitchCamera");
            // With two cameras, a second switch returns to the chase view.
            Assert.Equal((1, 0), (chase.Priority, hood.Priority));
        }
    }
}
