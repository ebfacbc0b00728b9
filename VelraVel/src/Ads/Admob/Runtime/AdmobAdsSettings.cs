using VelraVel.Common.Attributes.Runtime;
using VelraVel.Common.Singletons.Runtime;
using VelraVel.Common.Singletons.Runtime.Attributes;
using UnityEngine;

namespace VelraVel.Ads.Admob.Runtime
{
    /// <summary>
    /// Settings for the Admob ad manager.
    /// </summary>
    [DefaultResource("Assets/Resources/Settings", false)]
    public class AdmobAdsSettings : DefaultResource<AdmobAdsSettings>
    {
        #region FIELDS SERIALISED
        
        /// <summary>
        /// The serialised settings are split into a shared block and one block per platform. Each
        /// platform block can replace the shared block as a whole.
        /// </summary>
        [SerializeField] private SharedSettings _sharedSettings;
        [SerializeField] private PlatformSettings _androidSettings;
        [SerializeField] private PlatformSettings _iOSSettings;

        /// <summary>
        /// The platform specific settings.
        /// </summary>
        [System.Serializable]
        public class PlatformSettings
        {
            /// <summary>
            /// When this is set, every shared value is read from _overriddenSharedSettings instead.
            /// Values are never merged field by field.
            /// </summary>
            [SerializeField] private bool _overrideSharedSettings;
            [SerializeField] private SharedSettings _overriddenSharedSettings;
            /// <summary>
            /// The ad unit ids exist only per platform and have no shared fallback.
            /// </summary>
            [SerializeField] private string _bannerId;
            [SerializeField] private string _interstitialId;
            [SerializeField] private string _rewardedInterstitialId;

            /// <summary>
            /// Returns true if it overrides the shared settings.
            /// </summary>
            public bool OverrideSharedSettings => _overrideSharedSettings;
            
            /// <summary>
            /// Returns the banner id.
            /// </summary>
            public string BannerId => _bannerId;
            
            /// <summary>
            /// Returns the interstitial id.
            /// </summary>
            public string InterstitialId => _interstitialId;
            
            /// <summary>
            /// Returns the rewarded id.
            /// </summary>
            public string RewardedInterstitialId => _rewardedInterstitialId;

            /// <summary>
            /// Returns the overridden shared settings.
            /// </summary>
            public SharedSettings OverriddenSharedSettings => _overriddenSharedSettings;
        }

        /// <summary>
        /// The settings that are the same on all platforms.
        /// </summary>
        [System.Serializable]
        public class SharedSettings
        {
            [SerializeField] [TrafficLightToggle] private bool _isTestMode;
            /// <summary>
            /// The device ids are read only when test mode is on, and empty entries are skipped by
            /// the manager.
            /// </summary>
            [SerializeField] private string[] _deviceIds;
            [SerializeField] private bool _loadBannerOnGameStart;
            [SerializeField] private bool _loadInterstitialOnGameStart;
            [SerializeField] private bool _loadRewardedInterstitialOnGameStart;
            [SerializeField] private bool _showBanner;
            [SerializeField] private bool _showInterstitial;
            [SerializeField] private bool _showRewardedInterstitial;
            /// <summary>
            /// The default is 30. This value is exposed through InterstitialDelay but is not read
            /// by the manager.
            /// </summary>
            [SerializeField] private float _interstitialDelay = 30;
            /// <summary>
            /// The banner offset is a fraction of the screen size, for example 0.5 means half the
            /// width or height. The manager multiplies it by Screen.width and Screen.height.
            /// </summary>
            [SerializeField] private Vector2 _bannerOffset;
            /// <summary>
            /// The banner pivot is a fraction of the banner's own size. The manager subtracts pivot
            /// times the MediumRectangle size in dp.
            /// </summary>
            [SerializeField] private Vector2 _bannerPivot;

            /// <summary>
            /// Returns true if test mode is enabled for all platforms.
            /// </summary>
            public bool IsTestMode => _isTestMode;

            /// <summary>
            /// Returns true if the banner should be loaded on game start for all platforms.
            /// </summary>
            public bool LoadBannerOnGameStart => _loadBannerOnGameStart;

            /// <summary>
            /// Returns true if the interstitial should be loaded on game start for all platforms.
            /// </summary>
            public bool LoadInterstitialOnGameStart => _loadInterstitialOnGameStart;

            /// <summary>
            /// Returns true if the rewarded interstitial should be loaded on game start for all platforms.
            /// </summary>
            public bool LoadRewardedInterstitialOnGameStart => _loadRewardedInterstitialOnGameStart;

            /// <summary>
            /// Returns true if the banner should show for all platforms.
            /// </summary>
            public bool ShowBanner => _showBanner;

            /// <summary>
            /// Returns true if the interstitial should show for all platforms.
            /// </summary>
            public bool ShowInterstitial => _showInterstitial;

