// Stand-in for Unity's Time: a fixed frame step of game time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.step; } }

        public static float time { get { return (float)(Engine.frame * (double)Engine.step); } }
    }
}
