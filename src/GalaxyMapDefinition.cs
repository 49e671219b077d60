/*
 * Holds the galaxy map's configuration as plain settable properties: image, sound and map names
 * with their loaded counterparts, per-system offsets and texts, fonts, colours and layout vectors.
 * No logic runs here, so whatever fills the object decides which values are set. LoadScreen reads
 * only the seven stage images from it, picking one by a save's sector to draw thumbnails.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class GalaxyMapDefinition
    {
        /// <summary>
        /// Each name string here is paired with an object property of the same stem; the class does
        /// not link the two, so whatever fills it must set both.
        /// </summary>
        public string Stage0RenderableObjectName
        { get; set; }

        /// <summary>
        /// LoadScreen.Draw chooses among Stage0 to Stage6 by a save's CampaignState.CurrentSector
        /// (sector 2 picks Stage2) and divides a target size by the object's Size. Every stage a
        /// save can be in must therefore be set before the load screen draws it.
        /// </summary>
        public RenderableObject Stage0RenderableObject
        { get; set; }

        public string Stage1RenderableObjectName
        { get; set; }

        public RenderableObject Stage1RenderableObject
        { get; set; }

        public string Stage2RenderableObjectName
        { get; set; }

        public RenderableObject Stage2RenderableObject
        { get; set; }

        public string Stage3RenderableObjectName
        { get; set; }

        public RenderableObject Stage3RenderableObject
        { get; set; }

        public string Stage4RenderableObjectName
        { get; set; }

        public RenderableObject Stage4RenderableObject
        { get; set; }

        public string Stage5RenderableObjectName
        { get; set; }

        public RenderableObject Stage5RenderableObject
        { get; set; }

        public string Stage6RenderableObjectName
        { get; set; }

        public RenderableObject Stage6RenderableObject
        { get; set; }

        /// <summary>
        /// The enemy, friendly, selected and glow blips, the quarter circle, rounded corner, fill
        /// and cursor all follow the same name-plus-object pairing.
        /// </summary>
        public string EnemySystemBlipName
        { get; set; }
        
        public RenderableObject EnemySystemBlip
        { get; set; }

        public string FriendlySystemBlipName
        { get; set; }

        public RenderableObject FriendlySystemBlip
        { get; set; }

        public string SelectedSystemBlipName
        { get; set; }

        public RenderableObject SelectedSystemBlip
        { get; set; }

        public string GlowBlipName
        { get; set; }

        public RenderableObject GlowBlip
        { get; set; }

        public string QuarterCircleRenderableObjectName
        { get; set; }

        public RenderableObject QuarterCircleRenderableObject
        { get; set; }

        public Vector2 OnScreenInstructionsPos
        { get; set; }

        public string RoundedCornerRenderableObjectName
        { get; set; }

        public RenderableObject RoundedCornerRenderableObject
        { get; set; }

        public string FillRenderableObjectName
        { get; set; }

        public RenderableObject FillRenderableObject
        { get; set; }

        public string CursorRenderableObjectName
        { get; set; }

        public RenderableObject CursorRenderableObject
        { get; set; }

        /// <summary>
        /// Each of the eleven systems from Rigel7 to Sol repeats one pattern of five properties: an
        /// offset, description and stats text, a map name and the MapType it names. Offset,
        /// description and map match arguments of StarSystemType's constructor.
        /// </summary>
        public Vector2 Rigel7Offset
        { get; set; }

        public string Rigel7Description
        { get; set; }

        public string Rigel7Stats
        { get; set; }

        public string Rigel7MapName
        { get; set; }

        public MapType Rigel7Map
        { get; set; }

        public Vector2 CapellaOffset
        { get; set; }

        public string CapellaDescription
        { get; set; }

        public string CapellaStats
        { get; set; }

        public string CapellaMapName
        { get; set; }

        public MapType CapellaMap
        { get; set; }

        public Vector2 ArcturusOffset
        { get; set; }

        public string ArcturusDescription
        { get; set; }

        public string ArcturusStats
        { get; set; }

        public string ArcturusMapName
        { get; set; }

        public MapType ArcturusMap
        { get; set; }

        public Vector2 VegaOffset
        { get; set; }

        public string VegaDescription
        { get; set; }

        public string VegaStats
        { get; set; }

        public string VegaMapName
        { get; set; }

        public MapType VegaMap
        { get; set; }

        public Vector2 HyperionOffset
        { get; set; }

        public string HyperionDescription
        { get; set; }

        public string HyperionStats
        { get; set; }

        public string HyperionMapName
        { get; set; }

        public MapType HyperionMap
        { get; set; }

        public Vector2 TauCetiOffset
        { get; set; }

        public string TauCetiDescription
        { get; set; }

        public string TauCetiStats
        { get; set; }

        public string TauCetiMapName
        { get; set; }

        public MapType TauCetiMap
        { get; set; }

        public Vector2 ProcyonOffset
        { get; set; }

        public string ProcyonDescription
        { get; set; }

        public string ProcyonStats
        { get; set; }

        public string ProcyonMapName
        { get; set; }

        public MapType ProcyonMap
        { get; set; }

        public Vector2 PrometheusOffset
        { get; set; }

        public string PrometheusDescription
        { get; set; }

        public string PrometheusStats
        { get; set; }

        public string PrometheusMapName
        { get; set; }

        public MapType PrometheusMap
        { get; set; }

        public Vector2 EpsilonEridaniOffset
        { get; set; }

        public string EpsilonEridaniDescription
        { get; set; }

        public string EpsilonEridaniStats
        { get; set; }

        public string EpsilonEridaniMapName
        { get; set; }

        public MapType EpsilonEridaniMap
        { get; set; }

        public Vector2 AlphaCentauriOffset
        { get; set; }

        public string AlphaCentauriDescription
        { get; set; }

        public string AlphaCentauriStats
        { get; set; }

        public string AlphaCentauriMapName
        { get; set; }

        public MapType AlphaCentauriMap
        { get; set; }

        public Vector2 SolOffset
        { get; set; }

        public string SolDescription
        { get; set; }

        public string SolStats
        { get; set; }

        public string SolMapName
        { get; set; }

        public MapType SolMap
        { get; set; }

        /// <summary>
        /// The sector switch sound uses the same pairing of a name with a SoundType.
        /// </summary>
        public string SectorSwitchSoundName
        { get; set; }

        public SoundType SectorSwitchSound
        { get; set; }

        /// <summary>
        /// System name text and system info text each get a font name and a colour.
        /// </summary>
        public string SystemFontName
        { get; set; }

        public Color SystemTextColour
        { get; set; }

        public string SystemInfoFontName
        { get; set; }

        public Color SystemInfoTextColour
        { get; set; }

        public Vector2 SystemInfoTextOffset
        { get; set; }

        public Vector2 SystemInfoBoundingBoxSize
        { get; set; }

        /// <summary>
        /// The intro and outro background and overlay are also name-plus-object pairs.
        /// </summary>
        public string IntroOutroBackgroundRenderableObjectName
        { get; set; }

        public RenderableObject IntroOutroBackgroundRenderableObject
        { get; set; }

        public string IntroOutroOverlayRenderableObjectName
        { get; set; }

        public RenderableObject IntroOutroOverlayRenderableObject
        { get; set; }


    }
}
