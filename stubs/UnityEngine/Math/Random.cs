// Stand-in for UnityEngine.Random (engine stand-in, not Unity).
using System;

namespace UnityEngine
{
    // Pseudo-random numbers from one shared generator.
    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        static readonly object gate = new object();

        // A float in [0, 1], both ends included.
        public static float value
        {
            get
            {
                lock (gate)
                {
                    return generator.Next(0, 0x1000001) / (float)0x1000000;
                }
            }
        }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int in [min, max): max is excluded; min is returned when min equals max.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            lock (gate)
            {
                if (min < max)
                {
                    return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
                }
                // Reversed bounds give a value in (max, min].
                return (int)(min - (long)(generator.NextDouble() * ((long)min - max)));
            }
        }
    }
}
