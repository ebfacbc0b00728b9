// Stand-in for Google Mobile Ads: banner, interstitial and rewarded video ads, without a network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// What the ad kinds share. Loads finish on a later frame and never fail; a shown ad is closed by the viewer on a later frame.
    /// </summary>
    public abstract class Ad
    {
        private bool _loaded;

        /// <summary>
        /// Whether the ad has been shown.
        /// </summary>
        protected bool Shown { get; private set; }

        /// <summary>
        /// Raised on a later frame once a load has finished.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Never raised: loads do not fail here.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }

        /// <summary>
        /// Raised when the viewer closes a shown ad.
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Whether an ad is loaded and not shown yet.
        /// </summary>
        public bool IsLoaded()
        {
            AdViewer.Wake();
            return _loaded;
        }

        /// <summary>
        /// Shows (prints) the loaded ad, which is then no longer loaded; the viewer closes it on a later frame.
        /// </summary>
        public virtual void Show()
        {
            if (!_loaded)
            {
                return;
            }

            _loaded = false;
            Shown = true;
            Debug.Log(GetType().Name + " shown");
            AdViewer.Later(() =>
            {
                Watched();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Releases the ad.
        /// </summary>
        public virtual void Destroy()
        {
        }

        /// <summary>
        /// Starts a load that finishes on a later frame.
        /// </summary>
        protected void Load()
        {
            AdViewer.Later(() =>
            {
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Called when the viewer has watched a shown ad, just before it closes.
        /// </summary>
        protected virtual void Watched()
        {
        }
    }

    /// <summary>
    /// A banner; it keeps its position and shows or hides.
    /// </summary>
    public class BannerView : Ad
    {
        /// <summary>
        /// A banner at (<paramref name="x"/>, <paramref name="y"/>) dp from the top left.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
        }

        /// <summary>
        /// A banner at <paramref name="position"/>.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Position = position;
        }

        /// <summary>
        /// The position, for a banner made with one.
        /// </summary>
        public AdPosition? Position { get; }

        /// <summary>
        /// Whether the banner is shown.
        /// </summary>
        public bool IsVisible { get; private set; }

        /// <summary>
        /// Loads a banner ad.
        /// </summary>
        public void LoadAd(AdRequest request) => Load();

        /// <summary>
        /// Shows the banner.
        /// </summary>
        public override void Show() => IsVisible = true;

        /// <summary>
        /// Hides the banner.
        /// </summary>
        public void Hide() => IsVisible = false;

        /// <summary>
        /// Removes the banner from the screen.
        /// </summary>
        public override void Destroy() => Hide();
    }

    /// <summary>
    /// A full-screen ad, used once: a shown interstitial loads no other ad.
    /// </summary>
    public class InterstitialAd : Ad
    {
        /// <summary>
        /// An interstitial for the ad unit.
        /// </summary>
        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Loads an ad, unless this interstitial has been shown.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (!Shown)
            {
                Load();
            }
        }
    }

    /// <summary>
    /// The shared rewarded video ad.
    /// </summary>
    public class RewardBasedVideoAd : Ad
    {
        /// <summary>
        /// Whether the viewer watches rewarded ads to the end (set by the host or a test).
        /// </summary>
        public static bool WatchToEnd = true;

        private RewardBasedVideoAd()
        {
        }

        /// <summary>
        /// The single instance.
        /// </summary>
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>
        /// Raised before OnAdClosed when the ad was watched to the end.
        /// </summary>
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Loads an ad of the ad unit.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId) => Load();

        /// <inheritdoc/>
        protected override void Watched()
        {
            if (WatchToEnd)
            {
                OnAdRewarded?.Invoke(this, new Reward());
            }
        }
    }
}
