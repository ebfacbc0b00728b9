/*
 * Exercises the mobile ads manager and the in-house promotion banners, with a local promotion
 * server. Settings objects are built with the Set helper, which assigns a named field and returns
 * the object so calls can chain. Start registers the settings as the resource the manager loads
 * and then waits until both full-screen ad kinds are ready. The in-house tests send
 * UnityWebRequest traffic to the server through its proxy address, build a scene with one manager
 * and one banner, and watch the load and failure events.
 */
using System;
using System.Net;
using System.Net.Sockets;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using VelraVel.Ads.Admob.Runtime;
using VelraVel.Common.Ads.InHouse.Runtime;
using Xunit;
using InHouseAdSize = VelraVel.Common.Ads.InHouse.Runtime.AdSize;

namespace Library
{
    public class AdsTests
    {
        /// <summary>
        /// Started once for the class and shared by the in-house tests that point their proxy at
        /// it.
        /// </summary>
        private static readonly PromotionServer Server = StartServer();

        private static PromotionServer StartServer()
        {
            // Port 0 lets the system choose a free port, and Address then carries the chosen one.
            var server = new PromotionServer(0);
            server.Start();
            return server;
        }

        // The ad settings as the game ships them; overrideShared gives Android its own block with test mode off, no banner and a delay of 5.
        private static AdmobAdsSettings Settings(bool overrideShared)
        {
            AdmobAdsSettings.SharedSettings Shared(bool on)
            {
                var shared = new AdmobAdsSettings.SharedSettings().Set("_deviceIds", new string[0]).Set("_interstitialDelay", on ? 30f : 5f)
                    .Set("_bannerOffset", new Vector2(0.5f, 0)).Set("_bannerPivot", new Vector2(0.5f, 0));
                foreach (var field in "isTestMode showBanner showInterstitial showRewardedInterstitial loadBannerOnGameStart loadInterstitialOnGameStart loadRewardedInterstitialOnGameStart".Split())
                {
                    // && binds tighter than ||, so with on every flag is true; without it every
                    // flag is true except isTestMode and showBanner.
                    shared.Set("_" + field, on || field != "isTestMode" && field != "showBanner");
                }

                return shared;
            }

            AdmobAdsSettings.PlatformSettings Platform(string os) => new AdmobAdsSettings.PlatformSettings().Set("_bannerId", "test-banner-" + os)
                .Set("_interstitialId", "test-interstitial-" + os).Set("_rewardedInterstitialId", "test-rewarded-" + os);

            // Only Android's block carries an overriding copy; iOS sets no override and reads the
            // shared block.
            return ScriptableObject.CreateInstance<AdmobAdsSettings>().Set("_sharedSettings", Shared(true)).Set("_iOSSettings", Platform("ios"))
                .Set("_androidSettings", Platform("android").Set("_overrideSharedSettings", overrideShared).Set("_overriddenSharedSettings", Shared(false)));
        }

        private static AdmobAdsManager Start()
        {
            Engine.Reset();
            // Registered with the override off, so the manager sees test mode, the banner and the
            // delay of 30.
            Resources.Register("Settings/AdmobAdsSettings", Settings(false));
            Engine.Start();
            // Both full-screen ads load at start because the shared block turns on their loading
            // on game start.
            Assert.True(TestKit.RunUntil(() => AdmobAdsManager.Instance.IsInterstitialReady() && AdmobAdsManager.Instance.IsRewardedInterstitialReady()));
            Engine.RunFrames(2);
            return AdmobAdsManager.Instance;
        }

        [Fact]
        public void AdmobAds_LoadedAtStartShownOnceLoadedAndLoadedAgainAfterClose()
        {
            var ads = Start();
            int closed = 0, rewards = 0;
            ads.OnInterstitialAdClosed += (s, e) => closed++;
            ads.OnRewardedInterstitialAdClosed += (s, e) => closed++;
            ads.OnRewardedInterstitialAdCompleted += (s, e) => rewards++;

            // The second show comes while the first ad is open and adds nothing: only one close is
            // counted below.
            ads.ShowInterstitial();
            ads.ShowInterstitial();
            Assert.False(ads.IsInterstitialReady());
            // Closing the ad starts the next load, so readiness comes back.
            Assert.True(TestKit.RunUntil(() => ads.IsInterstitialReady()));
            Assert.Equal(1, closed);
            // The rewarded ad closes in both runs but gives a reward only when it is watched to
            // the end.
            foreach (bool watchToEnd in new[] { false, true })
            {
                RewardBasedVideoAd.WatchToEnd = watchToEnd;
                ads.ShowRewardedInterstitial();
                Assert.True(TestKit.RunUntil(() => ads.IsRewardedInterstitialReady()));
            }

            // One interstitial close plus two rewarded closes makes 3; the one reward comes from
            // the run that was watched to the end.
            Assert.Equal((3, 1), (closed, rewards));
        }

