using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

#region HeaderInfo
	/// <name>Next War</name>
	/// <date>4/2/2017</date>
	/// <summary>
	/// An XNA RTS game.
	/// </summary>
#endregion

namespace NextWar
{
	/// <summary>
	/// One moving particle; all rates are per tick and applied once per Update.
	/// </summary>
	public class Particle
	{
		#region Fields
			// References
			private ParticleEmitter parent;

			// Timers
			private int timeLived;
			private int lifetime; // this is in ticks

			// Sim Attributes
			private Vector2 position;
			private Vector2 velocity;
			private float velocityDamping;

			private float rotation;
			private float rotationRate;
			private float rotationRateDamping;

			private float scale;
			private float scaleRate;
			private float scaleRateDamping;

			private Color colour;
			private Color initialColour;
			private Color finalColour;
			private int colourChangeTime; // in ticks
			private int colourChangeDelay; // in ticks
		#endregion

		#region Properties
			internal ParticleEmitter Parent { get { return parent; } }
			internal Vector2 Position { get { return position; } }
			internal float Rotation { get { return rotation; } }
			internal float Scale { get { return scale; } }
			internal Color Colour { get { return colour; } }
		#endregion

		#region Constructors
			// This constructor creates the particle, setting the random value
			// within user defined bounds.
			internal Particle(ParticleEmitter parent)
			{
				timeLived = 0;
				// The parent supplies the particle type and spawn position, so it must not be
				// null.
				this.parent = parent;

				// Put in temporary variable to save space and so all
				// references keep their len-less form.
				ParticleType partType = parent.Type.ParticleType;

				lifetime = GameMath.ToTicks(Rand.GetFloat(partType.LifetimeMin, partType.LifetimeMax));
				// Random offset added to the emitter position at spawn, so later emitter moves do
				// not affect it.
				position = Rand.GetVector(partType.InitialPositionMin, partType.InitialPositionMax) +
												parent.Position;
				velocity = GameMath.PerSecToPerTick(Rand.GetVector(partType.VelocityMin, partType.VelocityMax));
				velocityDamping = Rand.GetFloat(partType.VelocityDampingMin, partType.VelocityDampingMax);

				rotation = Rand.GetFloat(partType.InitialRotationMin, partType.InitialRotationMax);
				rotationRate = GameMath.PerSecToPerTick(Rand.GetFloat(partType.RotationRateMin, partType.RotationRateMax));
				rotationRateDamping = Rand.GetFloat(partType.RotationRateDampingMin, partType.RotationRateDampingMax);

				scale = Rand.GetFloat(partType.InitialScaleMin, partType.InitialScaleMax);
				scaleRate = GameMath.PerSecToPerTick(Rand.GetFloat(partType.ScaleRateMin, partType.ScaleRateMax));
				scaleRateDamping = Rand.GetFloat(partType.ScaleRateDampingMin, partType.ScaleRateDampingMax);

				initialColour = Rand.GetColour(partType.InitialColourMin, partType.InitialColourMax);
				finalColour = Rand.GetColour(partType.FinalColourMin, partType.FinalColourMax);
				colourChangeTime = GameMath.ToTicks(Rand.GetFloat(partType.ColourChangeTimeMin, partType.ColourChangeTimeMax));
				colourChangeDelay = GameMath.ToTicks(Rand.GetFloat(partType.ColourChangeDelayMin, partType.ColourChangeDelayMax));

				colour = initialColour;
			}
		#endregion

		#region Methods
			// Updates sim attributes of the particle.
			internal void Update()
			{
				// Position, rotation and scale each add their rate first and then damp it, so
				// damping affects the next tick.
				timeLived++;
				
				position += velocity;
				velocity *= velocityDamping;
				
				rotation += rotationRate;
				rotationRate *= rotationRateDamping;

				scale += scaleRate;
				scaleRate *= scaleRateDamping;

				// Changing colour
				if (timeLived > colourChangeDelay)
				{
					// Lerp starts at 0 once the delay has passed; at delay 60 and change time 30,
					// tick 75 gives 0.5.
					float lerpAmount = 0.0f;
					// Trying to avoid a divide by zero error. If changeTime is zero,
					// skip to the end colour instantly after the delay.
					if (colourChangeTime == 0)
					{
						lerpAmount = 1.0f;
					}
					else
					{
						// Clamped so the colour holds at the final colour after the change time.
						lerpAmount = GameMath.Clamp((float) (timeLived-colourChangeDelay)/(float) colourChangeTime, 0.0f, 1.0f);
					}

					colour = GameMath.Lerp(initialColour, finalColour, lerpAmount);
				}
			}
			
			// Determines whether a particle has outlived its lifetime.
			internal static bool TimeToDie(Particle p)
			{
				// Strict compare keeps the particle for lifetime plus one ticks.
				return p.timeLived > p.lifetime;
			}
		#endregion
	}
}
