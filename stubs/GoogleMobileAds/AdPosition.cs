// Stand-in for GoogleMobileAds.Api.AdPosition.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top
    }
}
