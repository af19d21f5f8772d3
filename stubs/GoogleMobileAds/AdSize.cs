// Stand-in for GoogleMobileAds.Api.AdSize.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// Here SmartBanner carries no width or height; the plugin's AdSize has both.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
