/*
 * Sends play-time milestones and a single manual-session report to UserAnalytics. Start turns
 * LimitTimers into consecutive periods in the static Periods, and Update reports each period once
 * Time.unscaledTime passes its end. The static m_IsInit keeps only the first instance that wakes.
 * A coroutine polls network reachability and, when it is first reachable, sends MANUAL_SESSION
 * plus an EARLY event if that happens within TimeEarlySession seconds, or a LATER event after
 * that. The static flags send each session message at most once per run.
 */
using System.Collections;
using UnityEngine;

public class AnalyticGameTime : MonoBehaviour
{
    /// <summary>
    /// End times in seconds of unscaled play time, expected in increasing order. For example, {60,
    /// 300} gives the periods 0-60 and 60-300.
    /// </summary>
    public float[] LimitTimers;
    public bool ManualSession = true;
    public float TimeBetweenCheck = 1.0F;
    public float TimeEarlySession = 10.0F;

    private class Timers
    {
        public float From;
        public float TO;
        public bool Complete;
    }

    private static Timers[] Periods;
    private int current;

    private static bool m_IsManualSession = false;
    private static bool m_IsInit = false;
    private static bool session = false;
    private static bool earlySession = false;

    private void Awake()
    {
        if (m_IsInit)
		{
            // Removes only this component, not its GameObject.
            Destroy(this);
            return;
        }
        else
            m_IsInit = true;

        // DontDestroyOnLoad applies only to root objects, hence the parent check.
        if (transform.parent == null)
            DontDestroyOnLoad(gameObject);

        if (ManualSession && !m_IsManualSession)
            StartCoroutine(CheckForManualSession());

    }

    /// <summary>
    /// When the network is reachable, sends both session messages and returns true, which ends the
    /// polling coroutine.
    /// </summary>
    private bool Check(bool state)
    {
        var netState = Application.internetReachability;
        if (netState != NetworkReachability.NotReachable)
        {
            SendMessageSession();
            SendEarlyMessageSession(state);
            m_IsManualSession = true;
            return true;
        }
        return false;
    }

    private IEnumerator CheckForManualSession()
    {       
        // The first phase checks every TimeBetweenCheck seconds of unscaled time for
        // TimeEarlySession seconds; the defaults give about ten checks one second apart. The
        // second phase then polls forever and reports LATER.
        float timer = TimeEarlySession;
        float _timeBetween = 0;

        while (timer > 0) 
        {
            if (Check(true))
                yield break;

            _timeBetween = 0;
            while (_timeBetween < TimeBetweenCheck)
			{
                _timeBetween += Time.unscaledDeltaTime;
                yield return null;
            }
            timer -= _timeBetween;
        }

        while (true) 
        {
            if (Check(false))
                yield break;

            _timeBetween = TimeBetweenCheck;
            while (_timeBetween > 0)
            {
                _timeBetween -= Time.unscaledDeltaTime;
                yield return null;
            }
        }
    }

    private void Start()
    {
        // Periods already exist, so count those completed and remove the component if none are
        // left.
        if (Periods != null && Periods.Length > 0)
        {
            for (int i = 0; i < Periods.Length; i++)
                if (Periods[i].Complete)
                    current++;

            if (current >= Periods.Length)
            {
                Destroy(this);
                return;
            }
        }
        else
        {
            if (LimitTimers == null || LimitTimers.Length == 0)
            {
                Destroy(this);
                return;
            }

            Periods = new Timers[LimitTimers.Length];
            // Each period starts where the previous limit ended; the first starts at 0.
            Periods[0] = new Timers() { From = 0, TO = LimitTimers[0] };
            for (int i = 1; i < LimitTimers.Length; i++)
                Periods[i] = new Timers() { From = LimitTimers[i - 1], TO = LimitTimers[i] };
        }
        LimitTimers = null;
    }

    private void SendMessageSession()
	{
        if (!session) 
        {
            session = true;
            string mess = "MANUAL_SESSION";
            UserAnalytics.PushMessageSent(mess);
        }
    }

    private void SendEarlyMessageSession(bool early)
    {
        if (!earlySession) {
            earlySession = true;
            string mess = early ? "MANUAL_SESSION_EARLY" : "MANUAL_SESSION_LATER";
            UserAnalytics.PushMessageSent(mess);
        }
    }

    private void SendMessage(Timers timer)
	{
        string mess = "GAME_TIME_END " + timer.From.ToString("0") + "-" + timer.TO.ToString("0") + " seconds";
        UserAnalytics.PushMessageSent(mess);
	}

    private void Update()
    {
        // Also removes the component once every period has been reported.
        if (current >= Periods.Length)
        {
            Destroy(this);
            return;
        }

        // At most one period completes per frame, so a large time jump reports the periods over
        // several frames.
        if (Time.unscaledTime >= Periods[current].TO)
        {
            Periods[current].Complete = true;
            SendMessage(Periods[current]);
            current++;
        }
    }
}
