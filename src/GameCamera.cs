using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
	/// <summary>
	/// Represents the viewpoint from which the game world is rendered.
	/// </summary>
	public class GameCamera
	{
		/// <summary>
		/// Each target (move, rotate, zoom) has its own active flag, goal, speed per second and
		/// mode, so the three can run together and be cancelled separately.
		/// </summary>
		private bool movingTo;
		private Vector2 moveTo;
		private float moveToSpeed;
		private bool moveToExponential;

		private bool rotatingTo;
		private float rotateTo;
		private float rotateToSpeed;
		private bool rotateToExponential;

		private bool zoomingTo;
		private float zoomTo;
		private float zoomToSpeed;
		private bool zoomToExponential;

		/// <summary>
		/// Last tick's position and zoom, kept only so Update can derive the per-tick velocities.
		/// </summary>
		private Vector2 prevPosition;
		private Vector2 velocity;

		private float prevZoom;
		private float zoomVelocity;

		private const float Epsilon = 0.001f;

		/// <summary>
		/// Gets or sets the position of the camera.
		/// </summary>
		public Vector2 Position
		{
			get
			{
				return new Vector2(X, Y);
			}
			set
			{
				X = value.X;
				Y = value.Y;
			}
		}

		public float X { get; set; }
		public float Y { get; set; }

		/// <summary>
		/// Gets or sets the rotation of the camera in radians.
		/// </summary>
		public float Rotation { get; set; }

		/// <summary>
		/// Gets or sets the uniform scale factor of the camera.
		/// Values lower than 1 reduce the viewable size of the world.
		/// </summary>
		public float Zoom { get; set; }

		public bool MovingTo
		{
			get
			{
				return movingTo;
			}
		}

		public Vector2 MoveTo
		{
			get
			{
				return moveTo;
			}
		}

		public float MoveToSpeed
		{
			get
			{
				return moveToSpeed;
			}
		}

		public bool MoveToExponential
		{
			get
			{
				return moveToExponential;
			}
		}

		public bool RotatingTo
		{
			get
			{
				return rotatingTo;
			}
		}

		public float RotateTo
		{
			get
			{
				return rotateTo;
			}
		}

		public float RotateToSpeed
		{
			get
			{
				return rotateToSpeed;
			}
		}

		public bool RotateToExponential
		{
			get
			{
				return rotateToExponential;
			}
		}

		public bool ZoomingTo
		{
			get
			{
				return zoomingTo;
			}
		}

		public float ZoomTo
		{
			get
			{
				return zoomTo;
			}
		}

		public float ZoomToSpeed
		{
			get
			{
				return zoomToSpeed;
			}
		}

		public bool ZoomToExponential
		{
			get
			{
				return zoomToExponential;
			}
		}

		/// <summary>
		/// Change in position over the last Update call, in world units per tick, measured before
		/// this tick's motion is applied.
		/// </summary>
		public Vector2 Velocity
		{
			get
			{
				return velocity;
			}
		}

		public float ZoomVelocity
		{
			get
			{
				return zoomVelocity;
			}
		}

		/// <summary>
		/// Zoom starts at 1 because the transforms divide by it, and a default of zero would give
		/// infinite camera coordinates.
		/// </summary>
		public GameCamera()
		{
			Zoom = 1.0f;
			prevZoom = Zoom;
		}

		/// <summary>
		/// Transforms the supplied position from world coordinates to camera coordinates.
		/// </summary>
		/// <param name="v">The supplied position.</param>
		/// <returns>The transformed position.</returns>
		public Vector2 TransformViewProjection(Vector2 v)
		{
			// The order is translate, rotate by the negative angle, then scale.
			// InverseTransformViewProjection applies the exact opposites in reverse order, so the
			// two round-trip.
			v -= Position;
			v = GameMath.RotateVector(v, -Rotation);
			v /= Zoom;

			return v;
		}

		/// <summary>
		/// Transforms the supplied position from camera coordinates to world coordinates.
		/// </summary>
		/// <param name="v">The supplied position.</param>
		/// <returns>The transformed position.</returns>
		public Vector2 InverseTransformViewProjection(Vector2 v)
		{
			// This undoes TransformViewProjection step by step in reverse order. Reordering either
			// method breaks the round trip whenever Rotation is not zero.
			v *= Zoom;
			v = GameMath.RotateVector(v, Rotation);
			v += Position;

			return v;
		}

		/// <summary>
		/// Moves the camera to the specified position.
		/// </summary>
		/// <param name="position">The new position.</param>
		/// <param name="speed">The speed at which the camera moves.</param>
		/// <param name="exponential">A flag indicating if movement is exponential.</param>
		public void MoveToPosition(Vector2 position, float speed, bool exponential)
		{
			moveTo = position;
			moveToSpeed = speed;
			movingTo = true;
			moveToExponential = exponential;
		}

		public void CancelMoveTo()
		{
			movingTo = false;
		}

		/// <summary>
		/// Rotates the camera to the specified angle.
		/// </summary>
		/// <param name="angle">The new rotation of the camera.</param>
		/// <param name="speed">The speed at which the camera rotates.</param>
		/// <param name="exponential">A flag indicating if movement is exponential.</param>
		public void RotateToAngle(float angle, float speed, bool exponential)
		{
			rotateTo = angle;
			rotateToSpeed = speed;
			rotatingTo = true;
			rotateToExponential = exponential;
		}

		public void CancelRotateTo()
		{
			rotatingTo = false;
		}

		public void ZoomToZ(float zoom, float speed, bool exponential)
		{
			zoomTo = zoom;
			zoomToSpeed = speed;
			zoomingTo = true;
			zoomToExponential = exponential;
		}

		public void CancelZoomTo()
		{
			zoomingTo = false;
		}

		public void Update()
		{
			// Velocities are taken before any target motion this tick, so they reflect the
			// previous tick's movement. That includes changes made directly through Position or
			// Zoom.
			velocity = Position - prevPosition;
			zoomVelocity = Zoom - prevZoom;
			prevPosition = Position;
			prevZoom = Zoom;

			// Speeds are stored per second and converted to per tick. In exponential mode the
			// per-tick value is the fraction of the remaining distance covered each tick.
			float moveSpeedThisTick = GameMath.PerSecToPerTick(moveToSpeed);
			float rotateSpeedThisTick = GameMath.PerSecToPerTick(rotateToSpeed);
			float zoomSpeedThisTick = GameMath.PerSecToPerTick(zoomToSpeed);

			if (movingTo)
			{
				if (!moveToExponential)
				{
					Vector2 offset = moveTo - Position;

					// If a full step would reach or pass the target, the camera snaps to it, so it
					// never overshoots. A zero-length offset also lands here, which avoids
					// normalising a zero vector.
					if (moveSpeedThisTick < offset.Length())
					{
						offset.Normalize();
						Position += offset * moveSpeedThisTick;
					}
					else
					{
						movingTo = false; 
						Position = moveTo;
					}
				}
				else
				{
					Vector2 offset = moveTo - Position;

					// Exponential approach never reaches the target exactly. It stops within
					// Epsilon, which is 0.001. For example, at a fraction of 0.1 per tick, a
					// distance of 100 shrinks to 90, then 81, and so on.
					if (offset.Length() < Epsilon)
					{
						Position = moveTo;
						movingTo = false;
					}
					else
					{
						// A per-tick fraction above 2 makes this diverge, and a fraction between 1
						// and 2 makes it oscillate. Fractions between 0 and 1 settle smoothly.
						Position += offset * moveSpeedThisTick;
					}
				}
			}

			if (rotatingTo)
			{
				if (!rotateToExponential)
				{
					// Rotation moves straight toward the numeric target without wrapping. Going
					// from 0.1 to 6.2 radians sweeps nearly a full turn instead of taking the
					// short way round.
					if (Math.Abs(Rotation - rotateTo) > Math.Abs(rotateSpeedThisTick))
					{
						if (rotateTo < Rotation)
						{
							Rotation -= rotateSpeedThisTick;
						}
						else
						{
							Rotation += rotateSpeedThisTick;
						}
					}
					else
					{
						Rotation = rotateTo;
						rotatingTo = false;
					}
				}
				else
				{
					float offset = rotateTo - Rotation;

					if (Math.Abs(offset) < Epsilon)
					{
						Rotation = rotateTo;
						rotatingTo = false;
					}
					else
					{
						Rotation += offset * rotateSpeedThisTick;
					}
				}
			}

			if (zoomingTo)
			{
				if (!zoomToExponential)
				{
					// Zoom uses the same linear stepping and snapping as rotation. A negative
					// speed would step away from the target, because the direction depends only on
					// which side the target lies.
					if (Math.Abs(Zoom - zoomTo) > Math.Abs(zoomSpeedThisTick))
					{
						if (zoomTo < Zoom)
						{
							Zoom -= zoomSpeedThisTick;
						}
						else
						{
							Zoom += zoomSpeedThisTick;
						}
					}
					else
					{
						Zoom = zoomTo;
						zoomingTo = false;
					}
				}
				else
				{
					float offset = zoomTo - Zoom;

					if (Math.Abs(offset) < Epsilon)
					{
						Zoom = zoomTo;
						zoomingTo = false;
					}
					else
					{
						Zoom += offset * zoomSpeedThisTick;
					}
				}
			}
		}

		private enum MovementType
		{
			Linear,
			Exponential
		}
	}
}