            /// <summary>
            /// Returns true if the rewarded interstitial should show for all platforms.
            /// </summary>
            public bool ShowRewardedInterstitial => _showRewardedInterstitial;

            /// <summary>
            /// Returns the interstitial delay for all platforms.
            /// </summary>
            public float InterstitialDelay => _interstitialDelay;

            /// <summary>
            /// Returns the banner offset for all platforms.
            /// </summary>
            public Vector2 BannerOffset => _bannerOffset;
            
            /// <summary>
            /// Returns the banner pivot for all platforms.
            /// </summary>
            public Vector2 BannerPivot => _bannerPivot;
            
            /// <summary>
            /// Returns the unique device ids of the test devices.
            /// </summary>
            public string[] DeviceIds => _deviceIds;
        }
        
        #endregion
        
        #region PROPERTIES

        // The block of the platform that the game runs on: iOS's on iOS, else Android's.
        private PlatformSettings PlatformSettingsInUse =>
            Application.platform == RuntimePlatform.IPhonePlayer ? _iOSSettings : _androidSettings;

        #region Test

        /// <summary>
        /// Returns true if test mode should be enabled.
        /// </summary>
        public bool IsTestMode =>
            PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.IsTestMode
                : _sharedSettings.IsTestMode;

        #endregion
        
        #region Load

        /// <summary>
        /// Returns true if the banner ad should be loaded on game start.
        /// </summary>
        public bool LoadBannerOnGameStart =>
            ShowBanner && (PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.LoadBannerOnGameStart
                : _sharedSettings.LoadBannerOnGameStart);

        /// <summary>
        /// Returns true if the interstitial ad should be loaded on game start.
        /// </summary>
        public bool LoadInterstitialOnGameStart =>
            ShowInterstitial && (PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.LoadInterstitialOnGameStart
                : _sharedSettings.LoadInterstitialOnGameStart);

        /// <summary>
        /// Returns true if the rewarded interstitial ad should be loaded on game start.
        /// </summary>
        public bool LoadRewardedInterstitialOnGameStart =>
            ShowRewardedInterstitial && (PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.LoadRewardedInterstitialOnGameStart
                : _sharedSettings.LoadRewardedInterstitialOnGameStart);

        #endregion

        #region Show

        /// <summary>
        /// Returns true if the banner should show.
        /// </summary>
        public bool ShowBanner =>
            PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.ShowBanner
                : _sharedSettings.ShowBanner;

        /// <summary>
        /// Returns true if the interstitial should show.
        /// </summary>
        public bool ShowInterstitial =>
            PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.ShowInterstitial
                : _sharedSettings.ShowInterstitial;

        /// <summary>
        /// Returns true if the rewarded interstitial should show.
        /// </summary>
        public bool ShowRewardedInterstitial =>
            PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.ShowRewardedInterstitial
                : _sharedSettings.ShowRewardedInterstitial;

        #endregion

        #region Delay

        /// <summary>
        /// Returns the interstitial delay.
        /// </summary>
        public float InterstitialDelay =>
            PlatformSettingsInUse.OverrideSharedSettings
                ? PlatformSettingsInUse.OverriddenSharedSettings.InterstitialDelay
                : _sharedSettings.InterstitialDelay;

        #endregion

        #region IDs

        /// <summary>
        /// Returns the unique platform ids of the banner.
        /// </summary>
        public string BannerId => PlatformSettingsInUse.BannerId;

        /// <summary>
        /// Returns the unique platform ids of the interstitial.
        /// </summary>
        public string InterstitialId => PlatformSettingsInUse.InterstitialId;
        
        /// <summary>
        /// Returns the unique platform ids of the rewarded interstitial.
        /// </summary>
        public string RewardedInterstitialId => PlatformSettingsInUse.RewardedInterstitialId;
        
        /// <summary>
        /// Returns the unique device ids of the test devices.
        /// </summary>
        public string[] DeviceIds => PlatformSettingsInUse.OverrideSharedSettings
            ? PlatformSettingsInUse.OverriddenSharedSettings.DeviceIds
            : _sharedSettings.DeviceIds;

        #endregion
        
        #region UI

        /// <summary>
        /// Returns the banner offset.
        /// </summary>
        public Vector2 BannerOffset => PlatformSettingsInUse.OverrideSharedSettings
            ? PlatformSettingsInUse.OverriddenSharedSettings.BannerOffset
            : _sharedSettings.BannerOffset;
        
        /// <summary>
        /// Returns the banner pivot.
        /// </summary>
        public Vector2 BannerPivot => PlatformSettingsInUse.OverrideSharedSettings
            ? PlatformSettingsInUse.OverriddenSharedSettings.BannerPivot
            : _sharedSettings.BannerPivot;

        #endregion
        
        #endregion
    }
}
