using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#region HeaderInfo
	/// <name>Next War</name>
	/// <date>4/2/2017</date>
	/// <summary>
	/// An XNA RTS game.
	/// </summary>
#endregion

namespace NextWar
{
	#region HeaderInfo
		/// <name>ParticleEmitterType</name>
		/// <project>Next War</project>
		/// <date>3/05/2017</date>
		/// <summary>Describes a type of particle emitter that emits particles 
		/// of one particle type.</summary>
	#endregion
	public class ParticleEmitterType : INamedDefinition
	{
		#region Data Members
			/// <summary>
			/// Describes one kind of emitter and the ranges its timings are drawn from.
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// ParticleTypeName names the type to load; ParticleType is the resolved object that
			/// emitted particles read.
			/// </summary>
			public ParticleType ParticleType { get; set; }
			public string ParticleTypeName { get; set; }
			/// <summary>
			/// Lifetime and delays are in seconds; the emitter converts them to ticks at 60 per
			/// second.
			/// </summary>
			public float LifetimeMin { get; set; }
			public float LifetimeMax { get; set; }

			public float InitialEmitDelayMin { get; set; }
			public float InitialEmitDelayMax { get; set; }
			public float EmitDelayMin { get; set; }
			public float EmitDelayMax { get; set; }
			/// <summary>
			/// Each burst releases a random count in this range; zero or less releases nothing.
			/// </summary>
			public int EmitSizeMin { get; set; }
			public int EmitSizeMax { get; set; }
    	#endregion

		#region Methods
			public ParticleEmitterType()
			{
			}
    	#endregion
    }
}
