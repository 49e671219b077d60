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
	/// Runs on fixed ticks; every time is held in ticks, seconds times 60.
	/// </summary>
	public class ParticleEmitter
	{
		#region Fields
			// References
			private ParticleEmitterType type;
			
			// Timers
			private int initialEmitDelay;
			private int emitDelay;
			private int emitSize;
			private int timeSinceLastEmit;
			private int timeLived;
			private int lifetime;

			// Emission attributes
			private Vector2 position;

		#endregion

		#region Properties
			internal ParticleEmitterType Type { get { return type; } }
			internal int EmitSize { get { return emitSize; } }
			internal Vector2 Position { get { return position; } }

		#endregion

		#region Constructors
			internal ParticleEmitter(ParticleEmitterType type, Vector2 position)
			{
				this.type = type;
				this.position = position;
				// A lifetime of 2.5 seconds becomes 150 ticks.
				lifetime = (int) Math.Round(Rand.GetFloat(type.LifetimeMin, type.LifetimeMax) * Game.FrameRate, 0);

				// Set conditions for emitting
				initialEmitDelay = (int) Math.Round(Rand.GetFloat(type.InitialEmitDelayMin, type.InitialEmitDelayMax) * Game.FrameRate, 0);
				emitDelay = (int) Math.Round(Rand.GetFloat(type.EmitDelayMin, type.EmitDelayMax) * Game.FrameRate, 0);
				emitSize = Rand.Get(type.EmitSizeMin, type.EmitSizeMax);
				// Starting past the delay lets the first burst fire as soon as the initial delay
				// is over.
				timeSinceLastEmit = emitDelay + 1;
				timeLived = 0;
			}
		#endregion

		#region Methods

			// Ticks all timers in the emitter.
			internal void Update()
			{
				// Called once per tick; TimeToEmit compares against these counts.
				timeLived++;
				timeSinceLastEmit++;
			}

			// Checks whether the emitter is ready to emit.
			internal bool TimeToEmit()
			{
				// Return whether the initial delay has elapsed for this emitter and whether the emission
				// delay after the last emission has elapsed.
				return (timeSinceLastEmit > emitDelay && timeLived > initialEmitDelay);
			}

			// Call to reset the emit timer and pick a new emit delay and emit size.
			internal void ResetEmitTimers()
			{
				// A fresh delay and size are drawn for every burst, so bursts vary in timing and
				// count.
				timeSinceLastEmit = 0;
				emitDelay = (int) Math.Round(Rand.GetFloat(type.EmitDelayMin, type.EmitDelayMax) * Game.FrameRate, 0);
				emitSize = Rand.Get(type.EmitSizeMin, type.EmitSizeMax);
			}
			
			// Checks whether the given ParticleEmitter is ready to be deleted, i.e. it has lived out it's full life.
			internal static bool TimeToDie(ParticleEmitter pe)
			{
				// Strict compare lets the emitter live lifetime plus one ticks.
				return pe.timeLived > pe.lifetime;
			}
		#endregion
	}
}
