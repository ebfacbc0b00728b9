// Stand-in for Google Mobile Ads: the request, size, position and event argument types.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A request for an ad.
    /// </summary>
    public class AdRequest
    {
        /// <summary>
        /// Builds an ad request.
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Marks a device as a test device.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;

            /// <summary>
            /// Makes the request.
            /// </summary>
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>
    /// The size of a banner, in dp.
    /// </summary>
    public class AdSize
    {
        /// <summary>
        /// The IAB medium rectangle, 300 × 250.
        /// </summary>
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);

        private AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// The width.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// The height.
        /// </summary>
        public int Height { get; }
    }

    /// <summary>
    /// Where a banner sits on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top
    }

    /// <summary>
    /// The reward of a rewarded ad watched to the end.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// Why an ad failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
