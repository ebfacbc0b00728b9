/*
 * Drives the game's menu and scene changes through the host's commands, then checks which canvas
 * screens are active, which track, vehicle and song show, how often a watched screen activates,
 * and what is left after a load. Each test begins with Play.Menu or a Play race helper, and each
 * of these resets the engine first. Globals fields and Time.timeScale are static, so the tests set
 * and check them directly.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game
{
    /// <summary>
    /// Jobs 1, 2 and 5: the menu, the chosen vehicle and the ways between the scenes.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void MenuScreensSwapBehindTheTransitionAndTheSongIsKept()
        {
            Play.Menu();
            // The transition screen is inactive while only StartScreen shows, so adding the
            // counter here counts no activation; each later swap does.
            Shows transition = Play.Watch("TransitionScreen");
            Assert.Equal(new[] { "StartScreen" }, Play.ActiveChildren("Canvas"));

            Play.Run("MenuManager ShowVehicleSelect");
            Assert.Equal(new[] { "VehicleSelectScreen" }, Play.ActiveChildren("Canvas"));
            Play.Run("MenuManager ShowLevelSelect", "LevelSelectScreen SelectLevel 2");
            Assert.Equal(new[] { "LevelSelectScreen" }, Play.ActiveChildren("Canvas"));
            Play.Run("MenuManager ShowLoadingScreen");
            // Three swaps (to vehicle select, to level select and to loading) each pass behind the
            // transition once, which gives 3.
            Assert.Equal(3, transition.Count);
            // SelectLevel 2 picked the track that loads here.
            Assert.True(Play.Active("Track2"));
            Assert.True(Play.Active("Song(Clone)"));

            Play.Run("InGameManager MainMenu");
            Assert.True(TestKit.RunUntil(() => Play.Active("StartScreen")));
            // Back at the menu, one AudioSource exists among all loaded objects, so the return
            // does not leave two songs.
            Assert.Single(Object.FindObjectsOfType<AudioSource>());
        }

        [Fact]
        public void ChosenVehicleShowsInTheRace()
        {
            Play.Menu();
            // Vehicle index 1 is the one whose visuals are named Pickup.
            Play.Run("MenuManager ShowVehicleSelect", "VehicleSelectScreen SelectVehicle 1");
            Play.ToRace();
            Assert.Equal(new[] { "Pickup" }, Play.ActiveChildren("Visuals"));
        }

        [Fact]
        public void RestartRaceShowsAnInterstitialThenReloadsTheTrackThroughTheLoadingScreen()
        {
            Play.ToRaceWithAdReady();
            // Held so it can be checked after the reload, because a destroyed component compares
            // equal to null in Unity.
            InGameManager race = Play.Get<InGameManager>("InGameManager");
            Shows loading = Play.Watch("LoadingScreen");
            // Only the interstitial closes raised during the restart are counted; a count of one
            // means the ad showed on the way to the reload.
            Assert.Equal(1, Play.InterstitialsClosedWhile(() =>
            {
                Play.Run("InGameManager RestartRace");
                Assert.True(TestKit.RunUntil(() => Play.Active("ReadyScreen")));
            }));
            Assert.Equal(1, loading.Count);
            // The race scene was reloaded, so the old InGameManager is destroyed.
            Assert.True(race == null);
            Assert.True(Play.Active("Track1"));
        }

        [Fact]
        public void NextTrackLoadsTheNextTrackAndWrapsToTheMenu()
        {
            Play.Menu();
            Play.ToRace();
            Play.Run("InGameManager NextTrack");
            Assert.True(TestKit.RunUntil(() => Play.Active("ReadyScreen")));
            Assert.True(Play.Active("Track2"));

            // Track 2 has no next track here, so this step returns to the menu and resets the
            // level to 0.
            Play.Run("InGameManager NextTrack");
            Assert.True(TestKit.RunUntil(() => Play.Active("StartScreen")));
            Assert.Equal(0, Globals.level);
        }

        [Fact]
        public void MainMenuEndsThePauseAndLoadsTheMenu()
        {
            Play.Race();
            Play.Run("InGameManager TogglePause");
            Assert.Equal(0f, Time.timeScale);

            // MainMenu must restore the time scale and clear the paused flag, or the menu would
            // run with time stopped.
            Play.Run("InGameManager MainMenu");
            Assert.True(Play.Active("MenuManager"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Globals.paused);
        }
    }
}
