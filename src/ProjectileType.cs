/*
 * Plain settable projectile settings with no logic. They cover a renderable object and its name,
 * speed, turn rate, acceleration, a close-enough distance, a tracking flag, and a persistent
 * particle emitter with its name and spawn delay.
 */
namespace NextWar
{
	public class ProjectileType
	{
		public RenderableObject RenderableObject
		{
			get;
			set;
		}
		public string RenderableObjectName
		{
			get;
			set;
		}
		public float Speed
		{
			get;
			set;
		}
		public float TurnRate
		{
			get;
			set;
		}
		public float Acceleration
		{
			get;
			set;
		}
		public float CloseEnoughDist
		{
			get;
			set;
		}
		public bool Tracking
		{
			get;
			set;
		}
		public ParticleEmitterType PersistentParticleEmitter
		{
			get;
			set;
		}
		public string PersistentParticleEmitterName
		{
			get;
			set;
		}
		public float PersistentParticleEmitterSpawnDelay
		{
			get;
			set;
		}
	}
}
