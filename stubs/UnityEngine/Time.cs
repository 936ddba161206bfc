// Stands in for the Unity engine: the clock, advanced by the player loop one fixed frame step at
// a time.
namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float realtimeSinceStartup => unscaledTime;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledDeltaTime = unscaledTime = 0f;
        }
    }
}
