// Stand-in for the ad SDK (AppodealAds.Unity.Api.Appodeal): no ad is ever loaded. isLoaded answers false, show
// shows nothing and answers false; initialize and disableLocationPermissionCheck take their call.
namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;
		/// <summary>The ad types passed to initialize, for the host to read.</summary>
		public static int initializedTypes;
		public static void initialize(string appKey, int adTypes) => initializedTypes = adTypes;
		public static void disableLocationPermissionCheck() { }
		public static bool isLoaded(int adTypes) => false;
		/// <summary>The ad types passed to show, in order, for the host to read.</summary>
		public static readonly System.Collections.Generic.List<int> shownTypes = new System.Collections.Generic.List<int>();
		public static bool show(int adTypes) { shownTypes.Add(adTypes); return false; }
	}
}
