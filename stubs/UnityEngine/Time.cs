// Stands in for the Unity engine: the clock, advanced by the player loop one fixed frame step at
// a time.
namespace UnityEngine
{
    public static class Time
    {
        internal const float fixedDeltaTime = 0.02f;
        internal static float timeScale = 1f;
        internal static float deltaTime;
        internal static float unscaledTime;

        public static float time { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledTime = 0f;
        }
    }
}
