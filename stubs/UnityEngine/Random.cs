// Stand-in for UnityEngine.Random: Range as Unity defines it (int: max exclusive, float: max inclusive). The
// generator starts from a fixed seed, again at each EngineHost.Reset, so that a run can be repeated.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Unity seeds randomly at startup; this seed never changes.
        /// </summary>
        private const int Seed = 12345;
        private static System.Random generator = new System.Random(Seed);

        static Random()
        {
            EngineHost.OnReset += () => generator = new System.Random(Seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return generator.Next(minInclusive, maxExclusive);
            // Reversed bounds: a value between them, the larger included and the smaller not.
            return generator.Next(maxExclusive + 1, minInclusive + 1);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            double unit = generator.Next() / (double)(int.MaxValue - 1); // 0..1, both included
            return (float)(minInclusive + (maxInclusive - minInclusive) * unit);
        }
    }
}
