using ChartboostSDK;

public static class AdManager {

	static int clicks;

	public static void ShowChartboostAD(CBLocation location) {
		Chartboost.showInterstitial (location);
	}

	// Counts its calls; true on every x-th.
	public static bool CanShowAd(int x) {
		clicks++;
		return clicks % x == 0;
	}
}
