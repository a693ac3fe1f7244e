// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt: only the types that
// the client interfaces in src/GoogleMobileAds name.
namespace GoogleMobileAds.Api
{
	public class AdSize { }
	public class AdRequest { }
}
