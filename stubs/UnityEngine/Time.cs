// Stand-in for UnityEngine's Time: game time that steps by Engine.FrameTime each frame, so runs are repeatable (written from the game's calls).
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        // Game time of this frame, scaled by timeScale.
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        // Steps with the frames too (unscaled), not with the wall clock.
        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }
    }
}
