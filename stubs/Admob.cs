// Stand-in for the AdMob plug-in (namespace admob), not the plug-in: no banner or interstitial is ever
// shown, and no interstitial is ever ready.
namespace admob
{
	public enum AdSize
	{
		Banner
	}

	public enum AdPosition
	{
		TOP_CENTER,
		TOP_LEFT
	}

	public class Admob
	{
		static Admob instance;

		public static Admob Instance()
		{
			return instance ?? (instance = new Admob());
		}

		public void initAdmob(string bannerId, string interstitialId)
		{
		}

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
		}

		public void loadInterstitial()
		{
		}

		public bool isInterstitialReady()
		{
			return false;
		}

		public void showInterstitial()
		{
		}
	}
}
