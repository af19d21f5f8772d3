// Stand-in for GoogleMobileAds.Api.AdRequest: asks for nothing, as no ad is fetched here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