        [Fact]
        public void AdmobAds_LoadBannerWithPlaceReplacesBannerThatShowsAndHides()
        {
            var ads = Start();
            BannerView banner = null;

            ads.LoadBanner();
            ads.LoadBanner(GoogleMobileAds.Api.AdSize.MediumRectangle, AdPosition.Top);
            // Attached after the first two loads, so the banner captured is the one reported after
            // this point.
            ads.OnBannerAdLoaded += (s, e) => banner = (BannerView)s;
            ads.LoadBanner();
            Assert.True(TestKit.RunUntil(() => banner != null));

            // The banner sits at the top although the last call named no place, so the place given
            // in the earlier call carries over.
            Assert.Equal(AdPosition.Top, banner.Position);
            // A banner that has loaded stays hidden until ShowBanner is called.
            Assert.False(banner.IsVisible);
            ads.ShowBanner();
            Assert.True(banner.IsVisible);
            ads.HideBanner();
            Assert.False(banner.IsVisible);
            ads.ShowBanner();
            // Loading a new banner while one shows hides the old view, which the held reference
            // still points to.
            ads.LoadBanner(GoogleMobileAds.Api.AdSize.MediumRectangle, AdPosition.Top);
            Assert.False(banner.IsVisible);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AdmobAdsSettings_ReadPlatformBlockWhenItOverrides(bool overrideShared)
        {
            var settings = Settings(overrideShared);

            // With the override, the Android block is read: test mode and the banner are off and
            // the delay is 5. Without it, the shared block gives both on and 30.
            Assert.Equal((!overrideShared, !overrideShared, overrideShared ? 5f : 30f), (settings.IsTestMode, settings.ShowBanner, settings.InterstitialDelay));
            // With the override this reads false, though the overriding block sets
            // loadBannerOnGameStart true while its showBanner is off.
            Assert.Equal(!overrideShared, settings.LoadBannerOnGameStart);
            // The IDs come from the platform block whether or not it overrides the shared flags.
            Assert.Equal(("test-banner-android", "test-rewarded-android"), (settings.BannerId, settings.RewardedInterstitialId));
            // The platform is read on each property access, so switching it changes what the same
            // settings object returns.
            Application.platform = RuntimePlatform.IPhonePlayer;
            try
            {
                Assert.Equal((true, "test-banner-ios"), (settings.IsTestMode, settings.BannerId));
            }
            finally
            {
                // Restored in finally so later tests run as Android even when the assertion fails.
                Application.platform = RuntimePlatform.Android;
            }
        }

        private static InHouseBanner InHouseScene(string identifier, string proxy, Action<string> failed, float refreshRate = 30)
        {
            // ProxyAddress is static on UnityWebRequest, so every request after this goes to the
            // given address.
            UnityWebRequest.ProxyAddress = proxy;
            InHouseBanner banner = null;
            TestKit.LoadScene(() =>
            {
                var manager = new GameObject("Ads").AddComponent<InHouseAdsManager>().Set("_gameIdentifier", identifier).Set("_refreshRate", refreshRate);
                manager.OnAdFailedToLoadEvent.AddListener(message => failed(message));
                var go = new GameObject("Banner");
                // The raw image and button are taken from the banner's own object; the tests later
                // read the texture and click through them.
                banner = go.AddComponent<InHouseBanner>().Set("_adSize", InHouseAdSize.LargeMobileBanner)
                    .Set("_rawImage", go.GetComponent<RawImage>()).Set("_button", go.GetComponent<Button>());
            });
            return banner;
        }

        [Fact]
        public void InHouseAds_BannerShowsPromotionOpensTargetAndRefreshes()
        {
            // A refresh rate of 5 instead of the default 30 lets a refresh happen within a few
            // hundred frames.
            var banner = InHouseScene("com.example.game", Server.Address, message => { }, 5);
            int loads = 0;
            InHouseAdsManager.Instance.OnAdLoadedEvent.AddListener(data => loads++);
            var image = banner.GetComponent<RawImage>();

            // The texture appears once the promotion and its image have both loaded.
            Assert.True(TestKit.RunUntil(() => image.texture != null));
            // The click opens the promotion's target, which shows in Application.lastOpenedURL.
            banner.GetComponent<Button>().onClick.Invoke();

            // The texture keeps the served image's own 300 by 250 size.
            Assert.Equal((300, 250), (image.texture.width, image.texture.height));
            Assert.Equal("https://example.com/promoted-game", Application.lastOpenedURL);
            Assert.True(InHouseAdsManager.Instance.IsAdReady(InHouseAdSize.LargeMobileBanner));
            // After 240 frames the refresh has not happened yet; it comes within the next 120
            // frames and gives the second load.
            Engine.RunFrames(240);
            Assert.Equal(1, loads);
            Assert.True(TestKit.RunUntil(() => loads == 2, 120));
            // Loading another size raises a third load but leaves the banner on the texture of its
            // own size.
            InHouseAdsManager.Instance.LoadAd(InHouseAdSize.MediumRectangle);
            Assert.True(TestKit.RunUntil(() => loads == 3));
            Assert.Same(InHouseAdsManager.Instance[InHouseAdSize.LargeMobileBanner].Texture2D, image.texture);
        }

        [Theory]
        [InlineData("com.example.unknown", "Unknown game identifier: com.example.unknown")]
        [InlineData("com.example.noinventory", "No inventory.")]
        [InlineData("images/promoted-game-300x250.png", "The server response could not be deserialize.")]
        [InlineData("com.example.game", null)]
        public void InHouseAds_FailuresReachOnAdFailedToLoad(string identifier, string expected)
        {
            // Binding port 0 and stopping at once leaves a local address where nothing listens, so
            // requests sent through it fail to connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string nothing = "http://" + listener.LocalEndpoint, failure = null;
            listener.Stop();
            // Only the case with no expected message uses the dead proxy; the other cases reach
            // the server and fail on its replies.
            var banner = InHouseScene(identifier, expected == null ? nothing : Server.Address, message => failure = message);

            Assert.True(TestKit.RunUntil(() => failure != null));
            // For the connection case any message passes; the other cases must match exactly.
            Assert.Equal(expected ?? failure, failure);
            // A failed load leaves no texture on the banner.
            Assert.Null(banner.GetComponent<RawImage>().texture);
        }
    }
}
