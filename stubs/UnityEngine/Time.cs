// Stand-in for UnityEngine.Time: the clock that EngineHost advances each frame. Scaled time stops when
// timeScale is 0; unscaled time goes on.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaledTime += dt;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            timeScale = 1f;
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
