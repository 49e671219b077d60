using System;
using Microsoft.Xna.Framework;

namespace NextWar
{
    /// <summary>
    /// Adds functionality to vectors for performing methods like Distance and Normalisation
    /// </summary>
    public static class Vector2Extensions
    {
        /// <summary>
        /// Calculates the distance between two vectors
        /// </summary>
        public static float Distance(this Vector2 v, Vector2 x)
        {
            // Forwards to XNA's Vector2.Distance.
            return Vector2.Distance(v, x);
        }

        /// <summary>
        /// Calculates the distance between two vectors without sqrt
        /// </summary>
        public static float DistanceSquared(this Vector2 v, Vector2 x)
        {
            // Prefer this for comparisons: ordering is the same as Distance, without the square
            // root.
            return Vector2.DistanceSquared(v, x);
        }

        /// <summary>
        /// Normalizes the value of the specified vector
        /// </summary>
        public static void Normalize(this Vector2 v)
        {
            v = Vector2.Normalize(v);
        }
    }
}
