// Stand-in for UnityEngine.Random: the engine's random numbers, backed by System.Random (int Range excludes max).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>Reading gives a seed that puts the generator where it is now (it is reseeded with it), so that
        /// saving and later restoring the seed continues the sequence as the engine's state does.</summary>
        public static int seed
        {
            get
            {
                int s = generator.Next();
                generator = new System.Random(s);
                return s;
            }
            set => generator = new System.Random(value);
        }

        /// <summary>A float between min and max.</summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

        /// <summary>An int from min up to max, max excluded; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return generator.Next(min, max);
            if (min > max) return min - generator.Next(0, min - max);
            return min;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double r = System.Math.Sqrt(generator.NextDouble());
                double a = generator.NextDouble() * 2.0 * System.Math.PI;
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3((float)(generator.NextDouble() * 2.0 - 1.0), (float)(generator.NextDouble() * 2.0 - 1.0), (float)(generator.NextDouble() * 2.0 - 1.0));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
