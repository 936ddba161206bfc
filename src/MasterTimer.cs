/// <summary>
/// Counts down on scaled game time. Tick reports when the time is up; SetTimerToMax starts again.
/// </summary>
public class MasterTimer
{
    private float timer;
    private float maxTime;
    private float speed;

    public MasterTimer(float startTime, float maxTime, float speed)
    {
        timer = startTime;
        this.maxTime = maxTime;
        this.speed = speed;
    }

    public bool Tick()
    {
        timer -= TimeManager.TimeDeltaTime * speed;
        return timer <= 0f;
    }

    /// <summary>
    /// Tick that starts the next countdown itself when the time is up.
    /// </summary>
    public bool ImprovedTick()
    {
        if (Tick())
        {
            SetTimerToMax();
            return true;
        }
        return false;
    }

    public void SetTimerToMax()
    {
        timer = maxTime;
    }
}
