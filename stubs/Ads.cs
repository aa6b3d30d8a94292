// Stand-ins for the ad services' plug-ins, AdMob (AdmobAd) and the ads wrapper (AdsTest): each request
// is recorded, no ad is shown.
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { Bottom }

	static AdmobAd instance = new AdmobAd ();

	public static AdmobAd Instance () { return instance; }
	public void LoadBannerAd (BannerAdType type, AdLayout layout) { Engine.Record ("ad: AdMob " + type + " banner loaded at " + layout); }
	public void ShowBannerAd () { Engine.Record ("ad: AdMob banner shown"); }
}

public class AdsTest {
	public static void InitializAds () { Engine.Record ("ad: ads initialised"); }
	public static void _ShowAdmobIntertitial () { Engine.Record ("ad: AdMob interstitial"); }
	public static void _ShowLeadboltIntertestial () { Engine.Record ("ad: Leadbolt interstitial"); }
}
