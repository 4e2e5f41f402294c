// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network can be reached here, so no ad is
// ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isReady(string zoneId) { return false; }
	}
}
