// A plain stand-in for the ad SDK, which can't be had here: it prints what was asked and shows no ad.
namespace GssAdSdk
{
	public static class TenlogixAds
	{
		public static void logScreen(string name)
		{
			System.Console.WriteLine("Ads: screen \"" + name + "\" logged");
		}

		public static void getInterestitial(string place)
		{
			System.Console.WriteLine("Ads: interstitial asked for \"" + place + "\"; no ad shown");
		}
	}
}
