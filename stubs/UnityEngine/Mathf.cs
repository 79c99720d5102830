// Stand-in for the Unity engine: float maths.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float Rad2Deg = 180f / System.MathF.PI;

        public static int Min(int a, int b)
        {
            return System.Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return System.MathF.Max(a, b);
        }

        public static float Atan2(float y, float x)
        {
            return System.MathF.Atan2(y, x);
        }
    }
}
