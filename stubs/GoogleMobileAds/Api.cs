// A stand-in for the ad SDK's classes that src/ names, not the SDK itself: the ad service is not
// rebuilt, and nothing calls a member of these, so they have none.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}

	public class InterstitialAd
	{
	}

	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
