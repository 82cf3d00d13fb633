// Stand-in for Unity's Random: one seeded generator for the whole game.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // A float in [0, 1], both ends included.
        public static float value { get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

        // The top is excluded; if max is below min the result lies in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(generator.NextInt64((long)max - min));
            return min - (int)(generator.NextInt64((long)min - max));
        }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
