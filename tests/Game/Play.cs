using System;
using System.Linq;
using UnityEngine;
using VelraVel.Ads.Admob.Runtime;
using Xunit;

namespace Game
{
    /// <summary>
    /// Starts the game as the host does and plays it through the host's commands.
    /// </summary>
    internal static class Play
    {
        /// <summary>
        /// Resets the engine, registers the build scenes and starts the game: the menu shows.
        /// </summary>
        public static void Menu()
        {
            Engine.Reset();
            Scenes.Register();
            Engine.Start();
            Engine.RunFrame();
        }

        /// <summary>
        /// From the menu, loads track 1 up to its ready screen.
        /// </summary>
        public static void ToRace()
        {
            Globals.level = 1;
            Run("MenuManager ShowLoadingScreen");
            Assert.True(TestKit.RunUntil(() => Active("ReadyScreen")));
        }

        /// <summary>
        /// Starts the game, loads track 1 and starts the race.
        /// </summary>
        public static void Race()
        {
            Menu();
            ToRace();
            Run("InGameManager StartRace");
        }

        /// <summary>
        /// Runs host commands, each followed by a frame.
        /// </summary>
        public static void Run(params string[] lines)
        {
            foreach (string line in lines)
            {
                Commands.Run(line);
            }
        }

        /// <summary>
        /// Lets more than the settings' interstitial delay pass in one frame.
        /// </summary>
        public static void PassAdDelay()
        {
            float step = Time.captureDeltaTime;
            Time.captureDeltaTime = 31f;
            Engine.RunFrame();
            Time.captureDeltaTime = step;
        }

        /// <summary>
        /// Starts the game and loads track 1 once the interstitial is ready and its delay has passed.
        /// </summary>
        public static void ToRaceWithAdReady()
        {
            Menu();
            PassAdDelay();
            ToRace();
            Assert.True(TestKit.RunUntil(AdvertManager.Instance.IsInterstitialReady));
        }

        /// <summary>
        /// Runs <paramref name="play"/> and returns how many interstitials closed meanwhile.
        /// </summary>
        public static int InterstitialsClosedWhile(Action play)
        {
            int closed = 0;
            EventHandler<EventArgs> count = (sender, args) => closed++;
            AdmobAdsManager.Instance.OnInterstitialAdClosed += count;
            try
            {
                play();
            }
            finally
            {
                AdmobAdsManager.Instance.OnInterstitialAdClosed -= count;
            }

            return closed;
        }

        /// <summary>
        /// Whether an active object has that name.
        /// </summary>
        public static bool Active(string name)
        {
            return GameObject.Find(name) != null;
        }

        /// <summary>
        /// The names of the active children of the named object.
        /// </summary>
        public static string[] ActiveChildren(string name)
        {
            return GameObject.Find(name).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
        }

        /// <summary>
        /// A component of the named active object.
        /// </summary>
        public static T Get<T>(string name) where T : Component
        {
            return GameObject.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// Counts how often the named screen of the scene's canvas is shown.
        /// </summary>
        public static Shows Watch(string screen)
        {
            return GameObject.Find("Canvas").transform.Find(screen).gameObject.AddComponent<Shows>();
        }

        /// <summary>
        /// Asserts that two vectors are equal within 0.001.
        /// </summary>
        public static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.001f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
        }
    }

    /// <summary>
    /// Counts its object's activations.
    /// </summary>
    public class Shows : MonoBehaviour
    {
        /// <summary>
        /// The number of activations.
        /// </summary>
        public int Count;

        private void OnEnable()
        {
            Count++;
        }
    }
}
