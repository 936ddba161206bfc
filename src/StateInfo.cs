using System;

/// <summary>
/// One combat action: its own priority and, per target action, the priority, transition time and
/// animation cross-fade time of moving there.
/// </summary>
public class StateInfo
{
    public int priority;
    public int[] priorityTrans;
    public float[] speedTrans;
    public float[] speedAnimTrans;

    /// <summary>
    /// Returns 1 when the action has ended and 0 otherwise.
    /// </summary>
    public Func<int> CheckActionEnd;
    public Action ActionStart;

    public StateInfo(int priority)
    {
        this.priority = priority;
    }
}
