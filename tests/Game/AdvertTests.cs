/*
 * Checks when AdvertManager shows an interstitial or rewarded interstitial and when it answers at
 * once instead, and that every callback fires with the expected result. Each test first reaches
 * the menu or a race through Play, then polls with TestKit.RunUntil, because ads become ready and
 * close over later frames rather than during the call.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Game
{
    /// <summary>
    /// Job 11: AdvertManager's throttle and callbacks.
    /// </summary>
    public class AdvertTests
    {
        [Fact]
        public void AnInterstitialWithinTheDelayOfTheLastOneIsSkipped()
        {
            Play.ToRaceWithAdReady();
            // Restarting and then moving to the next track both reach a point where an
            // interstitial could be shown, yet exactly one close may be counted across the two.
            Assert.Equal(1, Play.InterstitialsClosedWhile(() =>
            {
                Play.Run("InGameManager RestartRace");
                Assert.True(TestKit.RunUntil(() => Play.Active("ReadyScreen")));
                Play.Run("InGameManager NextTrack");
                Assert.True(TestKit.RunUntil(() => Play.Active("ReadyScreen") && Play.Active("Track2")));
            }));
        }

        [Fact]
        public void TheInterstitialDelayCountsFromTheClose()
        {
            Play.Menu();
            float step = Time.captureDeltaTime;
            // Each frame now lasts 20 seconds, so a few frames can cover the delay; the finally
            // block restores the step so later tests keep their own timing.
            Time.captureDeltaTime = 20f;
            try
            {
                Engine.RunFrames(2);
                Assert.True(TestKit.RunUntil(AdvertManager.Instance.IsInterstitialReady));
                int calls = 0;
                AdvertManager.Instance.ShowInterstitial(false, () => calls++);
                Assert.True(TestKit.RunUntil(() => calls == 1));

                // Only 20 seconds have passed since the close, so although an ad is ready, the
                // call is skipped and the callback runs before ShowInterstitial returns.
                Engine.RunFrame();
                Assert.True(AdvertManager.Instance.IsInterstitialReady());
                AdvertManager.Instance.ShowInterstitial(false, () => calls++);
                Assert.Equal(2, calls);

                // Now 40 seconds have passed since the first close, so the ad is really shown, the
                // count stays at 2 until it closes, and it then reaches 3.
                Engine.RunFrame();
                AdvertManager.Instance.ShowInterstitial(false, () => calls++);
                Assert.Equal(2, calls);
                Assert.True(TestKit.RunUntil(() => calls == 3));
                Assert.True(TestKit.RunUntil(AdvertManager.Instance.IsInterstitialReady));
            }
            finally
            {
                Time.captureDeltaTime = step;
            }
        }

        [Fact]
        public void ARewardedInterstitialReportsTrueOnlyWhenWatchedToTheEnd()
        {
            Play.Menu();
            Assert.True(Watch());
            // WatchToEnd is a static switch; the finally block sets it back so tests that run
            // afterwards see finished videos again.
            RewardBasedVideoAd.WatchToEnd = false;
            try
            {
                Assert.False(Watch());
            }
            finally
            {
                RewardBasedVideoAd.WatchToEnd = true;
            }
        }

        [Fact]
        public void AnAdNotReadyCallsBackAtOnce()
        {
            Play.Menu();
            Assert.True(TestKit.RunUntil(() => AdvertManager.Instance.IsRewardedInterstitialReady() && AdvertManager.Instance.IsInterstitialReady()));
            bool? rewarded = null;
            int continued = 0;
            // This first call takes the one loaded ad, so the second call finds none ready and
            // must report false before it returns; a null result would fail Assert.False.
            AdvertManager.Instance.ShowRewardedInterstitial(watched => { });
            AdvertManager.Instance.ShowRewardedInterstitial(watched => rewarded = watched);
            Assert.False(rewarded);
            AdvertManager.Instance.ShowInterstitial(true, () => { });
            AdvertManager.Instance.ShowInterstitial(true, () => continued++);
            Assert.Equal(1, continued);
            // Waiting until both kinds are ready again shows that the skipped calls did not stop
            // new ads from loading.
            Assert.True(TestKit.RunUntil(() => AdvertManager.Instance.IsRewardedInterstitialReady() && AdvertManager.Instance.IsInterstitialReady()));
        }

        private static bool? Watch()
        {
            Assert.True(TestKit.RunUntil(AdvertManager.Instance.IsRewardedInterstitialReady));
            bool? watched = null;
            AdvertManager.Instance.ShowRewardedInterstitial(result => watched = result);
            // Still null here shows that the result arrives on a later frame, not during
            // ShowRewardedInterstitial.
            Assert.Null(watched);
            Assert.True(TestKit.RunUntil(() => watched != null));
            return watched;
        }
    }
}
