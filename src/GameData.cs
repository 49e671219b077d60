/*
 * Plain data holders for game-wide settings: music playlists, sidebar layout, general visuals and
 * fonts, command sets, map tiles, economy, sounds and intro/outro text. Every property is a public
 * auto-property with no validation. Unset references stay null, numbers and vectors stay zero, and
 * colours keep all-zero components. Many entries come as a name string beside a resolved object
 * such as a RenderableObject, CommandSetDefinition or SoundType. These classes do no lookup
 * between the two, so setting a name alone leaves its object null.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    /// <summary>
    /// Holds track paths with shuffle and loop flags; PathList starts null rather than empty until
    /// something assigns it.
    /// </summary>
    public class MusicPlaylist
    {
        public List<string> PathList { get; set; }
        public bool Shuffle { get; set; }
        public bool Loop { get; set; }
    }

    /// <summary>
    /// Sidebar layout: seven images (Preview, Left, Credits, Interest, Headquarters, Centre,
    /// Right), each stored as a name, a RenderableObject and its own Vector2 offset. It also holds
    /// text fonts, colours and offsets, and the positions of controller button prompts.
    /// </summary>
    public class Sidebar
    {
        public string MainFont { get; set; }
        public Color TimeTextColour { get; set; }
        public Vector2 TimeTextOffset { get; set; }

        public string DescriptionTextFont { get; set; }
        public Color DescriptionTextColour { get; set; }
        public Vector2 DescriptionTextOffset { get; set; }

        public string PreviewRenderableObjectName { get; set; }

        public RenderableObject PreviewRenderableObject { get; set; }
        public Vector2 PreviewOffset { get; set; }

        public string LeftRenderableObjectName { get; set; }

        public RenderableObject LeftRenderableObject { get; set; }
        public Vector2 LeftOffset { get; set; }

        public string CreditsRenderableObjectName { get; set; }

        public RenderableObject CreditsRenderableObject { get; set; }
        public Vector2 CreditsOffset { get; set; }

        public string InterestRenderableObjectName { get; set; }

        public RenderableObject InterestRenderableObject { get; set; }
        public Vector2 InterestOffset { get; set; }

        public string HeadquartersRenderableObjectName { get; set; }

        public RenderableObject HeadquartersRenderableObject { get; set; }
        public Vector2 HeadquartersOffset { get; set; }

        public string CentreRenderableObjectName { get; set; }

        public RenderableObject CentreRenderableObject { get; set; }
        public Vector2 CentreOffset { get; set; }

        public string RightRenderableObjectName { get; set; }

        public RenderableObject RightRenderableObject { get; set; }
        public Vector2 RightOffset { get; set; }

        public Vector2 CreditsTextOffset { get; set; }
        public Color CreditsTextColour { get; set; }

        public Vector2 InterestTextOffset { get; set; }
        public Color InterestTextColour { get; set; }

        public string HealthBarRenderableObjectName { get; set; }

        public RenderableObject HealthBarRenderableObject { get; set; }
        /// <summary>
        /// The health bar has no Vector2 offset like the other parts; it is given as two x
        /// coordinates and one shared y.
        /// </summary>
        public float HealthBarX1 { get; set; }
        public float HealthBarX2 { get; set; }
        public float HealthBarY { get; set; }

        /// <summary>
        /// One Vector2 per controller button; the D-pad has a base offset plus a separate offset
        /// for each of its four directions.
        /// </summary>
        public Vector2 AButtonOffset { get; set; }
        public Vector2 BButtonOffset { get; set; }
        public Vector2 XButtonOffset { get; set; }
        public Vector2 YButtonOffset { get; set; }
        public Vector2 LBumperOffset { get; set; }
        public Vector2 RBumperOffset { get; set; }
        public Vector2 BackButtonOffset { get; set; }

        public Vector2 DPadOffset { get; set; }
        public Vector2 DPadUpOffset { get; set; }
        public Vector2 DPadDownOffset { get; set; }
        public Vector2 DPadLeftOffset { get; set; }
        public Vector2 DPadRightOffset { get; set; }
    }

    /// <summary>
    /// Game-wide settings object; its Sidebar and playlist properties hold nested objects that
    /// start null, like every other reference here.
    /// </summary>
    public class GameData
    {
        public string SelectedRenderableObjectName { get; set; }
        public RenderableObject SelectedRenderableObject { get; set; }

        public string AButtonRenderableObjectName { get; set; }
        public RenderableObject AButtonRenderableObject { get; set; }

        public string BButtonRenderableObjectName { get; set; }
        public RenderableObject BButtonRenderableObject { get; set; }

        public string XButtonRenderableObjectName { get; set; }
        public RenderableObject XButtonRenderableObject { get; set; }

        public string YButtonRenderableObjectName { get; set; }
        public RenderableObject YButtonRenderableObject { get; set; }

        public string BackButtonRenderableObjectName { get; set; }
        public RenderableObject BackButtonRenderableObject { get; set; }

        public string StartButtonRenderableObjectName { get; set; }
        public RenderableObject StartButtonRenderableObject { get; set; }

        public string LBumperRenderableObjectName { get; set; }
        public RenderableObject LBumperRenderableObject { get; set; }

        public string RBumperRenderableObjectName { get; set; }
        public RenderableObject RBumperRenderableObject { get; set; }

        public string DPadRenderableObjectName { get; set; }
        public RenderableObject DPadRenderableObject { get; set; }

        public string DPadUpRenderableObjectName { get; set; }
        public RenderableObject DPadUpRenderableObject { get; set; }

        public string OnScreenInstructionFont { get; set; }

        public float SelectionRadiusMultiplier { get; set; }

        public Color SelectionBoxColour { get; set; }
        /// <summary>
        /// Unlike the other font settings, ConstructionTextFonts is an array of names, so it may
        /// hold several fonts, or be null or empty.
        /// </summary>
        public string[] ConstructionTextFonts { get; set; }
        public Color ConstructionTextColour { get; set; }
        public string CommandMenuConstructionTextFont { get; set; }
        public Color CommandMenuConstructionTextColour { get; set; }
        public string MessageTextFont { get; set; }
        public Color MessageTextColour { get; set; }

        /// <summary>
        /// Each command set is kept as three related properties (its name, its definition and a
        /// built CommandSet instance), and each must be assigned separately.
        /// </summary>
        public string ConstructionCommandSetName { get; set; }
        public CommandSetDefinition ConstructionCommandSetDefinition { get; set; }
        public CommandSet ConstructionCommandSet { get; set; }

        public string TileCommandSetName { get; set; }
        public CommandSetDefinition TileCommandSetDefinition { get; set; }
        public CommandSet TileCommandSet { get; set; }

        public string MapTileEdgeRenderableObjectName { get; set; }
        public RenderableObject MapTileEdgeRenderableObject { get; set; }

        public string MapTileDiagonalEdgeRenderableObjectName { get; set; }
        public RenderableObject MapTileDiagonalEdgeRenderableObject { get; set; }

        public string MapTileCornerEdgeRenderableObjectName { get; set; }
        public RenderableObject MapTileCornerEdgeRenderableObject { get; set; }

        public string MapTileWalkableRenderableObjectName { get; set; }
        public RenderableObject MapTileWalkableRenderableObject { get; set; }

        public string MapTileUnwalkableRenderableObjectName { get; set; }
        public RenderableObject MapTileUnwalkableRenderableObject { get; set; }

        public string MapTilePathRenderableObjectName { get; set; }
        public RenderableObject MapTilePathRenderableObject { get; set; }

        public string FillRenderableObjectName { get; set; }
        public RenderableObject FillRenderableObject { get; set; }

        public string PressStartFont { get; set; }

        public float MapTileSize { get; set; }

        /// <summary>
        /// The shell map is likewise a name beside its MapType, which stays null until assigned.
        /// </summary>
        public string ShellMapName { get; set; }
        public MapType ShellMap { get; set; }

        /// <summary>
        /// MaxInterest is an int, while InterestCostMult is decimal, the same type IBuildable uses
        /// for health and credit draw, which avoids binary rounding of values like 0.1.
        /// </summary>
        public int MaxInterest { get; set; }
        public decimal InterestCostMult { get; set; }
        /// <summary>
        /// These bonus lists hold names only; nothing here resolves them to objects.
        /// </summary>
        public List<string> AllTowersBonusNames { get; set; }
        public List<string> AllUpgradesBonusNames { get; set; }

        public List<string> DefaultCursorPathList { get; set; }

        public MusicPlaylist ShellMusicPlaylist { get; set; }
        public MusicPlaylist ScoreMusicPlaylist { get; set; }
        public MusicPlaylist GameMusicPlaylist { get; set; }

        public string AlarmSoundName { get; set; }
        public SoundType AlarmSound { get; set; }
        public float AlarmMinDelay { get; set; }

        public string ShieldRenderableObjectName { get; set; }
        public RenderableObject ShieldRenderableObject { get; set; }

        public Sidebar Sidebar { get; set; }

        /// <summary>
        /// Intro and outro share one body font and colour and one title font and colour, so
        /// changing either affects both texts.
        /// </summary>
        public string IntroText { get; set; }
        public string OutroText { get; set; }
        public string IntroOutroTextFont { get; set; }
        public Color IntroOutroTextColour { get; set; }
        public string IntroOutroTitleFont { get; set; }
        public Color IntroOutroTitleColour { get; set; }
    }
}
