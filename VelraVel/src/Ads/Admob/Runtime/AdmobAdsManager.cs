using System;
using GoogleMobileAds.Api;
using VelraVel.Common.Singletons.Runtime;
using UnityEngine;

namespace VelraVel.Ads.Admob.Runtime
{
    /// <summary>
    /// Manages Admob ads.
    /// </summary>
    public sealed class AdmobAdsManager
    {
        // The banner ad being loaded state.
        private bool _loadingBannerAd;
        
        // The interstitial ad being loaded state.
        private bool _loadingInterstitialAd;

        // The rewarded interstitial ad being loaded state.
        private bool _loadingRewardedInterstitialAd;
        
        // The instance of this class.
        private static readonly AdmobAdsManager _instance;

        // The admob ad settings.
        private static AdmobAdsSettings _settings;
        
        // The BannerView of this project.
        private BannerView _bannerAd;

        // The InterstitialAd of this project, made again after each one is shown.
        private InterstitialAd _interstitialAd;

        // The handlers added through the interstitial events, which each new InterstitialAd takes on.
        private EventHandler<EventArgs> _interstitialAdLoadedHandlers;
        private EventHandler<EventArgs> _interstitialAdClosedHandlers;
        private EventHandler<AdFailedToLoadEventArgs> _interstitialAdFailedToLoadHandlers;
        
        // The RewardBasedVideoAd of this project.
        private readonly RewardBasedVideoAd _rewardedInterstitialAd;

        #region Custom Events

        /// <summary>
        /// Raised when a banner ad is loaded.
        /// </summary>
        public event EventHandler<EventArgs> OnBannerAdLoaded
        {
            add
            {
                // Handlers attach straight to the SDK banner. If the banner does not exist yet,
                // the subscription is dropped and is not retried later. A banner replaced by
                // LoadBanner(AdSize, AdPosition) does not inherit it.
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be added.");
                    return;
                }
                
                _bannerAd.OnAdLoaded += value;
            }
            remove
            {
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _bannerAd.OnAdLoaded -= value;
            }
        }

