/*
 * Fetches a promotion for the game from a fixed server address, downloads the banner texture for
 * one requested size and caches it by size for UI code. LoadAd starts LoadAdCoroutine, which
 * requests BaseUrl plus the game identifier and parses the reply through the nested converter. It
 * then downloads the texture and raises the loaded event and an optional callback, or raises the
 * failed event with a message. A busy flag shared by LoadAd and the coroutine keeps one request in
 * flight at a time. Until Initialise has marked the platform as supported, LoadAd only logs, and
 * Update reloads the auto-load size once the refresh rate has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelraVel.Common.Singletons.Runtime;
using VelraVel.Common.Singletons.Runtime.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelraVel.Common.ExtensionMethods.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace VelraVel.Common.Ads.InHouse.Runtime
{
    [Singleton(ResourcePath = "In House Ad Manager", HideFlags = HideFlags.None, SingletonTypes = new[] { SingletonAttribute.Type.ExistsInScene, SingletonAttribute.Type.LoadedFromResources } )]
    public class InHouseAdsManager : BaseGameobjectSingleton<InHouseAdsManager>
    {
        // Each request appends the game identifier to this base address, so the identifier is the
        // only per-game part of the request URL.
        private const string BaseUrl = "http://promotion.example/";

        #region Classes And Structs

        // The converter attribute makes JsonConvert.DeserializeObject build this type through
        // ReadJson instead of default property mapping.
        [JsonConverter(typeof(InHouseAdServerJsonResponseConverter))]
        private class InHouseAdServerJsonResponse
        {
            public bool Error { get; set; }
            public string ErrorMessage { get; set; }
            public Promotion Promotion { get; set; }
        }

        // One promotion: the click target shared by all sizes and a texture URL for each size the
        // server offers.
        private class Promotion
        {
            public string Target { get; set; }
            public Dictionary<AdSize, string> Banners;
        }

        private class InHouseAdServerJsonResponseConverter : JsonConverter
        {
            public override bool CanRead => true;
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return typeof(InHouseAdServerJsonResponse) == objectType;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Error and message are read only when present. A reply without a promotions array, or
            /// with an empty one, yields a response whose Promotion is null, which the coroutine
            /// reports as no inventory.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var jsonObject = JObject.Load(reader);

                var response = new InHouseAdServerJsonResponse();

                if (jsonObject.TryGetValue("error", out var error))
                {
                    response.Error = error.Value<bool>();
                }

                if (jsonObject.TryGetValue("message", out var errorMessage))
                {
                    response.ErrorMessage = errorMessage.Value<string>();
                }

                if (!jsonObject.TryGetValue("promotions", out var promotions))
                {
                    return response;
                }

                var jsonArray = promotions.Value<JArray>();
                if (jsonArray.Count <= 0)
                {
                    return response;
                }

                // Only the first promotion in the array is used; any others are ignored.
                var jsonArrayItem = jsonArray[0];

                var target = jsonArrayItem["target"].Value<string>();
                var promotion = new Promotion { Target = target };

                var banners = new Dictionary<AdSize, string>();
                // Each property of the banners object maps a size name to a texture URL, matched
                // against AdSize descriptions or member names. An unknown name or a repeated size
                // throws, and LoadAdCoroutine catches that and reports the response as
                // undeserializable.
                foreach (var banner in jsonArrayItem["banners"].Values<JProperty>())
                {
                    var adSize = EnumExtension.GetValueFromDescription<AdSize>(banner.Name);
                    banners.Add(adSize, banner.Value.Value<string>());
                }
                promotion.Banners = banners;

                response.Promotion = promotion;

                return response;
            }
        }

        #endregion

        #region Serialized Fields

        // Seconds between automatic reloads in Update, counted from the last full success; the
        // inspector limits it to 5 to 60.
        [Range(5, 60)]
        [SerializeField]
        private float _refreshRate = 30;

        [SerializeField]
        private OnAdLoaded _onAdLoaded = new OnAdLoaded();

        [SerializeField]
        private OnAdFailedToLoad _onAdFailedToLoad = new OnAdFailedToLoad();

        // When set, Initialise requests _adSizeToAutoLoad as soon as the platform check passes.
        [SerializeField]
        private bool _autoLoad;

        // Appended to BaseUrl on every request; OnValidate and Initialise fill it from the
        // application identifier when it is missing.
        [SerializeField]
        private string _gameIdentifier;

        #endregion

        #region Private Fields

        // The size requested by auto-load and by every periodic refresh in Update.
        private AdSize _adSizeToAutoLoad;
        private bool _isInHouseAdSupported;
        // Set for the whole life of LoadAdCoroutine so LoadAd refuses to start a second
        // overlapping request.
        private bool _isRequestBeingProcessed;
        // Real time of the last request that ended with a loaded texture; zero or below means none
        // yet.
        private float _lastSuccessfulRequestTime;
        // Loaded banners by size; null until the first success and again after CleanUp.
        private Dictionary<AdSize, AdBannerData> _banners;

        #endregion

        #region Serialized Events

        [Serializable]
        public class OnAdLoaded : UnityEvent<AdBannerData>
        {
        }

        [Serializable]
        public class OnAdFailedToLoad : UnityEvent<string>
        {
        }

        #endregion

        #region Public Properties

        public OnAdLoaded OnAdLoadedEvent => _onAdLoaded;

        public OnAdFailedToLoad OnAdFailedToLoadEvent => _onAdFailedToLoad;

        // The dictionary indexer throws for a size that has not been loaded, so callers check
        // IsAdReady first, as InHouseBanner does.
        public AdBannerData this[AdSize adSize] => _banners[adSize];

        #endregion

        #region Unity Methods

        #region Editor

        // Editor hook that fills an empty identifier from the application identifier but never
        // replaces a value typed in the inspector.
        private void OnValidate()
        {
            if (!string.IsNullOrEmpty(_gameIdentifier))
            {
                return;
            }

            if (!string.IsNullOrEmpty(Application.identifier))
            {
                _gameIdentifier = Application.identifier;
            }
        }

        private void Reset()
        {
            OnValidate();
        }

        #endregion

        private void Update()
        {
            // No success yet means no refresh, so the timer below only starts after the first
            // loaded banner.
            if (_lastSuccessfulRequestTime <= 0)
            {
                return;
            }

            // With a refresh rate of 30 and the last success at 100 s, this returns at 129.9 s and
            // reloads from 130 s. Calls made while a request is in flight are dropped by LoadAd.
            if (Time.realtimeSinceStartup - _lastSuccessfulRequestTime < _refreshRate)
            {
                return;
            }
            
            LoadAd(_adSizeToAutoLoad);
        }

        #endregion

        #region Private Methods

        // Every exit path clears _isRequestBeingProcessed; leaving it set would make LoadAd ignore
        // every later call.
        private IEnumerator LoadAdCoroutine(AdSize adSize, Action<AdBannerData> callback = null)
        {
            _isRequestBeingProcessed = true;

            using (var request = UnityWebRequest.Get(BaseUrl + _gameIdentifier))
            {
                // Suspends the coroutine until the response arrives; a non-null error covers both
                // network and HTTP failures.
                yield return request.Send();

                if (request.error != null)
                {
                    Debug.Log(request.error, this);
                    _onAdFailedToLoad.Invoke(request.error);

                    _isRequestBeingProcessed = false;

                    yield break;
                }

                Debug.LogFormat(this, "Server response: {0}", request.downloadHandler.text);

                InHouseAdServerJsonResponse serverResponse;
                try
                {
                    // Both malformed JSON and exceptions thrown inside the converter end up as a
                    // null response here.
                    serverResponse = JsonConvert.DeserializeObject<InHouseAdServerJsonResponse>(request.downloadHandler.text);
                }
                catch (Exception)
                {
                    // Not JSON, or not the response's shape: it could not be deserialized either.
                    serverResponse = null;
                }

                if (serverResponse == null)
                {
                    _onAdFailedToLoad.Invoke("The server response could not be deserialize.");
                    _isRequestBeingProcessed = false;

                    yield break;
                }

                if (serverResponse.Error)
                {
                    Debug.Log(serverResponse.ErrorMessage, this);
                    _onAdFailedToLoad.Invoke(serverResponse.ErrorMessage);
                    _isRequestBeingProcessed = false;

                    yield break;
                }

                // A valid reply with no promotions is reported as no inventory rather than as an
                // error.
                if (serverResponse.Promotion == null)
                {
                    _onAdFailedToLoad.Invoke("No inventory.");
                    _isRequestBeingProcessed = false;

                    yield break;
                }

                string targetUrl = null;
                string textureUrl = null;

                if (serverResponse.Promotion.Banners.ContainsKey(adSize))
                {
                    textureUrl = serverResponse.Promotion.Banners[adSize];
                    targetUrl = serverResponse.Promotion.Target;
                }

                // A promotion without a texture for this size ends the request quietly: neither
                // event fires and the refresh timestamp is not updated.
                if (textureUrl == null)
                {
                    _isRequestBeingProcessed = false;

                    yield break;
                }

                using (var textureRequest = UnityWebRequestTexture.GetTexture(textureUrl))
                {
                    yield return textureRequest.Send();

                    if (textureRequest.error != null)
                    {
                        Debug.Log(textureRequest.error, this);
                        _onAdFailedToLoad.Invoke(textureRequest.error);

                        _isRequestBeingProcessed = false;

                        yield break;
                    }

                    var banner = new AdBannerData(targetUrl, DownloadHandlerTexture.GetContent(textureRequest));

                    // The cache is created on the first success; later successes for the same size
                    // replace the entry.
                    if (_banners == null)
                    {
                        _banners = new Dictionary<AdSize, AdBannerData>
                        {
                            { adSize, banner }
                        };
                    }
                    else if (_banners.ContainsKey(adSize))
                    {
                        // The previous texture is destroyed before its entry is overwritten, so
                        // replaced banners do not keep their textures alive.
                        Destroy(_banners[adSize].Texture2D);
                        _banners[adSize] = banner;
                    }
                    else
                    {
                        _banners.Add(adSize, banner);
                    }

                    // The event fires for whichever size was loaded, so each listener filters by
                    // its own size.
                    _onAdLoaded.Invoke(_banners[adSize]);

                    if (callback != null)
                    {
                        callback(_banners[adSize]);
                    }
                }
            }
            
            // Only reached after a texture loaded, since every failure path leaves with yield
            // break, so Update's refresh timer restarts only on success.
            _lastSuccessfulRequestTime = Time.realtimeSinceStartup;
            _isRequestBeingProcessed = false;
        }

        #endregion

        #region Exposed Methods

        // True only when the platform is supported and a banner of this size is cached.
        public bool IsAdReady(AdSize adSize)
        {
            return _isInHouseAdSupported && _banners != null && _banners.ContainsKey(adSize);
        }

        // A call made while a request is in flight is dropped together with its callback, not
        // queued.
        public void LoadAd(AdSize adSize, Action<AdBannerData> callback = null)
        {
            if (!_isInHouseAdSupported)
            {
                Debug.LogFormat(this, "In house ad is not supported on {0}", Application.platform);
                return;
            }

            if (_isRequestBeingProcessed)
            {
                return;
            }

            StartCoroutine(LoadAdCoroutine(adSize, callback));
        }

        #endregion

        #region QuickFixes

        // In the editor the platform always counts as supported and the identifier is replaced
        // with the application identifier. On devices only iPhone and Android players are
        // supported, and elsewhere nothing ever loads.
        protected override void Initialise()
        {
            if (Application.isEditor)
            {
                _isInHouseAdSupported = true;
                _gameIdentifier = Application.identifier;

                Debug.LogFormat(this, "The game is playing in the editor.\n_isInHouseAdSupported initialised with: \"{0}\"\n_gameIdentifier initialised with: \"{1}\"", _isInHouseAdSupported, _gameIdentifier);

                if (_isInHouseAdSupported && _autoLoad)
                {
                    LoadAd(_adSizeToAutoLoad);
                }

                return;
            }

            // Minus one marks that there is no success yet, so Update waits for the first load.
            _lastSuccessfulRequestTime = -1;
            _isInHouseAdSupported = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;

            if (!_isInHouseAdSupported)
            {
                return;
            }

            // Only null is replaced here, unlike OnValidate, which also fills an empty string.
            if (_gameIdentifier == null)
            {
                _gameIdentifier = Application.identifier;
            }

            if (_isInHouseAdSupported && _autoLoad)
            {
                LoadAd(_adSizeToAutoLoad);
            }
        }

        // Drops the cache and detaches and nulls both events, after which OnAdLoadedEvent and
        // OnAdFailedToLoadEvent return null.
        protected override void CleanUp()
        {
            if (_banners != null)
            {
                _banners.Clear();
                _banners = null;
            }

            if (_onAdLoaded != null)
            {
                _onAdLoaded.RemoveAllListeners();
                _onAdLoaded = null;
            }

            if (_onAdFailedToLoad != null)
            {
                _onAdFailedToLoad.RemoveAllListeners();
                _onAdFailedToLoad = null;
            }
        }

        #endregion
    }
}
