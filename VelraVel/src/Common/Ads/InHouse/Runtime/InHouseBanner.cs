/*
 * Shows the cached in-house banner for its configured size in a RawImage and opens the banner's
 * target URL when the Button is clicked. On enable it subscribes to the manager's loaded event,
 * then either uses a banner already cached for its size or asks the manager to load one; Setup
 * applies whatever arrives. OnValidate sets the AspectRatioFitter from the ad size so the image
 * keeps the banner's proportions.
 */
using VelraVel.Common.Singletons.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace VelraVel.Common.Ads.InHouse.Runtime
{
    [RequireComponent(typeof(RawImage), typeof(Button), typeof(AspectRatioFitter))]
    public class InHouseBanner : MonoBehaviour
    {
        #region Serialized Fields

        [SerializeField]
        private AdSize _adSize;

        [SerializeField]
        private RawImage _rawImage;

        [SerializeField]
        private Button _button;

        [SerializeField]
        [HideInInspector]
        private AspectRatioFitter _aspectRatioFitter;

        #endregion

        #region Private Fields

        private string _url;

        #endregion

        #region Unity Methods

        private void Reset()
        {
            OnValidate();
        }

        private void OnValidate()
        {
            if (_rawImage == null)
            {
                _rawImage = GetComponent<RawImage>();
            }

            if (_button == null)
            {
                _button = GetComponent<Button>();
            }

            // With no transition, the Button never tints or swaps the banner texture on hover or
            // press.
            _button.transition = Selectable.Transition.None;

            if (_aspectRatioFitter == null)
            {
                _aspectRatioFitter = GetComponent<AspectRatioFitter>();
            }

            _aspectRatioFitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;

            // Width drives height, so a MediumRectangle 300 units wide gets 300 / (300 / 250) =
            // 250 high. Unlisted sizes fall back to a square.
            switch (_adSize)
            {
                case AdSize.MediumRectangle:
                    _aspectRatioFitter.aspectRatio = 300f / 250f;
                    break;

                case AdSize.LargeMobileBanner:
                    _aspectRatioFitter.aspectRatio = 320f / 100f;
                    break;

                case AdSize.MobileLeaderboard:
                    _aspectRatioFitter.aspectRatio = 1024f / 160f;
                    break;

                default:
                    _aspectRatioFitter.aspectRatio = 1f;
                    break;
            }
        }

        private void OnEnable()
        {
            InHouseAdsManager.Instance.OnAdLoadedEvent.AddListener(Setup);

            // A banner already cached is shown at once; otherwise the load result arrives later
            // through Setup.
            if (InHouseAdsManager.Instance.IsAdReady(_adSize))
            {
                Setup(InHouseAdsManager.Instance[_adSize]);
            }
            else
            {
                InHouseAdsManager.Instance.LoadAd(_adSize);
            }
        }

        private void OnDisable()
        {
            if (InHouseAdsManager.Instance != null)
            {
                InHouseAdsManager.Instance.OnAdLoadedEvent.RemoveListener(Setup);
            }

            // Removing the click handler here pairs with Setup adding it, so a disabled banner
            // holds no click handler.
            _button.onClick.RemoveListener(OpenUrl);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Also returns when the manager has nothing cached for this size, so the indexer is never
        /// read for a missing size.
        /// </summary>
        private void Setup(AdBannerData bannerData)
        {
            // The manager raises its loaded event for every size; only this banner's size is taken.
            if (!InHouseAdsManager.Instance.IsAdReady(_adSize) || !InHouseAdsManager.Instance[_adSize].Equals(bannerData))
            {
                return;
            }

            _url = bannerData.Url;
            _rawImage.texture = bannerData.Texture2D;

            // Removing first keeps a single OpenUrl listener when Setup runs again after a
            // refresh.
            _button.onClick.RemoveListener(OpenUrl);
            _button.onClick.AddListener(OpenUrl);
        }

        #endregion

        #region Private Methods

        private void OpenUrl()
        {
            Application.OpenURL(_url);
        }

        #endregion
    }
}
