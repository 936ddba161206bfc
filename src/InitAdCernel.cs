/*
 * Initializes advertising through AdCernel once the device reports any internet reachability,
 * waiting for the GDPR handler's first consent event when one is assigned. After the first check,
 * reachability is polled every PeriodCheckAccessInternet seconds, and the access flag makes InitAd
 * run again each time the connection comes back after a loss. While the device stays offline, the
 * poll periods add up and show a localized no-internet message every defaultTimeForMessage
 * seconds.
 */
using Advertising;
using UnityEngine;

public class InitAdCernel : MonoBehaviour
{
    public string AppodealKey;
    bool access = false;
    float timerForMessage = 0;
    public float defaultTimeForMessage = 120;
    [SerializeField] HandlerGDPR gdpr;
    public float PeriodCheckAccessInternet = 30;

    private void Awake()
    {
        if (gdpr == null)
        {
            OnActive();
        }
        else
        {
            gdpr.FirstSetGDPR += OnActive;
        }
    }

    private void OnActive()
    {
        AccessInternet();
        // The first repeat comes one period after the immediate call above, and the method is
        // found by this string name.
        InvokeRepeating("AccessInternet", PeriodCheckAccessInternet, PeriodCheckAccessInternet);
    }

    void AccessInternet()
    {
        NetworkReachability state = Application.internetReachability;

        if (!access)
        {
            if (state != NetworkReachability.NotReachable)
            {
                access = true;
                timerForMessage = 0;
                AdCernel.InitAd(AppodealKey, HandlerGDPR.GDPR == 1);
            }
        }
        else
        {
            if (state == NetworkReachability.NotReachable)
            {
                access = false;
            }
        }

        if (state == NetworkReachability.NotReachable)
        {
            timerForMessage += PeriodCheckAccessInternet;
            // The 0.1 margin absorbs float rounding; with the defaults of 30 and 120 the message
            // appears on the fourth offline poll in a row (120.1 >= 120).
            if (timerForMessage + 0.1f >= defaultTimeForMessage)
            {
                timerForMessage = 0;
                if (ControllerMessageForUser.I != null)
                {
                    ControllerMessageForUser.I.SetMessage(StaticData.RUL ? "Невозможно подключиться к Интернету" : "Unable to connect to the internet", TypeMessageForUser.MessageWithIcon);
                }
            }
        }
        else
        {
            timerForMessage = 0;
        }
    }
}
