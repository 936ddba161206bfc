/*
 * Sends an analytics message recording that an interactive building was opened.
 */
using UnityEngine;

public class AnalyticMessages 
{

    public static void OpenInteractiveBulding(string str)
    {
        UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Open "+str+"} ");
    }


}
