using UnityEngine;

namespace VelraVel.Common.Ads.InHouse.Runtime
{
    /// <summary>
    /// Ad data.
    /// </summary>
    public struct AdBannerData
    {
        /// <summary>
        /// Assigns the download url and the texture2D.
        /// </summary>
        /// <param name="url">The download url of the ad banner.</param>
        /// <param name="texture2D">The Texture2D of the ad banner when it is downloaded.</param>
        public AdBannerData(string url, Texture2D texture2D) : this()
        {
            // Assigns the download url.
            Url = url;
            
            // Assigns the texture2D.
            Texture2D = texture2D;
        }

        /// <summary>
        /// Returns the download url of the ad banner.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Returns the Texture2D of the ad banner when it is downloaded.
        /// </summary>
        public Texture2D Texture2D { get; private set; }
    }
}
