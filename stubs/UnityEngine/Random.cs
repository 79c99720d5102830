// Stand-in for the Unity engine: the game's random numbers, repeatable after InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));
        }

        // The max excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
