/*
 * Lists the ad placement kinds. NONE is declared last, so its value is 6.
 */
namespace Advertising
{
	public enum AdType
	{
		BANNER,
		BANNER_BOTTOM,
		BANNER_TOP,
		VIDEO,
		REWARDED_VIDEO,
		INTERSTITIAL,
		NONE
	}
}
