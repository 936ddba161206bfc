/*
 * Translates Appodeal interstitial and rewarded-video listener events into AdCernel callbacks.
 * Closing an interstitial reports Finish. A rewarded video reports through two independent paths:
 * the finished event and the close event each call CallRewardCallback. Load, show, click and
 * load-failure events are ignored.
 */
using System;

namespace Advertising
{
    /// <summary>
    /// Both interfaces are implemented explicitly, so these handlers can only be reached through an
    /// interface reference.
    /// </summary>
    public class AdCallbackForAppodeal : AppodealAds.Unity.Common.IInterstitialAdListener, AppodealAds.Unity.Common.IRewardedVideoAdListener
    {
        void AppodealAds.Unity.Common.IInterstitialAdListener.onInterstitialClicked() { }

        void AppodealAds.Unity.Common.IInterstitialAdListener.onInterstitialClosed()
        {
            // Only the close event reports, so an interstitial that fails to load produces no
            // callback here.
            AdCernel.CallInterstitialCallback(AdCernel.AdStateResult.Finish);
        }

        void AppodealAds.Unity.Common.IInterstitialAdListener.onInterstitialFailedToLoad() { }

        void AppodealAds.Unity.Common.IInterstitialAdListener.onInterstitialLoaded(bool isPrecache) { }

        void AppodealAds.Unity.Common.IInterstitialAdListener.onInterstitialShown() { }

        void AppodealAds.Unity.Common.IRewardedVideoAdListener.onRewardedVideoClosed(bool finished)
        {
            // Finish is the default, so a close with finished true never reaches the timing check.
            AdCernel.AdStateResult result = AdCernel.AdStateResult.Finish;
            if (!finished)
            {
                // An unfinished video closed MinRewardSeconds or more after AdCernel.m_DateTime
                // still counts as Finish, and only earlier closes count as Skip. DateTime.Now is
                // local time, so a clock change can shift the elapsed seconds.
                if ((DateTime.Now - AdCernel.m_DateTime).TotalSeconds < AdCernel.MinRewardSeconds)
                {
                    result = AdCernel.AdStateResult.Skip;
                }
            }
            AdCernel.CallRewardCallback(result);
        }

        void AppodealAds.Unity.Common.IRewardedVideoAdListener.onRewardedVideoFailedToLoad() { }

        void AppodealAds.Unity.Common.IRewardedVideoAdListener.onRewardedVideoFinished(double amount, string name)
        {
            // The reward amount and name are dropped. Only a fixed Finish result is passed on.
            AdCernel.CallRewardCallback(AdCernel.AdStateResult.Finish);
        }

        void AppodealAds.Unity.Common.IRewardedVideoAdListener.onRewardedVideoLoaded(bool precache) { }

        void AppodealAds.Unity.Common.IRewardedVideoAdListener.onRewardedVideoShown() { }

    }
}
