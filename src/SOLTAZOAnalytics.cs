/*
 * Every task event builds one message in a reused StringBuilder, whose fixed prefix is written
 * once in Awake, and sends it. prevPrms keeps the last event. A task whose last event was START is
 * reported as ABANDONED when a new task starts or when the component is destroyed.
 */
using OnSceneManager;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends one analytics message per task event, in the form "SOLTAZO:{ &lt;name&gt; &lt;state&gt; }"
/// with the default tags.
/// </summary>
public class SOLTAZOAnalytics : MonoBehaviour, ITaskEventsHandler
{
    StringBuilder builder;
    /// <summary>
    /// Length of the prefix; SendMessage truncates the builder back to this after each message, so
    /// the prefix is reused.
    /// </summary>
    int startRemoveIndex;
    TaskParams prevPrms;

    public string MessageTag = "SOLTAZO";
    public string SeparateTag = ":";
    public string LeftSeparateMsg = "{ ";
    public string RightSeparateMsg = " }";
    public string SeparateBetweenMsg = " ";
    public bool AddTypeMission = true;
    public int BeginCapacity = 100;


    void OnStartOptimise()
    {
        builder.Append(MessageTag).Append(SeparateTag).Append(LeftSeparateMsg);
        startRemoveIndex = builder.Length;
    }

    void Awake()
    {
        builder = new StringBuilder(BeginCapacity);
        OnStartOptimise();
    }

    void OnDestroy()
    {
        Check();
    }

    public void OnStart(TaskParams prms)
    {
        InnertHandler(ref prms);
    }

    public void OnFail(TaskParams prms)
    {
        InnertHandler(ref prms);
    }

    public void OnCancel(TaskParams prms)
    {
        InnertHandler(ref prms);
    }

    public void OnComplete(TaskParams prms)
    {
        InnertHandler(ref prms);
    }

    public void OnError(TaskParams prms)
    {
        InnertHandler(ref prms);
    }

    void SendMessage(string nameM, string stateM)
    {
        // The task name is added only when AddTypeMission is set; the state always follows.
        if (AddTypeMission)
            builder.Append(nameM).Append(SeparateBetweenMsg);
        builder.Append(stateM).Append(RightSeparateMsg);

        string message = builder.ToString(0, builder.Length);
        builder.Remove(startRemoveIndex, builder.Length - startRemoveIndex);

        if (string.IsNullOrEmpty(message))
            return;

        UserAnalytics.PushMessageSent(message);
    }

    void Check()
    {
        if (prevPrms.State == TaskDefStates.START)
			SendMessage(prevPrms.Name, TaskDefStates.ABANDONED.ToString());
	}

    void InnertHandler(ref TaskParams prms)
    {
        // Before a new START is recorded, the previous task is reported as abandoned if it never
        // got past START.
        if (prms.State == TaskDefStates.START)
            Check();

        prevPrms = prms;
        SendMessage(prevPrms.Name, TaskParams.GetStateString(prms.State));
	}
}
