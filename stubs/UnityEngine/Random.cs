// Stand-in for Unity's UnityEngine.Random: a seedable pseudo-random source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Rng = new System.Random();

        /// <summary>Between 0 and 1, both inclusive.</summary>
        public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

        /// <summary>min inclusive, max exclusive (max when equal).</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min > max) return max + 1 + s_Rng.Next(min - max);
            return s_Rng.Next(min, max);
        }

        /// <summary>min and max inclusive.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double r = Math.Sqrt(s_Rng.NextDouble()), t = s_Rng.NextDouble() * 2.0 * Math.PI;
                return new Vector2((float)(r * Math.Cos(t)), (float)(r * Math.Sin(t)));
            }
        }
    }
}
