/*
 * Wraps Unity's time values and lays a pause over a chosen time scale.
 */
using UnityEngine;

public static class TimeManager
{
    /// <summary>
    /// Remembered so that unpausing restores it: with scale 0.5, Pause(true) sets 0 and
    /// Pause(false) sets 0.5 again.
    /// </summary>
    private static float scaleTime = 1f;
    private static bool isPause;

    public static float TimeDeltaTime
    {
        get { return Time.deltaTime; }
    }

    public static float UnscaledDeltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    public static float TimeFixedDeltaTime
    {
        get { return Time.fixedDeltaTime; }
    }

    public static float TimeScaleTime
    {
        get { return Time.timeScale; }
    }

    public static float FPS
    {
        // Gives 0 when no time has passed, which avoids dividing by zero.
        get { return Time.unscaledDeltaTime > 0f ? 1f / Time.unscaledDeltaTime : 0f; }
    }

    public static void SetScaleTime(float scale)
    {
        scaleTime = scale;
        // Setting a scale also ends any pause.
        isPause = false;
        Time.timeScale = scale;
    }

    public static void Pause(bool state)
    {
        isPause = state;
        Time.timeScale = isPause ? 0f : scaleTime;
    }
}