        /// <summary>
        /// Raised when a banner ad is closed.
        /// </summary>
        public event EventHandler<EventArgs> OnBannerAdClosed
        {
            add
            {
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be added.");
                    return;
                }
                
                _bannerAd.OnAdClosed += value;
            }
            remove
            {
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _bannerAd.OnAdClosed -= value;
            }
        }
        
        /// <summary>
        /// Raised when a banner ad is failed to load.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnBannerAdFailedToLoad
        {
            add
            {
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be added.");
                    return;
                }
                
                _bannerAd.OnAdFailedToLoad += value;
            }
            remove
            {
                if (_bannerAd == null)
                {
                    Debug.Log("The banner ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _bannerAd.OnAdFailedToLoad -= value;
            }
        }

        /// <summary>
        /// Raised when a interstitial ad is loaded.
        /// </summary>
        public event EventHandler<EventArgs> OnInterstitialAdLoaded
        {
            // Subscriptions only work once the interstitial exists, and they are lost if it was
            // never created.
            add
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _interstitialAd.OnAdLoaded += value;
                _interstitialAdLoadedHandlers += value;
            }
            remove
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _interstitialAd.OnAdLoaded -= value;
                _interstitialAdLoadedHandlers -= value;
            }
        }

        /// <summary>
        /// Raised when a interstitial ad is closed.
        /// </summary>
        public event EventHandler<EventArgs> OnInterstitialAdClosed
        {
            add
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _interstitialAd.OnAdClosed += value;
                _interstitialAdClosedHandlers += value;
            }
            remove
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _interstitialAd.OnAdClosed -= value;
                _interstitialAdClosedHandlers -= value;
            }
        }
        
        /// <summary>
        /// Raised when a interstitial ad is failed to load.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnInterstitialAdFailedToLoad
        {
            add
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _interstitialAd.OnAdFailedToLoad += value;
                _interstitialAdFailedToLoadHandlers += value;
            }
            remove
            {
                if (_interstitialAd == null)
                {
                    Debug.Log("The interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _interstitialAd.OnAdFailedToLoad -= value;
                _interstitialAdFailedToLoadHandlers -= value;
            }
        }

        /// <summary>
        /// Raised when a rewarded interstitial ad is loaded.
        /// </summary>
        public event EventHandler<EventArgs> OnRewardedInterstitialAdLoaded
        {
            add
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdLoaded += value;
            }
            remove
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdLoaded -= value;
            }
        }

        /// <summary>
        /// Raised when a rewarded interstitial ad is closed.
        /// </summary>
        public event EventHandler<EventArgs> OnRewardedInterstitialAdClosed
        {
            add
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdClosed += value;
            }
            remove
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdClosed -= value;
            }
        }
        
        /// <summary>
        /// Raised when a rewarded interstitial ad is completed.
        /// </summary>
        public event EventHandler<Reward> OnRewardedInterstitialAdCompleted
        {
            // This forwards the SDK reward event, which is raised when the user earns the reward,
            // separately from closing the ad.
            add
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdRewarded += value;
            }
            remove
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdRewarded -= value;
            }
        }
        
        /// <summary>
        /// Raised when a rewarded interstitial ad is failed to load.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnRewardedInterstitialAdFailedToLoad
        {
            add
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be added.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdFailedToLoad += value;
            }
            remove
            {
                if (_rewardedInterstitialAd == null)
                {
                    Debug.Log("The rewarded interstitial ad was not initialised. The event will not be removed.");
                    return;
                }
                
                _rewardedInterstitialAd.OnAdFailedToLoad -= value;
            }
        }
        
        #endregion
        
        #region Properties

        /// <summary>
        /// Returns the instance of this class.
        /// </summary>
        public static AdmobAdsManager Instance => _instance;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        static AdmobAdsManager()
        {
            // The single instance is built eagerly in the static constructor. Every ad object is
            // therefore created the first time any static member of this class is touched.
            _instance = new AdmobAdsManager();
        }

        /// <summary>
        /// Initialises the ads. This is called after all objects in all scenes have been initialised.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void InitialiseOnLoad()
        {
            // Reading _settings here first runs the static constructor, which builds the instance
            // and loads the settings. So the settings are already assigned when these flags are
            // read. If loading failed, _settings is still null at this point and nothing is loaded.
            if (_settings == null) return;

            if (_settings.LoadBannerOnGameStart)
                Instance.LoadBanner();

            if (_settings.LoadInterstitialOnGameStart)
                Instance.LoadInterstitial();
            
            if (_settings.LoadRewardedInterstitialOnGameStart)
                Instance.LoadRewardedInterstitial();
        }

        /// <summary>
        /// Initialises Admob ads.
        /// </summary>
        private AdmobAdsManager()
        {
            // Check if the settings is null.
            if (_settings == null)
            {
                // The settings are loaded lazily from the default resource asset. If the asset
                // cannot be found, the constructor stops here and every ad field stays null, so
                // all later Load, Show and event calls return early.
                _settings = DefaultResource<AdmobAdsSettings>.Instance;

                if (_settings == null)
                {
                    Debug.Log("Settings could not be loaded.");
                    return;
                }
            }

            // Calculate the banner position.
            var screenDensityScale = Screen.dpi / 160.0f;
            
            // Convert pixels to dp
            var adPositionX = Screen.width * _settings.BannerOffset.x;
            // The pivot is measured in dp against the MediumRectangle size, so it moves the banner
            // by a fraction of its own size. For example, a pivot x of 0.5 gives -300 * 0.5 = -150
            // dp.
            var pivotOffsetX = -AdSize.MediumRectangle.Width * _settings.BannerPivot.x;
            // Screen pixels are divided by dpi / 160 to get dp. For example, at 320 dpi the scale
            // is 2, so a 1080 px wide screen with offset x 0.5 gives 540 px, which is 270 dp. With
            // the -150 pivot that makes dpX = 120.
            var dpX = adPositionX / screenDensityScale + pivotOffsetX;

            // Convert pixels to dp
            var adPositionY = Screen.height * _settings.BannerOffset.y;
            var pivotOffsetY = -AdSize.MediumRectangle.Height * _settings.BannerPivot.y;
            // The result is truncated to int when passed to BannerView. Negative values are
            // possible when the offset is smaller than the pivot share of the banner.
            var dpY = adPositionY / screenDensityScale + pivotOffsetY;

            // A banner is only created when it is enabled and has a non-empty id. Otherwise
            // _bannerAd stays null and every banner method becomes a no-op.
            if (_settings.ShowBanner && !string.IsNullOrEmpty(_settings.BannerId))
            {
                // Initialise the banner ad.
                _bannerAd = new BannerView(_settings.BannerId, AdSize.MediumRectangle,
                    (int) dpX,
                    (int) dpY);
            }

            if (_bannerAd != null)
            {
                _bannerAd.OnAdLoaded += BannerAdLoaded;
                _bannerAd.OnAdClosed += ReloadBannerAd;
                _bannerAd.OnAdFailedToLoad += BannerAdOnFailedToLoad;
                // The banner starts hidden, so it only appears after ShowBanner is called.
                _bannerAd.Hide();
            }

            // Initialise the interstitial ad.
            if (_settings.ShowInterstitial && !string.IsNullOrEmpty(_settings.InterstitialId))
            {
                // An InterstitialAd shows once, so closing it makes a new one (ReloadInterstitialAd).
                _interstitialAd = new InterstitialAd(_settings.InterstitialId);
            }
            
            if (_interstitialAd != null)
            {
                _interstitialAd.OnAdLoaded += InterstitialAdLoaded;
                _interstitialAd.OnAdClosed += ReloadInterstitialAd;
                _interstitialAd.OnAdFailedToLoad += InterstitialAdOnFailedToLoad;
            }

            // Initialise the rewarded interstitial ad.
            if (_settings.ShowRewardedInterstitial && !string.IsNullOrEmpty(_settings.RewardedInterstitialId))
            {
                // The rewarded ad uses the SDK's shared RewardBasedVideoAd instance. The id is not
                // bound here. It is passed on each LoadAd call instead.
                _rewardedInterstitialAd = RewardBasedVideoAd.Instance;
            }
            
            if (_rewardedInterstitialAd != null)
            {
                _rewardedInterstitialAd.OnAdLoaded += RewardedInterstitialAdLoaded;
                // Closing a rewarded ad triggers a reload, so a new ad is requested after each one
                // is shown.
                _rewardedInterstitialAd.OnAdClosed += ReloadRewardedInterstitialAd;
                _rewardedInterstitialAd.OnAdFailedToLoad += RewardedInterstitialAdOnFailedToLoad;
            }
        }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Is called when a banner ad is loaded.
        /// </summary>
        /// <param name="sender">Triggers the event.</param>
        /// <param name="e">Event data.</param>
        private void BannerAdLoaded(object sender, EventArgs e)
        {
            // Clearing the loading flag lets the next LoadBanner call send a request again.
            _loadingBannerAd = false;
        }
        
        /// <summary>
        /// Is called when an Interstitial ad is loaded.
        /// </summary>
        /// <param name="sender">Triggers the event.</param>
        /// <param name="e">Event data.</param>
        private void InterstitialAdLoaded(object sender, EventArgs e)
        {
            _loadingInterstitialAd = false;
        }
        
        /// <summary>
        /// Is called when a Rewarded Interstitial ad is loaded.
        /// </summary>
        /// <param name="sender">Triggers the event.</param>
        /// <param name="e">Event data.</param>
        private void RewardedInterstitialAdLoaded(object sender, EventArgs e)
        {
            _loadingRewardedInterstitialAd = false;
        }

        /// <summary>
        /// Is called when a banner ad is closed.
        /// </summary>
        private void ReloadBannerAd(object sender, EventArgs eventArgs)
        {
            // Closing a banner requests a new ad through the normal guard path.
            LoadBanner();
        }
        
        /// <summary>
        /// Is called when an interstitial ad is closed.
        /// </summary>
        private void ReloadInterstitialAd(object sender, EventArgs eventArgs)
        {
            // A shown InterstitialAd loads no other ad, so a new one takes the handlers.
            _interstitialAd.Destroy();
            _interstitialAd = new InterstitialAd(_settings.InterstitialId);
            _interstitialAd.OnAdLoaded += InterstitialAdLoaded;
            _interstitialAd.OnAdClosed += ReloadInterstitialAd;
            _interstitialAd.OnAdFailedToLoad += InterstitialAdOnFailedToLoad;
            _interstitialAd.OnAdLoaded += _interstitialAdLoadedHandlers;
            _interstitialAd.OnAdClosed += _interstitialAdClosedHandlers;
            _interstitialAd.OnAdFailedToLoad += _interstitialAdFailedToLoadHandlers;
            LoadInterstitial();
        }
        
        /// <summary>
        /// Is called when a rewarded interstitial ad is closed.
        /// </summary>
        private void ReloadRewardedInterstitialAd(object sender, EventArgs eventArgs)
        {
            LoadRewardedInterstitial();
        }
        
        /// <summary>
        /// Is called when an ad request has failed.
        /// </summary>
        private void BannerAdOnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            // The flag must be cleared before LoadBanner runs, or the reload would be rejected as
            // already loading. A failed load retries at once, with no delay or limit on attempts.
            _loadingBannerAd = false;
            LoadBanner();
        }

        /// <summary>
        /// Is called when an ad request has failed.
        /// </summary>
        private void InterstitialAdOnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            // The flag is cleared first so the immediate retry in LoadInterstitial is not blocked.
            _loadingInterstitialAd = false;
            LoadInterstitial();
        }
        
        /// <summary>
        /// Is called when an ad request has failed.
        /// </summary>
        private void RewardedInterstitialAdOnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            // The flag is cleared first so the immediate retry in LoadRewardedInterstitial is not
            // blocked.
            _loadingRewardedInterstitialAd = false;
            LoadRewardedInterstitial();
        }
        
        #endregion
        
        #region Public Methods

        /// <summary>
        /// this method loads a banner ad which will initially be set to hidden.
        /// </summary>
        public void LoadBanner()
        {
            // A banner that was never created means banners are disabled or the settings failed to
            // load, so there is nothing to request.
            if (_bannerAd == null) return;
            
            // Check if the settings is null.
            if (_settings == null)
            {
                _settings = DefaultResource<AdmobAdsSettings>.Instance;

                if (_settings == null)
                {
                    Debug.Log("Settings could not be loaded.");
                    return;
                }
            }
            
            if(!_settings.ShowBanner) return;
            
            // Only one request may be in flight at a time. The flag is cleared only by the loaded
            // or failed handlers.
            if (_loadingBannerAd)
            {
                Debug.Log("A banner ad is already being loaded.");
                return;
            }

            var requestBuilder = new AdRequest.Builder();
            
            // Test devices are added only in test mode. Empty or null entries in DeviceIds are
            // skipped.
            if (_settings.IsTestMode)
            {
                foreach (var deviceId in _settings.DeviceIds)
                {
                    if(string.IsNullOrEmpty(deviceId))
                        continue;
                    
                    requestBuilder.AddTestDevice(deviceId);
                }
            }
            
            _bannerAd.LoadAd(requestBuilder.Build());
            // The banner is hidden again after each load request, so reloads never make it visible
            // on their own.
            _bannerAd.Hide();
            
            // The ad is now being loaded.
            _loadingBannerAd = true;
        }

        /// <summary>
        /// this method loads a banner ad which will initially be set to hidden with a custom AdSize and AdPosition.
        /// </summary>
        /// <param name="adSize">The AdSize of the banner.</param>
        /// <param name="adPosition">The AdPosition of the banner.</param>
        public void LoadBanner(AdSize adSize, AdPosition adPosition)
        {
            // The old banner's handlers are removed and the view destroyed before a new one is
            // created, so the manager's handlers are not attached to both views, and a load still
            // in flight on the old view no longer counts. Handlers added from outside through the
            // public events stay on the old view.
            if (_bannerAd != null)
            {
                _bannerAd.OnAdLoaded -= BannerAdLoaded;
                _bannerAd.OnAdClosed -= ReloadBannerAd;
                _bannerAd.OnAdFailedToLoad -= BannerAdOnFailedToLoad;
                _bannerAd.Destroy();
                _bannerAd = null;
                _loadingBannerAd = false;
            }

            // This uses _settings without the null check the other load methods have, so the
            // settings must already be loaded.
            if (_settings.ShowBanner && !string.IsNullOrEmpty(_settings.BannerId))
            {
                // Initialise the banner ad.
                _bannerAd = new BannerView(_settings.BannerId, adSize, adPosition);
            }
            
            // Unlike LoadBanner(), this only creates and hides the view. It sends no ad request.
            if (_bannerAd != null)
            {
                _bannerAd.OnAdLoaded += BannerAdLoaded;
                _bannerAd.OnAdClosed += ReloadBannerAd;
                _bannerAd.OnAdFailedToLoad += BannerAdOnFailedToLoad;
                _bannerAd.Hide();
            }
        }
        
        /// <summary>
        /// this method loads a interstitial ad.
        /// </summary>
        public void LoadInterstitial()
        {
            if (_interstitialAd == null) return;
            
            // Check if the settings is null.
            if (_settings == null)
            {
                _settings = DefaultResource<AdmobAdsSettings>.Instance;

                if (_settings == null)
                {
                    Debug.Log("Settings could not be loaded.");
                    return;
                }
            }

            if(!_settings.ShowInterstitial) return;
            
            // Only one interstitial request is in flight at a time. The flag is reset by the
            // loaded or failed handlers.
            if (_loadingInterstitialAd)
            {
                Debug.Log("An interstitial ad is already being loaded.");
                return;
            }

            var requestBuilder = new AdRequest.Builder();
            
            // Test devices are registered only in test mode, skipping empty ids.
            if (_settings.IsTestMode)
            {
                foreach (var deviceId in _settings.DeviceIds)
                {
                    if(string.IsNullOrEmpty(deviceId))
                        continue;
                    
                    requestBuilder.AddTestDevice(deviceId);
                }
            }

            _interstitialAd.LoadAd(requestBuilder.Build());

            // The ad is now being loaded.
            _loadingInterstitialAd = true;
        }
        
        /// <summary>
        /// this method loads a rewarded interstitial ad.
        /// </summary>
        public void LoadRewardedInterstitial()
        {
            if (_rewardedInterstitialAd == null) return;
            
            // Check if the settings is null.
            if (_settings == null)
            {
                _settings = DefaultResource<AdmobAdsSettings>.Instance;

                if (_settings == null)
                {
                    Debug.Log("Settings could not be loaded.");
                    return;
                }
            }
            
            if(!_settings.ShowRewardedInterstitial) return;
            
            // Only one rewarded request is in flight at a time. The flag is reset by the loaded or
            // failed handlers.
            if (_loadingRewardedInterstitialAd)
            {
                Debug.Log("A rewarded interstitial ad is already being loaded.");
                return;
            }

            var requestBuilder = new AdRequest.Builder();
            
            if (_settings.IsTestMode)
            {
                foreach (var deviceId in _settings.DeviceIds)
                {
                    if(string.IsNullOrEmpty(deviceId))
                        continue;
                    
                    requestBuilder.AddTestDevice(deviceId);
                }
            }

            // The id passed here is read from the default resource again, not from _settings.
            _rewardedInterstitialAd.LoadAd(requestBuilder.Build(),
                DefaultResource<AdmobAdsSettings>.Instance.RewardedInterstitialId);

            // The ad is now being loaded.
            _loadingRewardedInterstitialAd = true;
        }

        /// <summary>
        /// Shows the banner ad.
        /// </summary>
        public void ShowBanner()
        {
            if (_bannerAd == null) return;
            
            _bannerAd.Show();
        }
        
        /// <summary>
        /// Hides the banner ad.
        /// </summary>
        public void HideBanner()
        {
            if (_bannerAd == null) return;
            
            _bannerAd.Hide();
        }
        
        /// <summary>
        /// Shows the Interstitial ad.
        /// </summary>
        public void ShowInterstitial()
        {
            // Show is only called on a loaded ad. Otherwise this returns quietly after the
            // readiness check logs why.
            if (!IsInterstitialReady()) return;
            
            _interstitialAd.Show();
        }
        
        /// <summary>
        /// Shows the RewardedInterstitial ad.
        /// </summary>
        public void ShowRewardedInterstitial()
        {
            // Show is only called on a loaded rewarded ad. Otherwise this returns after logging.
            if (!IsRewardedInterstitialReady()) return;
            
            _rewardedInterstitialAd.Show();
        }
        
        /// <summary>
        /// Returns true if the interstitial ad is loaded.
        /// </summary>
        public bool IsInterstitialReady()
        {
            if (_interstitialAd == null)
            {
                Debug.Log("The interstitial ad was not initialised.");
                return false;
            }
            
            // IsLoaded is the SDK's own state, so this can be true while _loadingInterstitialAd is
            // already false.
            if (!_interstitialAd.IsLoaded())
            {
                Debug.Log("The interstitial ad is not ready yet.");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns true if the rewarded interstitial ad is loaded.
        /// </summary>
        public bool IsRewardedInterstitialReady()
        {
            if (_rewardedInterstitialAd == null)
            {
                Debug.Log("The rewarded interstitial ad was not initialised.");
                return false;
            }

            if (!_rewardedInterstitialAd.IsLoaded())
            {
                Debug.Log("The rewarded interstitial ad is not ready yet.");
                return false;
            }
            
            return true;
        }

        #endregion
    }
}
