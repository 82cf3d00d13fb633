// Stand-in for Unity's Screen: a phone's portrait screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }
}
