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
		/// <name>ParticleType</name>
		/// <project>Next War</project>
		/// <date>3/04/2017</date>
		/// <summary>A ParticleType describes a possible variety for a type of 
		/// particle. Its description includes a uniform data member (RenderableObject)
		/// and plenty of versatile data members that can be set within a range.</summary>
	#endregion
	public class ParticleType : INamedDefinition
	{
		#region Data Members
			/// <summary>
			/// Every Min and Max pair bounds a random value picked once per particle, so equal
			/// bounds give a fixed value.
			/// </summary>
			public string Name { get; set; }
			public RenderableObject RenderableObject { get; set; }
			public string RenderableObjectName { get; set; }
			/// <summary>
			/// Times here are in seconds and rates are per second; the particle converts them to
			/// ticks.
			/// </summary>
			public float LifetimeMin { get; set; }
			public float LifetimeMax { get; set; }

			/// <summary>
			/// Offset from the emitter position, not an absolute position.
			/// </summary>
			public Vector2 InitialPositionMin { get; set; }
			public Vector2 InitialPositionMax { get; set; }
			public Vector2 VelocityMin { get; set; }
			public Vector2 VelocityMax { get; set; }
			/// <summary>
			/// Multiplier applied to velocity every tick: 1 keeps speed, 0.9 keeps 90 percent per
			/// tick, above 1 speeds up.
			/// </summary>
			public float VelocityDampingMin { get; set; }
			public float VelocityDampingMax { get; set; }

			public float InitialRotationMin { get; set; }
			public float InitialRotationMax { get; set; }
			public float RotationRateMin { get; set; }
			public float RotationRateMax { get; set; }
			public float RotationRateDampingMin { get; set; }
			public float RotationRateDampingMax { get; set; }

			public float InitialScaleMin { get; set; }
			public float InitialScaleMax { get; set; }
			public float ScaleRateMin { get; set; }
			public float ScaleRateMax { get; set; }
			public float ScaleRateDampingMin { get; set; }
			public float ScaleRateDampingMax { get; set; }

			/// <summary>
			/// Colour lerps from initial to final over ColourChangeTime after ColourChangeDelay.
			/// </summary>
			public Color InitialColourMin { get; set; }
			public Color InitialColourMax { get; set; }
			public Color FinalColourMin { get; set; }
			public Color FinalColourMax { get; set; }
			public float ColourChangeTimeMin { get; set; }
			public float ColourChangeTimeMax { get; set; }
			public float ColourChangeDelayMin { get; set; }
			public float ColourChangeDelayMax { get; set; }
    	#endregion

		#region Methods
			public ParticleType()
			{
			}
    	#endregion
    }
}
