// Stand-in for the Unity engine: every frame lasts 0.02 s.
namespace UnityEngine
{
    public static class Time
    {
        public const float deltaTime = 0.02f;

        // Seconds since the scene started, at the current frame.
        public static float time { get; internal set; }
    }
}
