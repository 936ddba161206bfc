// Stands in for the Unity engine: random numbers, from one System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>The same draws again, for the tests' new starts (Engine.Reset).</summary>
        internal static void Reset()
        {
            random = new System.Random(0);
        }

        /// <summary>From min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>From min included to max excluded; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        public static float value => (float)random.NextDouble();

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, 2f * Mathf.PI);
                float r = (float)Math.Sqrt(1f - z * z);
                return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0);

        /// <summary>A colour of any hue, saturation and value, opaque.</summary>
        public static Color ColorHSV()
        {
            float h = value * 6f;
            float s = value;
            float v = value;
            int sector = (int)h % 6;
            float f = h - (int)h;
            float p = v * (1f - s);
            float q = v * (1f - s * f);
            float t = v * (1f - s * (1f - f));
            switch (sector)
            {
                case 0: return new Color(v, t, p);
                case 1: return new Color(q, v, p);
                case 2: return new Color(p, v, t);
                case 3: return new Color(p, q, v);
                case 4: return new Color(t, p, v);
                default: return new Color(v, p, q);
            }
        }
    }
}
