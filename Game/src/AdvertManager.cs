using System;
using GoogleMobileAds.Api;
using VelraVel.Ads.Admob.Runtime;
using VelraVel.Common.Singletons.Runtime;
using VelraVel.Common.Utils.Runtime;
using UnityEngine;

/// <summary>
/// Singleton wrapper over AdmobAdsManager that throttles interstitials and reports whether a
/// rewarded interstitial was completed. Callbacks from ad events are run through MainThreadHelper,
/// so the Unity APIs they touch are used on the main thread.
/// </summary>
public sealed class AdvertManager
{
    /// <summary>
    /// The singleton instance.
    /// </summary>
    private static readonly AdvertManager _instance;

    /// <summary>
    /// Whether or not the player has watched a complete video ad.
    /// </summary>
    private bool _rewardedVideoComplete;

    /// <summary>
    /// The static constructor initializes members when the class is referenced for the first time.
    /// </summary>
    static AdvertManager()
    {
        // Runs on the first reference to the type, so AdmobAdsManager.Instance must already be
        // usable at that point.
        _instance = new AdvertManager();
    }

    /// <summary>
    /// The type's default constructor is private.
    /// </summary>
    private AdvertManager()
    {
        // These subscriptions are never removed, and the instance is never replaced, so they last
        // for the life of the process.
        AdmobAdsManager.Instance.OnInterstitialAdClosed += HandleOnInterstitialAdClosed;
        AdmobAdsManager.Instance.OnRewardedInterstitialAdCompleted += HandleOnRewardedInterstitialAdCompleted;
    }

    /// <summary>
    /// Time since start-up when an interstitial ad was last viewed. Used to prevent consecutive ad show requests (e.g. in quick succession).
    /// </summary>
    private float _lastTimeSinceInterstitialShown = -float.MaxValue;

    /// <summary>
    /// Gets the current class singleton instance.
    /// </summary>
    /// <value>The current `AdvertManager` singleton instance.</value>
    public static AdvertManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Event handler for when an interstitial ad is closed.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="eventArgs">Event args.</param>
    private void HandleOnInterstitialAdClosed(object sender, EventArgs eventArgs)
    {
        // Ad SDK events may arrive off the Unity main thread, and Time.realtimeSinceStartup is
        // read here, so the update is queued. The time is taken when the ad closes, so the delay
        // counts from the end of the ad.
        MainThreadHelper.Enqueue(SetLastTimeInterstitialShown);
    }

