// Stand-in for the Chartboost ad SDK, an ad service that is not rebuilt: it serves no ad and
// logs each request.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: interstitial asked for at " + location + " (no ad served here)");
		}
	}
}
