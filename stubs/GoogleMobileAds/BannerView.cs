// Stand-in for GoogleMobileAds.Api.BannerView: records that the banner was loaded and destroyed;
// no ad is fetched or shown.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public string AdUnitId { get; }
        public AdSize Size { get; }
        public AdPosition Position { get; }
        public bool Loaded { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Loaded = true;
        }

        public void Destroy()
        {
            Destroyed = true;
        }
    }
}
