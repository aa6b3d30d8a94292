// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; a request is recorded, no ad is shown.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool IsReady () { return true; }
		public static void Show () { Engine.Record ("ad: Unity Ads video"); }
	}
}
