/*
 * Stopwatch on Time.time: SetTime stores a mark, and GetdDeltaTime returns the seconds since that
 * mark, or since startup if no mark was set.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public static class TestTimeThisMission
{
    private static float time = 0;

    public static void SetTime()
    {
        time = Time.time;
    }
    public static float GetdDeltaTime()
    {
        return Time.time - time;
    }
}
