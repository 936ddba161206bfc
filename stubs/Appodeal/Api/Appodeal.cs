// Stands in for the Appodeal ad SDK: a test ad network. Initialised types are loaded at once,
// showing runs the callbacks synchronously, nothing is paid.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int NONE = 0;
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int BANNER_TOP = 8;
        public const int REWARDED_VIDEO = 16;

        const int BANNERS = BANNER | BANNER_BOTTOM | BANNER_TOP;

        static int loaded;
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedVideoListener;

        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
            Console.WriteLine("Appodeal: initialize " + adTypes + ", consent " + hasConsent);
            loaded |= adTypes;
            if ((adTypes & BANNERS) != 0)
            {
                loaded |= BANNERS;
            }
            if ((adTypes & INTERSTITIAL) != 0 && interstitialListener != null)
            {
                interstitialListener.onInterstitialLoaded(false);
            }
            if ((adTypes & REWARDED_VIDEO) != 0 && rewardedVideoListener != null)
            {
                rewardedVideoListener.onRewardedVideoLoaded(false);
            }
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return (loaded & adTypes) != 0;
        }

        // A shown ad is cached again at once, so the type stays loaded.
        public static bool show(int adTypes)
        {
            if ((adTypes & INTERSTITIAL & loaded) != 0)
            {
                Console.WriteLine("Appodeal: show interstitial");
                if (interstitialListener != null)
                {
                    interstitialListener.onInterstitialShown();
                    interstitialListener.onInterstitialClosed();
                }
                return true;
            }
            if ((adTypes & REWARDED_VIDEO & loaded) != 0)
            {
                Console.WriteLine("Appodeal: show rewarded video");
                if (rewardedVideoListener != null)
                {
                    rewardedVideoListener.onRewardedVideoShown();
                    // The reward amount and currency are fixed here, whereas the real SDK passes
                    // the ones set up for the placement.
                    rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                    rewardedVideoListener.onRewardedVideoClosed(true);
                }
                return true;
            }
            if ((adTypes & BANNERS & loaded) != 0)
            {
                Console.WriteLine("Appodeal: show banner " + adTypes);
                return true;
            }
            return false;
        }

        public static void hide(int adTypes)
        {
            // This only logs, whereas the real SDK removes a shown banner of the given types.
            Console.WriteLine("Appodeal: hide " + adTypes);
        }
    }
}
