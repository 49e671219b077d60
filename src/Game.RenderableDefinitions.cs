/*
 * Builds the fixed table of sprite settings that the nested Loader class keeps in its
 * renderableDefinitions field. One method allocates a new array and fills it through object
 * initializers. Each entry pairs a Name with a TextureAssetName, a Size and a source and
 * destination Blend factor, and some entries also set a ShaderType. The entries fall into groups
 * marked by the code's own comments, running from menu screens through the combat HUD, map tiles,
 * buildings, command buttons, particles and beams to map previews.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace NextWar
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        private partial class Loader
        {
            /// <summary>
            /// Takes no input and returns nothing. Its only effect is to overwrite
            /// renderableDefinitions with a newly built array, so calling it again discards the
            /// earlier array and any changes made to its elements. It is private, so only Loader
            /// can call it. The entry count equals the number of initializers below, so adding or
            /// removing one shifts the index of every later entry. Any code that reads the array by
            /// position rather than by Name would see that shift.
            /// </summary>
            private void InitRenderableDefinitions()
            {
                // The Blend pair sets how a drawn pixel mixes with what is already on screen.
                // SourceAlpha with InverseSourceAlpha is ordinary alpha blending: a texel of
                // colour 1.0 and alpha 0.25 over a background of 0.4 gives 1.0×0.25 + 0.4×0.75 =
                // 0.55. One with Zero ignores the background and writes the texel unchanged, as
                // the walkable, unwalkable and path tiles do. One with One adds both values, so
                // 0.6 over 0.7 gives 1.3, which a normalized colour target stores as 1.0. The
                // beams, the point and ring particles and the displacement entries use this
                // additive pair.
                this.renderableDefinitions = new RenderableDefinition[]
                {
                    // MainMenu

                    new RenderableDefinition()
                    {
                        // Entries that leave out ShaderType keep the RenderableDefinition default.
                        // The only entries that set it are SelectedRenderableObject, Shield,
                        // HumanHeadquarters through Mega, UpgradeLevel1 to 6, RingParticle, and
                        // the five Displacement entries. Size is either zero on both axes, as
                        // here, or an explicit pair, some of them fractional such as 2.7 or 19.875
                        // by 27.625. Some Names share one TextureAssetName with different
                        // settings: GenericParticle backs six entries, PointParticle three,
                        // GalaxyMap/WhiteBlock three and EMPRing two. Shield and RingParticle
                        // differ only in Name. Each Name appears once in the table.
                        Name = "MainMenuBackground",
                        TextureAssetName = "MainMenuBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "MainMenuLogo",
                        TextureAssetName = "MainMenuLogo",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "MainMenuButton",
                        TextureAssetName = "MainMenuButtonBack",
                        Size = new Vector2(250f, 50f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "MainMenuButtonGlow",
                        TextureAssetName = "MainMenuButtonBackGlow",
                        Size = new Vector2(280f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // IntroOutroScreen;              

                    new RenderableDefinition()
                    {
                        Name = "IntroOutroBack",
                        TextureAssetName = "GalaxyMap/WhiteBlock",
                        Size = new Vector2(1280f, 720f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "IntroOutroOverlay",
                        TextureAssetName = "IntroOutroOverlay",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // SkirmishScreen

                    new RenderableDefinition()
                    {
                        Name = "SkirmishScreenBackground",
                        TextureAssetName = "SkirmishScreenBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SkirmishScreenSelected",
                        TextureAssetName = "SkirmishScreenSelected",
                        Size = new Vector2(250f, 21f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SkirmishScreenArrow",
                        TextureAssetName = "SkirmishScreenArrow",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SkirmishScreenArrowGlow",
                        TextureAssetName = "SkirmishScreenArrowGlow",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // MessageBoxScreen

                    new RenderableDefinition()
                    {
                        Name = "ConfirmDialogBackground",
                        TextureAssetName = "ConfirmBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "MessageBoxBackground",
                        TextureAssetName = "MessageBoxBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ContinueDialogBackground",
                        TextureAssetName = "ContinueDialogBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // OptionsScreen

                    new RenderableDefinition()
                    {
                        Name = "OptionsScreenBackground",
                        TextureAssetName = "OptionsBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "OptionsScreenBlock",
                        TextureAssetName = "OptionsBlock",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "OptionsScreenArrow",
                        TextureAssetName = "OptionsArrow",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // LoadScreen

                    new RenderableDefinition()
                    {
                        Name = "LoadScreenBackground",
                        TextureAssetName = "LoadGameScreen",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "LoadScreenSelected",
                        TextureAssetName = "LoadGameScreenSelected",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // CreditsScreen

                    new RenderableDefinition()
                    {
                        Name = "CreditsScreenBackground",
                        TextureAssetName = "CreditsBackground",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // CombatHUD

                    new RenderableDefinition()
                    {
                        Name = "CommandMenu",
                        TextureAssetName = "CommandMenu",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "CommandMenuSelect",
                        TextureAssetName = "CommandMenuSelect",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "CommandMenuButtonBack",
                        TextureAssetName = "CommandMenuButtonBack",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SelectedRenderableObject",
                        TextureAssetName = "Selection",
                        Size = new Vector2(2.7f, 2.7f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTileEdge",
                        TextureAssetName = "MapTiles/Edge",
                        Size = new Vector2(32f, 32f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTileDiagonalEdge",
                        TextureAssetName = "MapTiles/Diagonal",
                        Size = new Vector2(32f, 32f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTileCornerEdge",
                        TextureAssetName = "MapTiles/Corner",
                        Size = new Vector2(32f, 32f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTileWalkable",
                        TextureAssetName = "MapTiles/Walkable",
                        Size = new Vector2(64f, 64f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.Zero
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTileUnwalkable",
                        TextureAssetName = "MapTiles/Unwalkable",
                        Size = new Vector2(64f, 64f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.Zero
                    },
                    new RenderableDefinition()
                    {
                        Name = "MapTilePath",
                        TextureAssetName = "MapTiles/Path",
                        Size = new Vector2(32f, 32f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.Zero
                    },
                    new RenderableDefinition()
                    {
                        Name = "GenericParticle",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(16f, 16f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Shield",
                        TextureAssetName = "EMPRing",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.MonochromeAdditive
                    },
                    
                    new RenderableDefinition()
                    {
                        Name = "SidebarPreview",
                        TextureAssetName = "Sidebar/Preview",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarLeft",
                        TextureAssetName = "Sidebar/Left",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarCredits",
                        TextureAssetName = "Sidebar/Credits",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarInterest",
                        TextureAssetName = "Sidebar/Interest",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarHeadquarters",
                        TextureAssetName = "Sidebar/Headquarters",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarCentre",
                        TextureAssetName = "Sidebar/Centre",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SidebarRight",
                        TextureAssetName = "Sidebar/Right",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "HQHealthBar",
                        TextureAssetName = "HealthBar",
                        Size = new Vector2(1f, 24f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    new RenderableDefinition()
                    {
                        Name = "AButton",
                        TextureAssetName = "ButtonImages/AButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BButton",
                        TextureAssetName = "ButtonImages/BButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "XButton",
                        TextureAssetName = "ButtonImages/XButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "YButton",
                        TextureAssetName = "ButtonImages/YButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BackButton",
                        TextureAssetName = "ButtonImages/BackButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "StartButton",
                        TextureAssetName = "ButtonImages/StartButton",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "LBumper",
                        TextureAssetName = "ButtonImages/LBumper",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "RBumper",
                        TextureAssetName = "ButtonImages/RBumper",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "DPad",
                        TextureAssetName = "ButtonImages/DPad",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "DPadUp",
                        TextureAssetName = "ButtonImages/DPadUp",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    // GalaxyMapUI

                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage0",
                        TextureAssetName = "GalaxyMap/GalaxyMap0",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage1",
                        TextureAssetName = "GalaxyMap/GalaxyMap1",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage2",
                        TextureAssetName = "GalaxyMap/GalaxyMap2",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage3",
                        TextureAssetName = "GalaxyMap/GalaxyMap3",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage4",
                        TextureAssetName = "GalaxyMap/GalaxyMap4",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage5",
                        TextureAssetName = "GalaxyMap/GalaxyMap5",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapStage6",
                        TextureAssetName = "GalaxyMap/GalaxyMap6",
                        Size = new Vector2(864f, 864f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "FriendlyBlip",
                        TextureAssetName = "GalaxyMap/FriendlyBlip",
                        Size = new Vector2(48f, 48f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "EnemyBlip",
                        TextureAssetName = "GalaxyMap/EnemyBlip",
                        Size = new Vector2(48f, 48f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SelectedBlip",
                        TextureAssetName = "GalaxyMap/SelectedBlip",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GlowBlip",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(128f, 128f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapCursor",
                        TextureAssetName = "GalaxyMap/GalaxyMapCursor",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapRoundedCorner",
                        TextureAssetName = "GalaxyMap/RoundedCorner",
                        Size = new Vector2(32f, 32f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "GalaxyMapFill",
                        TextureAssetName = "GalaxyMap/WhiteBlock",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "QuarterCircle",
                        TextureAssetName = "GalaxyMap/QuarterCircle",
                        Size = new Vector2(56f, 56f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "EndGameBox",
                        TextureAssetName = "ScoreScreen/Box",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ScoreScreenLine1",
                        TextureAssetName = "ScoreScreen/Line1",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ScoreScreenLine2",
                        TextureAssetName = "ScoreScreen/Line2",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ScoreScreenLine3",
                        TextureAssetName = "ScoreScreen/Line3",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    new RenderableDefinition()
                    {
                        Name = "HumanHeadquarters",
                        TextureAssetName = "HQ",
                        Size = new Vector2(256f, 256f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "TechCentre",
                        TextureAssetName = "TechCentre",
                        Size = new Vector2(211.20f, 211.20f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "LaserTower",
                        TextureAssetName = "LaserTower",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "AdvancedLaserTower",
                        TextureAssetName = "AdvLaserTower",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "RailTower",
                        TextureAssetName = "RailTower",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "PrismTower",
                        TextureAssetName = "PrismTower",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "EMPTower",
                        TextureAssetName = "EMPTower",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomTower",
                        TextureAssetName = "DoomTower",
                        Size = new Vector2(160f, 160f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Spinner1",
                        TextureAssetName = "Spinner1",
                        Size = new Vector2(44, 44),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Spinner2",
                        TextureAssetName = "Spinner2",
                        Size = new Vector2(72, 72),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Spinner3",
                        TextureAssetName = "Spinner3",
                        Size = new Vector2(64, 64),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "CompanionSquare",
                        TextureAssetName = "CompanionSquare",
                        Size = new Vector2(64, 64),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Boxy1",
                        TextureAssetName = "Boxy1",
                        Size = new Vector2(56, 56),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Boxy2",
                        TextureAssetName = "Boxy2",
                        Size = new Vector2(62, 62),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Speedy1",
                        TextureAssetName = "Speedy1",
                        Size = new Vector2(56, 56),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Speedy2",
                        TextureAssetName = "Speedy2",
                        Size = new Vector2(56, 56),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Speedy3",
                        TextureAssetName = "Speedy3",
                        Size = new Vector2(70, 70),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "Mega",
                        TextureAssetName = "Mega",
                        Size = new Vector2(66, 66),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "CommandButtonFocus",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(80f, 80f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    new RenderableDefinition()
                    {
                        Name = "BuildHQCommandButton",
                        TextureAssetName = "CommandButtons/BuildHQ",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildTechCentreCommandButton",
                        TextureAssetName = "CommandButtons/BuildTechCentre",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildLaserTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildLaserTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildAdvancedLaserTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildAdvLaserTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildRailTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildRailTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildPrismTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildPrismTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildEMPTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildEMPTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "BuildDoomTowerCommandButton",
                        TextureAssetName = "CommandButtons/BuildDoomTower",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeHeadquartersShieldCommandButton",
                        TextureAssetName = "CommandButtons/HQShield",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeReinforcedConcreteCommandButton",
                        TextureAssetName = "CommandButtons/ReinforcedConcrete",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeDefensiveFortressCommandButton",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeFieldIntensifiersCommandButton",
                        TextureAssetName = "CommandButtons/FieldIntensifiers",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeBeamRefocusersCommandButton",
                        TextureAssetName = "CommandButtons/BeamRefocusers",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradePhaseShiftersCommandButton",
                        TextureAssetName = "CommandButtons/PhaseShifters",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeHERoundsCommandButton",
                        TextureAssetName = "CommandButtons/HERounds",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeInterestCommandButton",
                        TextureAssetName = "CommandButtons/UpgradeInterest",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "StopCommandButton",
                        TextureAssetName = "CommandButtons/Stop",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SellCommandButton",
                        TextureAssetName = "CommandButtons/Sell",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha

                    },
                    new RenderableDefinition()
                    {
                        Name = "RepairCommandButton",
                        TextureAssetName = "CommandButtons/Repair",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SendWaveCommandButton",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade1CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade1",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade2CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade2",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade3CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade3",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade4CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade4",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade5CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade5",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "Upgrade6CommandButton",
                        TextureAssetName = "CommandButtons/Upgrade6",
                        Size = new Vector2(0f, 0f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },

                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel1",
                        TextureAssetName = "Upgrade1",
                        Size = new Vector2(19.875f, 27.625f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome,
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel2",
                        TextureAssetName = "Upgrade2",
                        Size = new Vector2(26.25f, 27.625f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel3",
                        TextureAssetName = "Upgrade3",
                        Size = new Vector2(32.75f, 27.625f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel4",
                        TextureAssetName = "Upgrade4",
                        Size = new Vector2(29.375f, 25.25f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel5",
                        TextureAssetName = "Upgrade5",
                        Size = new Vector2(29.375f, 27.875f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },
                    new RenderableDefinition()
                    {
                        Name = "UpgradeLevel6",
                        TextureAssetName = "Upgrade6",
                        Size = new Vector2(33.875f, 32.75f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha,
                        ShaderType = ShaderTypes.Monochrome
                    },

                    new RenderableDefinition()
                    {
                        Name = "RailgunProjectile",
                        TextureAssetName = "GenericParticle",
                        Size = new Vector2(8f, 8f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "PointParticle",
                        TextureAssetName = "PointParticle",
                        Size = new Vector2(2f, 2f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    new RenderableDefinition()
                    {
                        Name = "FlareParticle",
                        TextureAssetName = "PointParticle",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    new RenderableDefinition()
                    {
                        Name = "LineParticle",
                        TextureAssetName = "GalaxyMap/WhiteBlock",
                        Size = new Vector2(0.1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    new RenderableDefinition()
                    {
                        Name = "RingParticle",
                        TextureAssetName = "EMPRing",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.MonochromeAdditive
                    },
                    new RenderableDefinition()
                    {
                        Name = "DistortRingParticle",
                        TextureAssetName = "DonutDisplacement",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.Displacement
                    },
                    new RenderableDefinition()
                    {
                        Name = "HeatDistortParticle",
                        TextureAssetName = "HeatDistort",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.Displacement
                    },
                    new RenderableDefinition()
                    {
                        Name = "ExplosionParticle1",
                        TextureAssetName = "PointParticle",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomDistort1",
                        TextureAssetName = "energy_01",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.Displacement
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomChargeDistort",
                        TextureAssetName = "DoomChargeDistort",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.Displacement
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomChargeDistortInv",
                        TextureAssetName = "DoomChargeDistortInv",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                        ShaderType = ShaderTypes.Displacement
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomFlare",
                        TextureAssetName = "exlnzflar3",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One,
                    },
                    new RenderableDefinition()
                    {
                        Name = "Laser",
                        TextureAssetName = "Laser",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "PrismLaser",
                        TextureAssetName = "PrismLaser",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    new RenderableDefinition()
                    {
                        Name = "DoomLaser",
                        TextureAssetName = "OrbitalBeamBlue",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.One,
                        DestBlend = Blend.One
                    },
                    // Campaing map previews

                    new RenderableDefinition()
                    {
                        Name = "AlphaCentauriPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_AlphaCentauri",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ArcturusPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Arcturus",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "CapellaPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Capella",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "EpsilonEridaniPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_EpsilonEridani",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "HyperionPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Hyperion",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "ProcyonPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Procyon",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "PrometheusPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Prometheus",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "SolPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Sol",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "TauCetiPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_TauCeti",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "VegaPreview",
                        TextureAssetName = "MapPreviews/CampaignMap_Vega",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    },
                    new RenderableDefinition()
                    {
                        Name = "NatureStripPreview",
                        TextureAssetName = "MapPreviews/Map1",
                        Size = new Vector2(1f, 1f),
                        SrcBlend = Blend.SourceAlpha,
                        DestBlend = Blend.InverseSourceAlpha
                    }

                };
            }
        }
    }
}
