// Part of the plain stand-in for the Unity engine (Unity can't run here): game time, advanced by Host.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            now += deltaTime;
        }

        internal static void Clear() { now = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f; }
    }
}
