// Stand-in for Unity's Time (engine not here): the clock that UnityHost.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // fixedDeltaTime becomes the scaled frame delta here; Unity keeps a set step, 0.02 by
            // default.
            deltaTime = fixedDeltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
