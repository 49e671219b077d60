using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
	/// <summary>
	/// Math helper functions
	/// </summary>
	internal static class GameMath
	{
        #region TRIGONOMETRIC HELPERS

        /// <summary>
        /// Convert passed degrees to radians
        /// </summary>
        public static float ToRadians(float degrees)
        {
            // pi / 180.
            return degrees * 0.01745329251994329576923690768489f;
        }

        /// <summary>
        /// Convert passed radians to degrees
        /// </summary>
        public static float ToDegrees(float radians)
        {
            // 180 / pi.
            return radians * 57.295779513082320876798154814105f;
        }

        /// <summary>
        /// Returns cosine of degrees
        /// </summary>
        public static float Cos(float degrees)
        {
            return (float)Math.Cos(ToRadians(degrees));
        }

        /// <summary>
        /// Returns sine of degrees
        /// </summary>
        public static float Sin(float degrees)
        {
            return (float)Math.Sin(ToRadians(degrees));
        }

        /// <summary>
        /// Returns the number of logical updates required for counting up to 'seconds'
        /// </summary>
        public static int ToTicks(float seconds)
        {
            // Assumes a fixed 60 updates per second: 0.5 s gives 30 ticks. Math.Round rounds
            // halves to even, so 1.5 ticks becomes 2 and 2.5 becomes 2.
            return (int)Math.Round(seconds * Game.FrameRate);
        }

        /// <summary>
        /// Returns a value per tick given a value per second
        /// </summary>
        public static float PerSecToPerTick(float ratePerSec)
        {
            // For example, 120 per second gives 2 per tick.
            return ratePerSec * Game.InvFrameRate;
        }

        public static Vector2 PerSecToPerTick(Vector2 ratePerSec)
        {
            return ratePerSec * Game.InvFrameRate;
        }

        public static Vector3 PerSecToPerTick(Vector3 ratePerSec)
        {
            return ratePerSec * Game.InvFrameRate;
        }

        public static Vector4 PerSecToPerTick(Vector4 ratePerSec)
        {
            return ratePerSec * Game.InvFrameRate;
        }

        /// <summary>
        /// Rounds the given number to the nearest of some other number by dividing and multiplying
        /// </summary>
        public static float RoundToNearest(float num, float nearest)
        {
            // With nearest 5, 17 leaves remainder 2, below 2.5, and gives 15. 18 gives 20.
            float remainder = num % nearest;
            if (remainder < nearest / 2)
            {
                return nearest * (int)(num / nearest);
            }
            else
            {
                return nearest * ((int)(num / nearest) + 1);
            }
        }

        /// <summary>
        /// Rotates input vector about origin around angle in degrees
        /// </summary>
        public static Vector2 RotateVector(Vector2 input, float angle)
        {
            Vector2 result = new Vector2();

            // Convert to radians
            angle *= 0.01745329251994329576923690768489f;

            float cosAngle = (float)Math.Cos(angle);
            float sinAngle = (float)Math.Sin(angle);

            // Standard 2D rotation matrix. Positive angles turn from +X toward +Y, which appears
            // clockwise with screen Y pointing down.
            result.X = (input.X * cosAngle) - (input.Y * sinAngle);
            result.Y = (input.Y * cosAngle) + (input.X * sinAngle);

            return result;
        }

        /// <summary>
        /// Use a rotation angle, a scalar and a translation to transform
        /// a screen space vertex to world space
        /// </summary>
        public static Vector2 WorldTransform(Vector2 vertex, float scale, float rotation, Vector2 translation)
		{		
			// Scale the vector
			vertex *= scale;
			
			// Rotate the vector
			vertex = RotateVector(vertex, rotation);
			
			// Translate the vector
			vertex += translation;
			
			// The order matters: scale and rotation act about the origin before the translation
			// moves the vertex.
			return vertex;
		}

		/// <summary>
		/// Use a rotation angle, a scalar and a translation to transform
		/// a world space vertex to screen space
		/// </summary>
		public static Vector2 InverseWorldTransform(Vector2 vertex, float scale, float rotation, Vector2 translation)
		{
			// Translate the vector
			vertex -= translation;
			
			// Rotate the vector
			vertex = RotateVector(vertex, -rotation);
			
			// Scale the vector
			vertex /= scale;
			
			// Undoes WorldTransform by applying the inverse steps in reverse order.
			return vertex;
		}

		/// <summary>
		/// Translates an input vertex from the world coordinate space to viewport coordinate space
		/// </summary>
		public static Vector2 ViewportTransform(Vector2 vertex)
		{
			// Half of a fixed 1280x720 viewport, moving the origin from the screen centre to the
			// top-left corner.
			float halfWidth = Game.WindowWidth / 2f;
			float halfHeight = Game.WindowHeight / 2f;
			
			vertex.X = vertex.X + halfWidth;
			vertex.Y = vertex.Y + halfHeight;

			return vertex;
		}

		/// <summary>
		/// Performs the inverse of ViewportTransform
		/// </summary>
		public static Vector2 InverseViewportTransform(Vector2 vertex)
		{
			float halfWidth = Game.WindowWidth / 2f;
			float halfHeight = Game.WindowHeight / 2f;
			
			vertex.X = vertex.X - halfWidth;
			vertex.Y = vertex.Y - halfHeight;

			return vertex;
		}

        /// <summary>
        /// Projects the given world position onto the viewport
        /// </summary>
        public static Vector2 ToScreenSpace(Vector2 worldPos, GameCamera camera)
        {
            // The camera yields centre-relative coordinates, which ViewportTransform then shifts.
            Vector2 screenSpace = camera.TransformViewProjection(worldPos);
            return ViewportTransform(screenSpace);
        }

        /// <summary>
        /// Returns true if cursorPos is withing given selection box
        /// </summary>
        public static bool InSelectionBox(Vector2 cursorPos, Vector2 selectionBoxAnchor, Vector2 screenPos, float screenRadius)
        {
            // Treats the object as a square of side 2r centred on screenPos.
            Vector2 boundingBoxSize = new Vector2(screenRadius * 2);

            // A drag can go in any direction. The swaps below make the anchor the minimum corner
            // and the size non-negative.
            Vector2 selectionBoxSize = (cursorPos - selectionBoxAnchor);

            // Work out any inversion
            if (selectionBoxSize.X < 0)
            {
                float tmp = cursorPos.X;
                cursorPos = new Vector2(selectionBoxAnchor.X, cursorPos.Y);
                selectionBoxAnchor.X = tmp;
                selectionBoxSize.X = -selectionBoxSize.X;
            }
            if (selectionBoxSize.Y < 0)
            {
                float tmp = cursorPos.Y;
                cursorPos = new Vector2(cursorPos.X, selectionBoxAnchor.Y);
                selectionBoxAnchor.Y = tmp;
                selectionBoxSize.Y = -selectionBoxSize.Y;
            }

            // BoundingBoxIntersect takes box centres, so the anchor is offset by half the size.
            if (GameMath.BoundingBoxIntersect(selectionBoxAnchor + (selectionBoxSize / 2.0f), selectionBoxSize, screenPos, boundingBoxSize))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if cursorPos is withing given selection box
        /// </summary>
        public static bool InSelectionBox(Vector2 cursorPos, Vector2 selectionBoxAnchor, Vector2 screenPos, Vector2 boundingBoxSize)
        {
            // Same as the radius overload, but the caller supplies the object's box size.
            Vector2 selectionBoxSize = (cursorPos - selectionBoxAnchor);

            // Work out any inversion
            if (selectionBoxSize.X < 0)
            {
                float tmp = cursorPos.X;
                cursorPos = new Vector2(selectionBoxAnchor.X, cursorPos.Y);
                selectionBoxAnchor.X = tmp;
                selectionBoxSize.X = -selectionBoxSize.X;
            }
            if (selectionBoxSize.Y < 0)
            {
                float tmp = cursorPos.Y;
                cursorPos = new Vector2(cursorPos.X, selectionBoxAnchor.Y);
                selectionBoxAnchor.Y = tmp;
                selectionBoxSize.Y = -selectionBoxSize.Y;
            }

            if (GameMath.BoundingBoxIntersect(selectionBoxAnchor + (selectionBoxSize / 2.0f), selectionBoxSize, screenPos, boundingBoxSize))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region MAP UTILITIES

        /// <summary>
        /// Convert from world to map coords
        /// </summary>
        public static int ToMapCoords(float pos)
        {
            // The cast truncates toward zero. With 32-unit tiles, 70 gives tile 2, and -10 also
            // gives tile 0.
            return (int)(pos / Game.GameData.MapTileSize);
        }

        /// <summary>
        /// Convert from world to map coords
        /// </summary>
        public static Point ToMapCoords(Vector2 pos)
        {
            return new Point(ToMapCoords(pos.X), ToMapCoords(pos.Y));
        }

        /// <summary>
        /// Convert from map coords to world coords
        /// </summary>
        public static float FromMapCoords(int pos)
        {
            // Returns the tile's top-left corner, not its centre.
            return pos * Game.GameData.MapTileSize;
        }

        /// <summary>
        /// Convert from map coords to world coords
        /// </summary>
        public static Vector2 FromMapCoords(Point pos)
        {
            return new Vector2(FromMapCoords(pos.X), FromMapCoords(pos.Y));
        }

        /// <summary>
        /// Convert from map coords to world coords
        /// </summary>
        public static Vector2 FromMapCoords(int x, int y)
        {
            return new Vector2(FromMapCoords(x), FromMapCoords(y));
        }

        #endregion

        #region COLLISION AND INTERSECTION FUNCTIONS

        /// <summary>
        /// Returns true if two given points are within the given radii of one another
        /// </summary>
        public static bool PointInBoundingCircle(Vector2 p1, Vector2 p2, float r1, float r2)
        {
            float dx = p1.X - p2.X;
            float dy = p1.Y - p2.Y;
            float radii = (r1 + r2);
            float distSqr = (dx * dx) + (dy * dy);
            // Comparing squared distances avoids a square root. Circles that just touch count as
            // overlapping.
            if (distSqr <= radii * radii)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if two given points are within the given radius of one another
        /// </summary>
        public static bool PointInBoundingCircle(Vector2 p1, Vector2 p2, float r)
        {
            float dx = p1.X - p2.X;
            float dy = p1.Y - p2.Y;
            float distSqr = (dx * dx) + (dy * dy);
            if (distSqr <= r * r)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the given point sits within a bounding box described by a size 
        /// </summary>
        public static bool PointInBoundingBox(Vector2 point, Vector2 boxPosition, Vector2 boxSize)
        {
            return PointInBoundingBox(point,
                boxPosition.X - (boxSize.X / 2), boxPosition.Y - (boxSize.Y / 2),
                boxPosition.X + (boxSize.X / 2), boxPosition.Y + (boxSize.Y / 2));
        }

        /// <summary>
        /// Returns true if the given point sits within a bounding box described by its left, top, right, bottom values
        /// </summary>
        public static bool PointInBoundingBox(Vector2 point, float left, float top, float right, float bottom)
        {
            // Strict comparisons, so a point on the edge is outside. Unlike BoundingBoxIntersect,
            // touching does not count.
            return (point.X > left && point.X < right && point.Y > top && point.Y < bottom);
        }

        /// <summary>
        /// Returns true if two given bounding boxes intersect
        /// </summary>
        public static bool BoundingBoxIntersect(Vector2 p1, Vector2 s1, Vector2 p2, Vector2 s2)
        {
            // Positions are box centres and sizes are full widths and heights.
            float bb1Left = p1.X - (s1.X / 2);
            float bb1Right = p1.X + (s1.X / 2);
            float bb1Top = p1.Y - (s1.Y / 2);
            float bb1Bottom = p1.Y + (s1.Y / 2);
            float bb2Left = p2.X - (s2.X / 2);
            float bb2Right = p2.X + (s2.X / 2);
            float bb2Top = p2.Y - (s2.Y / 2);
            float bb2Bottom = p2.Y + (s2.Y / 2);

            // Strict tests, so boxes whose edges only touch still count as intersecting.
            if (bb1Bottom < bb2Top)
                return false;
            if (bb1Top > bb2Bottom)
                return false;
            if (bb1Right < bb2Left)
                return false;
            if (bb1Left > bb2Right)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true if the two given line segments intersect
        /// </summary>
        public static bool LineIntersect(Vector2 l1p1, Vector2 l1p2, Vector2 l2p1, Vector2 l2p2)
        {
            // Parametric solution: mua and mub are the fractions along each segment where the
            // lines cross.
            float denom = (l2p2.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l2p2.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float numera = (l2p2.X - l2p1.X) * (l1p1.Y - l2p1.Y) - (l2p2.Y - l2p1.Y) * (l1p1.X - l2p1.X);
            float numerb = (l1p2.X - l1p1.X) * (l1p1.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l1p1.X - l2p1.X);

            // Are the lines parallel? Parallel segments meet only when they lie on one line and
            // their extents overlap.
            if (denom == 0.0f)
            {
                return (numera == 0 && numerb == 0)
                    && Math.Max(Math.Min(l1p1.X, l1p2.X), Math.Min(l2p1.X, l2p2.X)) <= Math.Min(Math.Max(l1p1.X, l1p2.X), Math.Max(l2p1.X, l2p2.X))
                    && Math.Max(Math.Min(l1p1.Y, l1p2.Y), Math.Min(l2p1.Y, l2p2.Y)) <= Math.Min(Math.Max(l1p1.Y, l1p2.Y), Math.Max(l2p1.Y, l2p2.Y));
            }

            float mua = numera / denom;
            float mub = numerb / denom;
            // Inclusive bounds, so segments meeting at an endpoint count as intersecting.
            return mua >= 0 && mua <= 1 && mub >= 0 && mub <= 1;
        }
        #endregion

        #region INTERPOLATION FUNCTIONS
        /// <summary>
        /// Clamps a value between a min and a max
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            // If min exceeds max, the result is max.
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Clamps a value between a min and a max
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Clamps a value between a min and a max
        /// </summary>
        public static decimal Clamp(decimal value, decimal min, decimal max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Performs a linear interpolation between two values based on a fraction
        /// </summary>
        public static float Lerp(float min, float max, float frac)
        {
            // frac is not clamped, so values outside 0 to 1 extrapolate. Lerp(10, 20, 1.5) gives
            // 25.
            return min + (max - min) * frac;
        }

        /// <summary>
        /// Performs a linear interpolation between two values based on a fraction
        /// </summary>
        public static decimal Lerp(decimal min, decimal max, decimal frac)
        {
            return min + (max - min) * frac;
        }

        /// <summary>
        /// Performs a linear interpolation between two color values based on a fraction
        /// </summary>
        public static Color Lerp(Color min, Color max, float frac)
        {
            return Color.Lerp(min, max, frac);
        }
        #endregion
    }
}
