using System;

using Microsoft.Xna.Framework;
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
    /// Responsible for managing a list of particles and the function
    /// to draw those particles.
    /// </summary>
    public class ParticleEngine
    {
		#region Fields
			// References
			private Renderer renderer;
		#endregion

		#region Constructors
			public ParticleEngine(Renderer renderer)
			{
				this.renderer = renderer;
			}
		#endregion

		#region Methods
			// Updates all particles in the list and removes particles that have
			// lived long enough to die.
			public void Update()
			{
				// Update particles and remove dead ones
				foreach (Particle p in Game.MissionState.ParticleList)
				{
					// Particles update before dead ones are removed, so a particle is drawn no
					// later than its last tick.
					p.Update();
				}
				Game.MissionState.ParticleList.RemoveAll(Particle.TimeToDie);
				
				// Update particle emitters and remove dead ones
				foreach (ParticleEmitter pe in Game.MissionState.ParticleEmitterList)
				{
					pe.Update();
				}
				// Dead emitters are removed before emitting, so an emitter never fires past its
				// lifetime.
				Game.MissionState.ParticleEmitterList.RemoveAll(ParticleEmitter.TimeToDie);

				// Check and run emitters.
				foreach (ParticleEmitter pe in Game.MissionState.ParticleEmitterList)
				{
					// Particles made here are not updated until the next tick, so they first show
					// at their spawn state.
					if (pe.TimeToEmit())
					{
						// Release particle(s)
						for (int i = 0; i < pe.EmitSize; i++)
						{
							// Each new particle reads its ranges from the emitter's type when it
							// is made.
							Game.MissionState.ParticleList.Add(new Particle(pe));
						}
						// Reset emit timers
						pe.ResetEmitTimers();
					}
				}
				
			}
			
			// Draws all active particles to the screen.
			public void Draw()
			{
				// Draw particles
				foreach (Particle p in Game.MissionState.ParticleList)
				{
					// Draws every particle at the same depth, ParticleZOffset, with the type's
					// shared renderable object.
					renderer.DrawBuffered(p.Parent.Type.ParticleType.RenderableObject,
						p.Scale, p.Rotation, p.Position, Game.ParticleZOffset, p.Colour, false);
				}
				
			}
		#endregion
	}
}
