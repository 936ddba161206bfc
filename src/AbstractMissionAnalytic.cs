/*
 * Base for mission analytics components. Enabling or disabling the component calls the subclass's
 * Active, which may subscribe to teleport-window events, and every message goes out with the tagM
 * prefix.
 */
using UnityEngine;

/// <summary>
/// Logs the steps of one mission to analytics while enabled; tagM prefixes every message.
/// </summary>
public abstract class AbstractMissionAnalytic : MonoBehaviour
{
    protected string tagM;

    private void OnEnable()
    {
        Active(true);
    }

    private void OnDisable()
    {
        Active(false);
    }

    public abstract void Active(bool state);

    protected virtual void ActiveCallerAnalytic(bool state)
    {
    }

    /// <summary>
    /// Unsubscribing first means repeated calls with true never add the handler twice, and a call
    /// with false only removes it.
    /// </summary>
    protected void ActiveTeleportWindowAnalytic(bool state)
    {
        MissionAnalyticHelper.TeleportWindow -= TeleportWindow;
        if (state)
            MissionAnalyticHelper.TeleportWindow += TeleportWindow;
    }

    private void TeleportWindow(WindowState window, UserAction action)
    {
        Message("Teleport window " + window + ", " + action);
    }

    /// <summary>
    /// In C#, concatenating a null tagM gives the bare message.
    /// </summary>
    protected void Message(string message)
    {
        UserAnalytics.PushMessageSent(tagM + message);
    }
}
