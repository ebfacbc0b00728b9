using System.ComponentModel;

namespace VelraVel.Common.Ads.InHouse.Runtime
{
    /// <summary>
    /// The sizes of in-house banners; each description is the size's key in the promotion server's "banners".
    /// </summary>
    public enum AdSize
    {
        /// <summary>
        /// 300 × 250.
        /// </summary>
        [Description("300x250")] MediumRectangle,

        /// <summary>
        /// 320 × 100.
        /// </summary>
        [Description("320x100")] LargeMobileBanner,

        /// <summary>
        /// 1024 × 160.
        /// </summary>
        [Description("1024x160")] MobileLeaderboard
    }
}
