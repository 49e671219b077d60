using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    /// <summary>
    /// Performs random number generation
    /// </summary>
    public static class Rand
    {
        /// <summary>
        /// Seeding Random object from this causes lots of sequential objects to get the same seed
        /// </summary>
        private static Random random = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Returns an arbitrary integer
        /// </summary>
        public static int Get()
        {
            // One shared System.Random instance. System.Random is not thread-safe, so calls belong
            // on a single thread.
            return random.Next();
        }

        /// <summary>
        /// Returns an integer on the range [min, max)
        /// </summary>
        public static int Get(int min, int max)
        {
            // max is exclusive. min == max returns min, and min > max throws.
            return random.Next(min, max);
        }

        /// <summary>
        /// Returns a floating point number on the range [0 -> 1)
        /// </summary>
        public static float GetFloat()
        {
            return (float)random.NextDouble();
        }

        /// <summary>
        /// Returns a float on the range [min -> max)
        /// </summary>
        public static float GetFloat(float min, float max)
        {
            // Range 2 to 6 gives a value in [2, 6).
            return (((float)random.NextDouble()) * (max - min)) + min;
        }

        /// <summary>
        /// Returns a vector with components on the range [0 -> 1)
        /// </summary>
        public static Vector2 GetVector()
        {
            return new Vector2(GetFloat(), GetFloat());
        }

        /// <summary>
        /// Returns a vector with components on the range [min -> max)
        /// </summary>
        public static Vector2 GetVector(Vector2 min, Vector2 max)
        {
            return new Vector2(GetFloat(min.X, max.X), GetFloat(min.Y, max.Y));
        }

        /// <summary>
        /// Returns a random colour
        /// </summary>
        public static Color GetColour()
        {
            // The upper bound is exclusive, so each channel is in 0 to 254.
            return new Color((byte)Get(0, byte.MaxValue), (byte)Get(0, byte.MaxValue), (byte)Get(0, byte.MaxValue), (byte)Get(0, byte.MaxValue));
        }

        /// <summary>
        /// Returns a random colour that sits between specific colour bounds
        /// </summary>
        public static Color GetColour(Color min, Color max)
        {
            // Each channel falls in [min, max). Equal bounds give min, and a min above max throws.
            return new Color((byte)Get(min.R, max.R), (byte)Get(min.G, max.G), (byte)Get(min.B, max.B), (byte)Get(min.A, max.A));
        }
    }
}
