// Stand-ins for the ad SDKs and the AdMob wrapper that the scripts in src/ call. These are ad
// services and there is no network here: no ad is ever ready or available, and the calls change nothing else.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript instance;
	void Awake () { instance = this; }
	public void RequestNativeExpressAdViewLarge () { }
	public void RequestNativeExpressAdViewSmall () { }
	public void ShowNativeExpressAdViewLarge () { }
	public void ShowNativeExpressAdViewSmall () { }
	public void HideNativeExpressAdViewLarge () { }
	public void HideNativeExpressAdViewSmall () { }
	public void DestroyNativeExpressAdViewLarge () { }
	public void DestroyNativeExpressAdViewSmall () { }
	public void RequestInterstitial () { }
	public void ShowInterstitial () { }
}

public static class AppLovin {
	public static void InitializeSdk () { }
	public static void PreloadInterstitial () { }
	public static bool HasPreloadedInterstitial () { return false; }
	public static void ShowInterstitial () { }
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Initialize (string gameId, bool testMode) { }
		public static bool IsReady () { return false; }
		public static void Show () { }
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public static void Start (string publisherId, int options) { }
	}

	public static class HZVideoAd {
		public static void Fetch () { }
		public static bool IsAvailable () { return false; }
		public static void Show () { }
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation HomeScreen = new CBLocation ();
	}

	public static class Chartboost {
		public static void showInterstitial (CBLocation location) { }
	}
}
