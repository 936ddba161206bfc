using System;
using AppodealAds.Unity.Api;

namespace Advertising
{
    /// <summary>
    /// The ads of AdCernel: the SDK reports results through AdCallbackForAppodeal, possibly off the
    /// main thread; CheckStateAdvert hands them to the caller's callback on the main thread.
    /// The first result of a shown ad counts, later ones are ignored.
    /// </summary>
    public static partial class AdCernel
    {
        public enum AdStateResult
        {
            Finish,
            Skip
        }

        public enum StateAdvert
        {
            Showing,
            Ended
        }

        public struct StateInfo
        {
            public AdType AdvertType;
            public StateAdvert StateAdvert;

            public StateInfo(AdType advertType, StateAdvert stateAdvert)
            {
                AdvertType = advertType;
                StateAdvert = stateAdvert;
            }
        }

        class ShownAd
        {
            public readonly AdType Type;
            public Action<AdStateResult> Callback;
            public bool Active;
            public bool HasResult;
            public AdStateResult Result;

            public ShownAd(AdType type)
            {
                Type = type;
            }
        }

        /// <summary>
        /// An unfinished rewarded video closed this many seconds after its start still counts as
        /// watched.
        /// </summary>
        public const double MinRewardSeconds = 15;

        public static event Action<StateInfo> ChangeState;

        /// <summary>
        /// When the last rewarded video was shown.
        /// </summary>
        public static DateTime m_DateTime;

        static readonly object locker = new object();
        static readonly ShownAd interstitial = new ShownAd(AdType.INTERSTITIAL);
        static readonly ShownAd reward = new ShownAd(AdType.REWARDED_VIDEO);
        static AdCallbackForAppodeal listener;
        static bool initialized;

        static void ResetAds()
        {
            ChangeState = null;
            lock (locker)
            {
                interstitial.Active = reward.Active = false;
                interstitial.Callback = reward.Callback = null;
            }
        }

        public static void InitAd(string appKey, bool hasConsent)
        {
            if (listener == null)
            {
                listener = new AdCallbackForAppodeal();
                Appodeal.setInterstitialCallbacks(listener);
                Appodeal.setRewardedVideoCallbacks(listener);
            }
            Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, hasConsent);
            initialized = true;
        }

        public static bool IsLoadedInterstitial()
        {
            return initialized && Appodeal.isLoaded(Appodeal.INTERSTITIAL);
        }

        public static bool IsLoadedRewardVideo()
        {
            return initialized && Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
        }

        public static bool IsLoadedRewardedVideoOrInterstitial()
        {
            return IsLoadedRewardVideo() || IsLoadedInterstitial();
        }

        public static bool ShowInterstitialWithCallback(Action<AdStateResult> callback)
        {
            return IsLoadedInterstitial() && Show(interstitial, Appodeal.INTERSTITIAL, callback);
        }

        public static bool ShowRewardVideoWithCallback(Action<AdStateResult> callback)
        {
            if (!IsLoadedRewardVideo())
                return false;
            m_DateTime = DateTime.Now;
            return Show(reward, Appodeal.REWARDED_VIDEO, callback);
        }

        static bool Show(ShownAd ad, int appodealType, Action<AdStateResult> callback)
        {
            lock (locker)
            {
                ad.Callback = callback;
                ad.Active = true;
                ad.HasResult = false;
            }
            CallChangeState(ad.Type, StateAdvert.Showing);
            if (Appodeal.show(appodealType))
                return true;
            lock (locker)
            {
                ad.Active = false;
                ad.Callback = null;
            }
            CallChangeState(ad.Type, StateAdvert.Ended);
            return false;
        }

        public static void CallInterstitialCallback(AdStateResult result)
        {
            SetResult(interstitial, result);
        }

        public static void CallRewardCallback(AdStateResult result)
        {
            SetResult(reward, result);
        }

        /// <summary>
        /// For an interstitial whose close the SDK did not report: it counts as shown.
        /// </summary>
        public static void CallInterstitialClosed()
        {
            SetResult(interstitial, AdStateResult.Finish);
            CheckStateAdvert();
        }

        /// <summary>
        /// For a rewarded video whose end the SDK did not report: watched when it stayed open long
        /// enough.
        /// </summary>
        public static void CallRewardClosed()
        {
            SetResult(reward, (DateTime.Now - m_DateTime).TotalSeconds < MinRewardSeconds ? AdStateResult.Skip : AdStateResult.Finish);
            CheckStateAdvert();
        }

        static void SetResult(ShownAd ad, AdStateResult result)
        {
            lock (locker)
            {
                if (!ad.Active || ad.HasResult)
                    return;
                ad.HasResult = true;
                ad.Result = result;
            }
        }

        /// <summary>
        /// Polled every frame on the main thread: ends the shown ads that have a result.
        /// </summary>
        public static void CheckStateAdvert()
        {
            EndIfResult(interstitial);
            EndIfResult(reward);
        }

        static void EndIfResult(ShownAd ad)
        {
            Action<AdStateResult> callback;
            AdStateResult result;
            lock (locker)
            {
                if (!ad.Active || !ad.HasResult)
                    return;
                ad.Active = false;
                callback = ad.Callback;
                ad.Callback = null;
                result = ad.Result;
            }
            CallChangeState(ad.Type, StateAdvert.Ended);
            if (callback != null)
                callback(result);
        }

        static void CallChangeState(AdType type, StateAdvert state)
        {
            if (ChangeState != null)
                ChangeState(new StateInfo(type, state));
        }
    }
}
