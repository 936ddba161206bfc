/*
 * Decides when ads are shown and shows them through Advertising.AdCernel. Awake sets the static
 * singleton I, and the static wrappers forward to it only while it exists. Update counts down two
 * timers: a cooldown after each finished or skipped ad, which gates IsCanShow, and a longer random
 * delay that triggers an unprompted ad, reward video first. Every show request stores its callback
 * in the single shared m_CallBack, which OnShowAnyAD invokes with true only on Finish. Focus and
 * ad-state events are tracked so that the matching close call fires two frames after focus returns
 * from an ad.
 */
using System.Collections;
using UnityEngine;

public class AdGenerator : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static AdGenerator I;

    [SerializeField]
    private bool stop;

    /// <summary>
    /// Cooldown in seconds before isCanShow is restored; it counts down only while isCanShow is
    /// false.
    /// </summary>
    private float timer;
    /// <summary>
    /// Seconds left before the next unprompted ad attempt in Update.
    /// </summary>
    private float timerForRandomAD;

    /// <summary>
    /// The float Random.Range includes both ends, and 1 is added to the maximum, so the defaults
    /// give a delay from 180 to 301 seconds.
    /// </summary>
    [SerializeField]
    private float MinTimeRewardVideo = 3 * 60;
    [SerializeField]
    private float MaxTimeRewardVideo = 5 * 60;

    [SerializeField]
    private float MinTimeBetweenAd = 25;
    [SerializeField]
    private float MaxTimeBetweenAd = 30;

    /// <summary>
    /// Cleared when an ad finishes or is skipped, and set again by Update once timer reaches zero.
    /// </summary>
    private bool isCanShow = true;

    /// <summary>
    /// Shared by all show methods: a new request replaces the callback of one still pending, so
    /// only the latest caller hears the result.
    /// </summary>
    private System.Action<bool> m_CallBack;
    /// <summary>
    /// Type of ad last reported by AdCernel.ChangeState; OnChangeFocus uses it to choose which
    /// close call to fire.
    /// </summary>
    private Advertising.AdType m_AdType = Advertising.AdType.NONE;

    /// <summary>
    /// Handle of the pending close coroutine, kept so that at most one runs at a time.
    /// </summary>
    private Coroutine m_CoroutineDeferredClosedAD;
    private YieldInstruction yi = new WaitForEndOfFrame();

    public static bool Can { get { return I != null && I.gameObject != null; } }
    public static bool Static_ShowInterstitial(bool force = false, System.Action<bool> callback = null)
	{
        return Can && I.ShowInterstitial(force, callback);
    }

    public static bool Static_ShowRewardVideo(bool force = false, System.Action<bool> callback = null)
	{
        return Can && I.ShowRewardVideo(force, callback);
    }

    public static bool Static_ShowAnyAD(bool force = false, int what = -1, System.Action<bool> callback = null)
	{
        return Can && I.ShowAnyAD(force, what, callback);
    }

    public bool Stop {
        get {
            return stop;
        }
        set {
            stop = value;
        }
    }

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        timerForRandomAD = UnityEngine.Random.Range(MinTimeRewardVideo, MaxTimeRewardVideo + 1);

        ControllerFocusApplication.ChangeFocus += OnChangeFocus;
        Advertising.AdCernel.ChangeState += OnAdShow;
    }

    private void OnDestroy()
    {
        Advertising.AdCernel.ChangeState -= OnAdShow;
        ControllerFocusApplication.ChangeFocus -= OnChangeFocus;

        isCanShow = true;
        StopAllCoroutines();
    }

    /// <summary>
    /// An Ended state cancels any close call still waiting in DeferredClosedAD.
    /// </summary>
    private void OnAdShow(Advertising.AdCernel.StateInfo stateInfo)
    {
        m_AdType = stateInfo.AdvertType;
        if (stateInfo.StateAdvert == Advertising.AdCernel.StateAdvert.Ended)
            StopDeferredCloseAD();
    }

    private void OnChangeFocus(ControllerFocusApplication.FocusState state, int options)
    {
        // Only a focus return caused by an ad counts. m_AdType is reset to NONE before scheduling,
        // so a repeated focus event schedules nothing more.
        if (state == ControllerFocusApplication.FocusState.Start && options == ControllerFocusApplication.Options.ADSHOW)
        {
            if (m_AdType == Advertising.AdType.REWARDED_VIDEO)
            {
                m_AdType = Advertising.AdType.NONE;
                DeferredCloseAD(Advertising.AdCernel.CallRewardClosed);
            }
            else if (m_AdType == Advertising.AdType.INTERSTITIAL)
            {
                m_AdType = Advertising.AdType.NONE;
                DeferredCloseAD(Advertising.AdCernel.CallInterstitialClosed);
            }
        }
    }

    private void StopDeferredCloseAD()
	{
        if (m_CoroutineDeferredClosedAD != null)
        {
            StopCoroutine(m_CoroutineDeferredClosedAD);
            m_CoroutineDeferredClosedAD = null;
        }
    }

    /// <summary>
    /// Any earlier pending close is dropped first, so only the latest one runs.
    /// </summary>
    void DeferredCloseAD(System.Action act)
	{
        StopDeferredCloseAD();

        m_CoroutineDeferredClosedAD = StartCoroutine(DeferredClosedAD(act)); 
	}

    /// <summary>
    /// Waits for two end-of-frame points before invoking act; OnAdShow can cancel it during that
    /// gap.
    /// </summary>
    IEnumerator DeferredClosedAD(System.Action act)
	{
        yield return yi;
        yield return yi;

        if (act != null)
            act();
    }

    bool IsCanShow { 
        get
		{
            var missionController = MiniKostilMissionController.I;
            bool noMissionController = missionController == null;

            // Equivalent to isCanShow && (no mission controller || missionController.CanAd).
            return isCanShow && noMissionController || isCanShow && !noMissionController && missionController.CanAd;
        }
	}

    /// <summary>
    /// force bypasses the cooldown and the mission gate, but not AdCernel's own result. A refusal
    /// here returns false without calling back, whereas ShowAnyAD calls back with false.
    /// </summary>
    public bool ShowInterstitial(bool force = false, System.Action<bool> callback = null)
	{
        m_CallBack = callback;
        return (IsCanShow || force) && Advertising.AdCernel.ShowInterstitialWithCallback(OnShowAnyAD);
    }

    public bool ShowRewardVideo(bool force = false, System.Action<bool> callback = null)
	{
        m_CallBack = callback;
        return (IsCanShow || force) && Advertising.AdCernel.ShowRewardVideoWithCallback(OnShowAnyAD);
    }

    public bool ShowAnyAD(bool force = false, int what = -1, System.Action<bool> callback = null)
	{
        m_CallBack = callback;

        // The int Random.Range excludes its maximum, so -1 becomes 0 or 1.
        if (what == -1)
            what = UnityEngine.Random.Range(0, 2);

        bool result = IsCanShow || force;
        if (result)
        {
            // 0 prefers an interstitial and falls back to a loaded reward video; any other value
            // prefers the reward video and falls back to an interstitial.
            if (what == 0)
            {
                if (Advertising.AdCernel.IsLoadedInterstitial())
                    result = Advertising.AdCernel.ShowInterstitialWithCallback(OnShowAnyAD);
                else if (Advertising.AdCernel.IsLoadedRewardVideo())
                    result = Advertising.AdCernel.ShowRewardVideoWithCallback(OnShowAnyAD);
                else
                    result = false;  
            }
            else
			{
                if (Advertising.AdCernel.IsLoadedRewardVideo())
                    result = Advertising.AdCernel.ShowRewardVideoWithCallback(OnShowAnyAD);
                else if (Advertising.AdCernel.IsLoadedInterstitial())
                    result = Advertising.AdCernel.ShowInterstitialWithCallback(OnShowAnyAD);
                else
                    result = false;
            }
        }
        // A gate refusal, no loaded ad, or a failed show call all report false to the callback.
        if (!result && m_CallBack != null)
            m_CallBack(false);

        return result;
	}

    private void OnShowAnyAD(Advertising.AdCernel.AdStateResult result)
    {
        // Only Finish or Skip starts the cooldown and draws a new random-ad delay; any other
        // result leaves both timers as they are.
        if (result == Advertising.AdCernel.AdStateResult.Finish || result == Advertising.AdCernel.AdStateResult.Skip)
        {
            isCanShow = false;
            timerForRandomAD = UnityEngine.Random.Range(MinTimeRewardVideo, MaxTimeRewardVideo + 1);
            timer = UnityEngine.Random.Range(MinTimeBetweenAd, MaxTimeBetweenAd + 1);
        }

        if (m_CallBack != null)
            m_CallBack(result == Advertising.AdCernel.AdStateResult.Finish);
    }

    void Update()
    {
        // Runs every frame, even while stop is set.
        Advertising.AdCernel.CheckStateAdvert();

        if (stop)
            return;

        float delta = TimeManager.TimeDeltaTime;

        // The else pairs with the inner if, so the cooldown counts down only while isCanShow is
        // false.
        if (!isCanShow)
            if (timer <= 0)
                isCanShow = true;
			else 
                timer -= delta;

        // A failed attempt retries after 5 seconds. A successful one leaves the timer at or below
        // zero until OnShowAnyAD resets it on Finish or Skip.
        if (timerForRandomAD <= 0)
        {
            if (!ShowAnyAD(false, 1))
                timerForRandomAD = 5;
        }
        else
            timerForRandomAD -= delta;
    }
}
