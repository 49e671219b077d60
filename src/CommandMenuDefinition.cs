/*
 * Pure layout data for a command menu, with public setters and no logic: three renderable objects,
 * each kept both as a name string and as a RenderableObject property, plus tooltip fonts and sizes
 * and the offsets for credits, interest and headquarters.
 */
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
	public class CommandMenuDefinition
	{
		#region Data Members
			public string BackgroundRenderableObjectName { get; set; }
			public RenderableObject BackgroundRenderableObject { get; set; }
			public string SelectedRenderableObjectName { get; set; }
			public RenderableObject SelectedRenderableObject { get; set; }
			public string ButtonRenderableObjectName { get; set; }
			public RenderableObject ButtonRenderableObject { get; set; }

			/// <summary>
			/// Only the right tooltip has a position here; the centre tooltip has just a font name
			/// and a size.
			/// </summary>
			public string TooltipCentreFontName { get; set; }
			public Vector2 TooltipCentreSize { get; set; }
			public string TooltipRightFontName { get; set; }
			public Vector2 TooltipRightPos { get; set; }
			public Vector2 TooltipRightSize { get; set; }
			
			public Vector2 CreditsOffset { get; set; }
			public Vector2 InterestOffset { get; set; }
			public Vector2 HeadquartersOffset { get; set; }
    	#endregion
    }
}
