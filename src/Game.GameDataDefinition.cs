/*
 * Builds the game's fixed configuration in code instead of loading it from a file. A GameData
 * object is filled in stages: an object initializer sets names, colours, text and sizes, then
 * separate statements add lists, music playlists, alarm settings and a Sidebar layout. Only then
 * is it stored in the Loader's gameData field. A ScoreScreenDefinition is built last and stored in
 * scoreScreenDefinition. Most values are string names that other code looks up as fonts, sounds,
 * music paths or renderable objects, so a renamed asset must be renamed here too.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        #region Loader class

        private partial class Loader
        {
            /// <summary>
            /// Fills both definitions on each call and replaces any earlier ones; it reads no input
            /// except the Loader member LoadFontName.
            /// </summary>
            private void InitGameDataDefinition()
            {
                // PressStartFont takes its value from LoadFontName, so the loading font and the
                // press-start font stay the same. Every other field here is a literal. The intro
                // and outro strings use four leading spaces to indent each paragraph and "\n\n"
                // between paragraphs. The outro puts seven newlines before its last line, which
                // pushes that line well below the rest. ConstructionTextFonts holds five names in
                // index order 0 to 4, so code that indexes it must stay within that range. Every
                // white colour is written as (1, 1, 1, 1).
                var gameData = new GameData { PressStartFont = LoadFontName, MapTileSize = 64.0f, MapTileEdgeRenderableObjectName = "MapTileEdge", MapTileDiagonalEdgeRenderableObjectName = "MapTileDiagonalEdge", MapTileCornerEdgeRenderableObjectName = "MapTileCornerEdge", MapTileWalkableRenderableObjectName = "MapTileWalkable", MapTileUnwalkableRenderableObjectName = "MapTileUnwalkable", MapTilePathRenderableObjectName = "MapTilePath", FillRenderableObjectName = "GalaxyMapFill", SelectedRenderableObjectName = "SelectedRenderableObject", SelectionRadiusMultiplier = 1.0f, SelectionBoxColour = new Color(0.0f, 0.75f, 0.0f, 1.0f), MaxInterest = 100, InterestCostMult = 100m, ConstructionCommandSetName = "ConstructionCommandSet", TileCommandSetName = "TileCommandSet", ShellMapName = "ShellMap", AButtonRenderableObjectName = "AButton", BButtonRenderableObjectName = "BButton", XButtonRenderableObjectName = "XButton", YButtonRenderableObjectName = "YButton", BackButtonRenderableObjectName = "BackButton", StartButtonRenderableObjectName = "StartButton", LBumperRenderableObjectName = "LBumper", RBumperRenderableObjectName = "RBumper", DPadRenderableObjectName = "DPad", DPadUpRenderableObjectName = "DPadUp", OnScreenInstructionFont = "InterfaceHelpFont", IntroOutroTextFont = "IntroOutroTextFont", IntroOutroTextColour = Color.White, IntroOutroTitleFont = "SkirmishScreenHeading", IntroOutroTitleColour = Color.White, IntroText = "    In 2142, a new technology was developed allowing for faster-than-light travel through the usage of Einstein-Rosen bridges. Armed with this new technology, we spread our influence across the stars, colonising almost a dozen worlds.\n\n" +
                                                                                                "    A mere decade after this initial expansion, we came under sudden attack by an unknown aggressor. Earth was invaded first, and almost immediately fell to the surprise attack. Our leaders were dead before any of the colonies had realised we were under attack. It soon became apparent that the invaders were of extraterrestrial origin; they identified themselves as originating from the Prometheus star system. We named them, simply, \"the Prometheans\".\n\n" +
                                                                                                "    Now, 3 years into the war, Rigel 7 is our last remaining outpost. We are the last free humans in the galaxy, and we are the last beacon of hope for the other colonies.\n\n" +
                                                                                                "    It is up to you to reclaim what is rightfully ours. Fight across the galaxy, General, and drive the aliens back to where they belong! For Earth! And all her colonies!", OutroText = "    After reclaiming their lost worlds one by one, the human empire proceeded to the Promethean home world and executed a devastating counterattack. The attack decimated the Promethean world, reducing its surface to molten slag and rendering the planet uninhabitable. The Promethean race is presumed to be extinct.\n\n" +
                                                                                                                                                                      "    Content with their genocide, the remnants of the human empire turned to rebuilding their shattered civilisation. The galaxy is once again theirs to explore and colonise anew.\n\n\n\n\n\n\n" + "    ...For now.", ConstructionTextFonts = new string[] { "ConstructionFont0", "ConstructionFont1", "ConstructionFont2", "ConstructionFont3", "ConstructionFont4" }, ConstructionTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), MessageTextFont = "MessageFont", MessageTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), CommandMenuConstructionTextFont = "OptionsText", CommandMenuConstructionTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f) };
                // A one-entry list; the value is a content path with a folder prefix, not a bare
                // object name.
                gameData.DefaultCursorPathList = new List<string> { "GalaxyMap/GalaxyMapCursor" };

                // DoomTower appears here and in AllUpgradesBonusNames, so a check against either
                // list will match it.
                gameData.AllTowersBonusNames = new List<string> { "DoomTower", "EMPTower", "PrismTower", "RailTower", "AdvancedLaserTower", "LaserTower" };

                // Nine names; the order is kept as written, and a lookup by name finds an entry
                // wherever it sits.
                gameData.AllUpgradesBonusNames = new List<string> { "AdvancedLasers", "DoomTower", "HeadquartersShield", "ReinforcedConcrete", "DefensiveFortress", "FieldIntensifiers", "BeamRefocusers", "PhaseShifters", "HERounds" };

                // A single track with Loop set and Shuffle cleared, so the same path repeats. The
                // score playlist below is set up the same way.
                gameData.ShellMusicPlaylist = new MusicPlaylist { PathList = new List<string> { "Music/edgen_skyward_battle" }, Shuffle = false, Loop = true };
                // This path is also one of the seven in GameMusicPlaylist, so the same track can
                // play on the score screen and in a match.
                gameData.ScoreMusicPlaylist = new MusicPlaylist { PathList = new List<string> { "Music/edgen_ctw_01" }, Shuffle = false, Loop = true };
                // Seven paths with both Shuffle and Loop set; the list order only matters if
                // Shuffle is turned off.
                gameData.GameMusicPlaylist = new MusicPlaylist { PathList = new List<string> { "Music/Assault", "Music/edgen_ctw_01", "Music/edgen_ctw_04", "Music/edgen_ctw_battle", "Music/edgen_ctw_battle2b", "Music/edgen_skyward_battle", "Music/edgen_dark_armada_hostile_enemy" }, Shuffle = true, Loop = true };
                gameData.AlarmSoundName = "Alarm";
                // A float lower bound on the delay before AlarmSoundName can play again; the code
                // that applies it is not in this method.
                gameData.AlarmMinDelay = 5.0f;

                // Set as its own statement after the initializer, which has the same result as
                // setting it inside it.
                gameData.ShieldRenderableObjectName = "Shield";

                // Each component offset is written as an absolute point minus a base point, so the
                // stored value is relative to that base. The left-side controls subtract (209,
                // 585), which equals LeftOffset. For example, DPadUpOffset is (178 - 209, 599 -
                // 585) = (-31, 14), and LBumperOffset is (174 - 209, 495 - 585) = (-35, -90). The
                // face buttons and RBumper subtract (1096, 571) instead, which is not RightOffset:
                // AButtonOffset is (1103 - 1096, 634 - 571) = (7, 63). If a panel moves, change
                // both the panel offset and the matching base point.
                gameData.Sidebar = new Sidebar { MainFont = "SidebarFont", TimeTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), TimeTextOffset = new Microsoft.Xna.Framework.Vector2 { X = 106.0f, Y = 84.0f }, DescriptionTextFont = "SidebarEnemyDescFont", DescriptionTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), DescriptionTextOffset = new Microsoft.Xna.Framework.Vector2 { X = 212.0f, Y = 110.0f }, PreviewRenderableObjectName = "SidebarPreview", PreviewOffset = new Microsoft.Xna.Framework.Vector2 { X = 132.0f, Y = 141.0f }, LeftRenderableObjectName = "SidebarLeft", LeftOffset = new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, CreditsRenderableObjectName = "SidebarCredits", CreditsOffset = new Microsoft.Xna.Framework.Vector2 { X = 434.0f, Y = 549.0f }, InterestRenderableObjectName = "SidebarInterest", InterestOffset = new Microsoft.Xna.Framework.Vector2 { X = 443.0f, Y = 636.0f }, HeadquartersRenderableObjectName = "SidebarHeadquarters", HeadquartersOffset = new Microsoft.Xna.Framework.Vector2 { X = 434.0f, Y = 493.0f }, CentreRenderableObjectName = "SidebarCentre", CentreOffset = new Microsoft.Xna.Framework.Vector2 { X = 774.0f, Y = 578.0f }, RightRenderableObjectName = "SidebarRight", RightOffset = new Microsoft.Xna.Framework.Vector2 { X = 1101.0f, Y = 581.0f }, CreditsTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), CreditsTextOffset = new Microsoft.Xna.Framework.Vector2 { X = 2.0f, Y = 12.0f }, InterestTextColour = new Color(1.0f, 1.0f, 1.0f, 1.0f), InterestTextOffset = new Microsoft.Xna.Framework.Vector2 { X = 2.0f, Y = 10.0f }, HealthBarRenderableObjectName = "HQHealthBar", HealthBarX1 = -160.0f, HealthBarX2 = 145.0f, HealthBarY = -12.5f, AButtonOffset = new Microsoft.Xna.Framework.Vector2 { X = 1103.0f, Y = 634.0f } - new Microsoft.Xna.Framework.Vector2 { X = 1096.0f, Y = 571.0f }, BButtonOffset = new Microsoft.Xna.Framework.Vector2 { X = 1124.0f, Y = 613.0f } - new Microsoft.Xna.Framework.Vector2 { X = 1096.0f, Y = 571.0f }, XButtonOffset = new Microsoft.Xna.Framework.Vector2 { X = 1082.0f, Y = 613.0f } - new Microsoft.Xna.Framework.Vector2 { X = 1096.0f, Y = 571.0f }, YButtonOffset = new Microsoft.Xna.Framework.Vector2 { X = 1103.0f, Y = 592.0f } - new Microsoft.Xna.Framework.Vector2 { X = 1096.0f, Y = 571.0f }, LBumperOffset = new Microsoft.Xna.Framework.Vector2 { X = 174.0f, Y = 495.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, RBumperOffset = new Microsoft.Xna.Framework.Vector2 { X = 1110.0f, Y = 495.0f } - new Microsoft.Xna.Framework.Vector2 { X = 1096.0f, Y = 571.0f }, BackButtonOffset = new Microsoft.Xna.Framework.Vector2 { X = 291.0f, Y = 606.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, DPadOffset = new Microsoft.Xna.Framework.Vector2 { X = 178.0f, Y = 618.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, DPadUpOffset = new Microsoft.Xna.Framework.Vector2 { X = 178.0f, Y = 599.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, DPadDownOffset = new Microsoft.Xna.Framework.Vector2 { X = 178.0f, Y = 637.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, DPadLeftOffset = new Microsoft.Xna.Framework.Vector2 { X = 160.0f, Y = 618.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f }, DPadRightOffset = new Microsoft.Xna.Framework.Vector2 { X = 197.0f, Y = 618.0f } - new Microsoft.Xna.Framework.Vector2 { X = 209.0f, Y = 585.0f } };

                // Assigned only after the lists, playlists and Sidebar are attached, so the field
                // never holds a half-built object.
                this.gameData = gameData;

                // Font names here include a "ScoreScreen/" folder prefix, unlike the bare font
                // names in GameData. FillRenderableObjectName repeats "GalaxyMapFill" from
                // GameData, so renaming that asset means changing both definitions.
                scoreScreenDefinition = new ScoreScreenDefinition { VictoryTextFont = "ScoreScreen/VictoryTextFont", ScoreHeadingFont = "ScoreScreen/ScoreHeadingFont", ScoreSubHeadingFont = "ScoreScreen/ScoreSubHeadingFont", ScoreSmallHeadingFont = "ScoreScreen/ScoreSmallHeadingFont", ScoreLargeFont = "ScoreScreen/ScoreLargeFont", ScoreMediumFont = "ScoreScreen/ScoreMediumFont", ScoreSmallFont = "ScoreScreen/ScoreSmallFont", TotalScoreFont = "ScoreScreen/TotalScoreFont", BonusFont = "ScoreScreen/BonusFont", FillRenderableObjectName = "GalaxyMapFill", PostGameScreenRenderableObjectName = "EndGameBox", Line1RenderableObjectName = "ScoreScreenLine1", Line2RenderableObjectName = "ScoreScreenLine2", Line3RenderableObjectName = "ScoreScreenLine3", ScoreCountSoundName = "ScoreCount", BonusRevealSoundName = "BonusReveal", InitialSoundName = "Slide", BlipSoundName = "ScoreBlip", TotalRevealSoundName = "TotalReveal" };
            }
        }

        #endregion
    }
}