    /// <summary>
    /// Sets the time since start-up that an interstitial ad was last shown.
    /// </summary>
    private void SetLastTimeInterstitialShown()
    {
        _lastTimeSinceInterstitialShown = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Event handler for when a rewarded interstitial ad is finished and the reward has been collected by the player.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="reward">Reward.</param>
    private void HandleOnRewardedInterstitialAdCompleted(object sender, Reward reward)
    {
        // Set directly, not queued. ShowRewardedInterstitial reads it in its queued close callback
        // and then clears it.
        _rewardedVideoComplete = true;
    }

    /// <summary>
    /// Checks if an interstitial ad is ready to be shown.
    /// </summary>
    /// <returns>True if interstitial ad is ready to show, false otherwise.</returns>
    public bool IsInterstitialReady()
    {
        return AdmobAdsManager.Instance.IsInterstitialReady();
    }

    /// <summary>
    /// Checks if a rewarded interstitial ad is ready to be shown.
    /// </summary>
    /// <returns>True if a rewarded interstitial ad is ready, false otherwise.</returns>
    public bool IsRewardedInterstitialReady()
    {
        return AdmobAdsManager.Instance.IsRewardedInterstitialReady();
    }

    /// <summary>
    /// Request a banner ad.
    /// </summary>
    /// <param name="adSize">The ad size according to the standards provided by the Interactive Advertising Bureau (IAB).</param>
    /// <param name="adPosition">The position for the banner ad in on the screen.</param>
    public void LoadBanner(AdSize adSize, AdPosition adPosition)
    {
        AdmobAdsManager.Instance.LoadBanner(adSize, adPosition);
    }

    /// <summary>
    /// Request an interstitial ad.
    /// </summary>
    public void LoadInterstitial()
    {
        AdmobAdsManager.Instance.LoadInterstitial();
    }

    /// <summary>
    /// Request a rewarded interstitial ad.
    /// </summary>
    public void LoadRewardedInterstitial()
    {
        AdmobAdsManager.Instance.LoadRewardedInterstitial();
    }

    /// <summary>
    /// Show the previously requested banner ad.
    /// </summary>
    public void ShowBanner()
    {
        AdmobAdsManager.Instance.ShowBanner();
    }

    /// <summary>
    /// Hide the previously requested banner ad. For banner ad reuse.
    /// </summary>
    public void HideBanner()
    {
        AdmobAdsManager.Instance.HideBanner();
    }

    /// <summary>
    /// Show the previously requested interstitial ad. Optionally ignores the delay in the settings between ad views (that usually occurs).
    /// </summary>
    /// <param name="ignoreTimer">Whether or not to ignore the timer.</param>
    /// <param name="continueCallback">Callback to invoke when the ad is closed or we skip showing it.</param>
    public void ShowInterstitial(bool ignoreTimer, Action continueCallback = null)
    {
        // The starting value of -float.MaxValue makes the first difference huge, so the first
        // interstitial is never throttled. Example: with InterstitialDelay 30, a last close at 100
        // s and now 120 s, 20 < 30, so the ad is skipped. Without settings no ad was made, so
        // there is no delay to keep.
        if (!ignoreTimer && DefaultResource<AdmobAdsSettings>.Instance != null && Time.realtimeSinceStartup - _lastTimeSinceInterstitialShown < DefaultResource<AdmobAdsSettings>.Instance.InterstitialDelay)
        {
            // A skipped ad invokes the callback synchronously, while a shown ad invokes it later
            // from the main-thread queue. Callers must cope with both.
            if (continueCallback != null)
            {
                continueCallback.Invoke();
            }

            return;
        }


        if (AdmobAdsManager.Instance.IsInterstitialReady())
        {
            // Create a wrapper callback to help us remove the callback after it has been called.
            EventHandler<EventArgs> adClosedCallbackWrapper = null;
            // Declared before assignment so the lambda can unsubscribe itself. Each show gets its
            // own one-shot handler, and the persistent HandleOnInterstitialAdClosed still records
            // the close time.
            adClosedCallbackWrapper = (sender, args) =>
            {
                AdmobAdsManager.Instance.OnInterstitialAdClosed -= adClosedCallbackWrapper;

                MainThreadHelper.Enqueue(continueCallback);
            };
            // Subscribed before showing so a close raised during ShowInterstitial is not missed.
            AdmobAdsManager.Instance.OnInterstitialAdClosed += adClosedCallbackWrapper;

            AdmobAdsManager.Instance.ShowInterstitial();
        }
        else
        {
            Debug.LogFormat("Interstitial ad not ready yet.");

            if (continueCallback != null)
            {
                continueCallback.Invoke();
            }
        }

    }

    /// <summary>
    /// Show the previously requested interstitial ad and specify minimum delay before displaying the ad.
    /// </summary>
    /// <param name="interval">Interval to ignore ad showing.</param>
    /// <param name="continueCallback">Callback to invoke when the ad is closed or we skip showing it.</param>
    public void ShowInterstitial(float interval, Action continueCallback = null)
    {
        // Same as the other overload, except the interval in seconds comes from the caller instead
        // of the settings, and there is no bypass.
        if (Time.realtimeSinceStartup - _lastTimeSinceInterstitialShown < interval)
        {
            if (continueCallback != null)
            {
                continueCallback.Invoke();
            }

            return;
        }

        if (AdmobAdsManager.Instance.IsInterstitialReady())
        {
            // Create a wrapper callback to help us remove the callback after it has been called.
            EventHandler<EventArgs> adClosedCallbackWrapper = null;
            adClosedCallbackWrapper = (sender, args) =>
            {
                AdmobAdsManager.Instance.OnInterstitialAdClosed -= adClosedCallbackWrapper;

                MainThreadHelper.Enqueue(continueCallback);
            };
            AdmobAdsManager.Instance.OnInterstitialAdClosed += adClosedCallbackWrapper;

            AdmobAdsManager.Instance.ShowInterstitial();
        }
        else
        {
            Debug.LogFormat("Interstitial ad not ready yet.");

            if (continueCallback != null)
            {
                continueCallback.Invoke();
            }
        }
    }

    /// <summary>
    /// Show the previously requested rewarded interstitial ad.
    /// </summary>
    /// <param name="continueCallback">Callback to invoke when the ad is closed or we skip showing it.</param>
    public void ShowRewardedInterstitial(Action<bool> continueCallback)
    {
        // No throttling applies to rewarded interstitials.
        if (AdmobAdsManager.Instance.IsRewardedInterstitialReady())
        {
            // Create a wrapper callback to help us remove the callback after it has been called.
            EventHandler<EventArgs> adClosedCallbackWrapper = null;
            adClosedCallbackWrapper = (sender, args) =>
            {
                AdmobAdsManager.Instance.OnRewardedInterstitialAdClosed -= adClosedCallbackWrapper;

                MainThreadHelper.Enqueue(() =>
                {
                    if (continueCallback != null)
                    {
                        // Reports false when the ad closed without the completion handler having
                        // set the flag.
                        continueCallback.Invoke(_rewardedVideoComplete);
                    }

                    // Reset for next time.
                    _rewardedVideoComplete = false;
                });
            };
            AdmobAdsManager.Instance.OnRewardedInterstitialAdClosed += adClosedCallbackWrapper;

            AdmobAdsManager.Instance.ShowRewardedInterstitial();
        }
        else
        {
            Debug.LogFormat("Rewarded interstitial ad not ready yet.");

            if (continueCallback != null)
            {
                // An ad that is not ready counts as not rewarded, and this is reported
                // synchronously.
                continueCallback.Invoke(false);
            }
        }
    }

}
