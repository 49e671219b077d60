/*
 * Builds every game definition and the objects made from them on a background thread, then hands
 * the results to the owning Game. LoadAsync raises a busy flag under a lock and starts a thread
 * that runs LoadProc, while the main thread polls LoadingInProgress and reads LoadStatus for
 * progress text. LoadProc fills the definition arrays through the Init methods. A Linker then
 * indexes those arrays by Name and replaces name references with the objects they denote, and
 * finally the menus, command sets and cursors are created on the parent. The Linker throws
 * DuplicateObjectException when two entries share a Name and MissingObjectException when a
 * non-empty name matches nothing; empty names resolve to null.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        #region Loader class

        private partial class Loader
        {
            /// <summary>
            /// Guards busy, which LoadAsync sets, LoadProc clears as its last step and
            /// LoadingInProgress reads from another thread.
            /// </summary>
            private Object busyMutex = new Object();

            /// <summary>
            /// Progress text written by the loader thread and read by the main thread; it is only
            /// touched through the LoadStatus property, which holds loadStatusMutex.
            /// </summary>
            private String loadStatus;
            /// <summary>
            /// Kept separate from busyMutex, so reading the status text never waits on an access to
            /// the busy flag, and the reverse.
            /// </summary>
            private Object loadStatusMutex = new Object();

            #region Constructors

            /// <summary>
            /// Only stores the owning Game and seeds the status; nothing is loaded until LoadAsync
            /// is called.
            /// </summary>
            public Loader(Game parent)
            {
                this.parent = parent;
                // Starts as an empty string rather than null, so the LoadStatus getter's
                // String.Copy has a value to copy before the first status is set.
                this.loadStatus = "";
            }

            #endregion

            #region Load helpers

            /// <summary>
            /// Builds the eleven star systems on the parent Game from the galaxy map definition's
            /// per-system offsets, descriptions and maps. LoadProc calls it after all linking and
            /// just before creating MainMenu, which receives parent.starSystemTypes, so this has to
            /// run before that constructor.
            /// </summary>
            private void LoadStarSystems()
            {
                // Dereferenced with no null check, so galaxyMapDefinition must already be filled
                // when this runs.
                GalaxyMapDefinition defn = this.galaxyMapDefinition;

                // The array keeps the listed order, and each display name is written here rather
                // than taken from the definition.
                parent.starSystemTypes = new StarSystemType[]
                {
                    new StarSystemType(StarSystem.Rigel7, "Rigel 7", defn.Rigel7Offset, defn.Rigel7Description, 0, defn.Rigel7Map),
                    new StarSystemType(StarSystem.Capella, "Capella", defn.CapellaOffset, defn.CapellaDescription, 1, defn.CapellaMap),
                    new StarSystemType(StarSystem.Arcturus, "Arcturus", defn.ArcturusOffset, defn.ArcturusDescription, 2, defn.ArcturusMap),
                    new StarSystemType(StarSystem.Vega, "Vega", defn.VegaOffset, defn.VegaDescription, 2, defn.VegaMap),
                    new StarSystemType(StarSystem.Hyperion, "Hyperion", defn.HyperionOffset, defn.HyperionDescription, 2, defn.HyperionMap),
                    new StarSystemType(StarSystem.TauCeti, "Tau Ceti", defn.TauCetiOffset, defn.TauCetiDescription, 2, defn.TauCetiMap),
                    new StarSystemType(StarSystem.Procyon, "Procyon", defn.ProcyonOffset, defn.ProcyonDescription, 3, defn.ProcyonMap),
                    new StarSystemType(StarSystem.EpsilonEridani, "Epsilon Eridani", defn.EpsilonEridaniOffset, defn.EpsilonEridaniDescription, 3, defn.EpsilonEridaniMap),
                    new StarSystemType(StarSystem.AlphaCentauri, "Alpha Centauri", defn.AlphaCentauriOffset, defn.AlphaCentauriDescription, 3, defn.AlphaCentauriMap),
                    new StarSystemType(StarSystem.Sol, "Sol (Earth)", defn.SolOffset, defn.SolDescription, 4, defn.SolMap),
                    new StarSystemType(StarSystem.Prometheus, "Prometheus", defn.PrometheusOffset, defn.PrometheusDescription, 5, defn.PrometheusMap),
                };
            }
            
            /// <summary>
            /// Declares the eleven command sets, each with nine named button slots. Every Name must
            /// be unique, because the Linker's GenerateMap throws DuplicateObjectException on a
            /// repeat. Names used elsewhere, such as GameData.ConstructionCommandSetName, must
            /// equal one of these exactly, or GetCommandSetDefinition throws
            /// MissingObjectException. Empty button names mark unused slots, since FindObject
            /// returns null for an empty name instead of throwing.
            /// </summary>
            private void InitCommandSetDefinitions()
            {
                this.commandSetDefinitions = new CommandSetDefinition[]
                {
                    new CommandSetDefinition()
                    {
                        // Lookup key for this set in the Linker's commandSetDefinitions map.
                        Name = "HumanHeadquartersCommandSet",
                        Button1Name = "",
                        Button2Name = "",
                        Button3Name = "",
                        Button4Name = "UpgradeInterestCommandButton",
                        Button5Name = "RepairCommandButton",
                        Button6Name = "",
                        Button7Name = "",
                        Button8Name = "",
                        Button9Name = "",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "TileCommandSet",
                        Button1Name = "BuildLaserTowerCommandButton",
                        Button2Name = "BuildRailTowerCommandButton",
                        Button3Name = "BuildPrismTowerCommandButton",
                        Button4Name = "BuildEMPTowerCommandButton",
                        Button5Name = "",
                        Button6Name = "BuildTechCentreCommandButton",
                        Button7Name = "BuildAdvancedLaserTowerCommandButton",
                        Button8Name = "BuildDoomTowerCommandButton",
                        Button9Name = "",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "TechCentreCommandSet",
                        Button1Name = "UpgradeDoomTowerCommandButton",
                        Button2Name = "UpgradeAdvancedLasersCommandButton",
                        Button3Name = "UpgradeBeamRefocusersCommandButton",
                        Button4Name = "UpgradePhaseShiftersCommandButton",
                        Button5Name = "UpgradeHERoundsCommandButton",
                        Button6Name = "UpgradeFieldIntensifiersCommandButton",
                        Button7Name = "UpgradeHeadquartersShieldCommandButton",
                        Button8Name = "UpgradeReinforcedConcreteCommandButton",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "ConstructionCommandSet",
                        Button1Name = "",
                        Button2Name = "",
                        Button3Name = "",
                        Button4Name = "",
                        Button5Name = "",
                        Button6Name = "",
                        Button7Name = "",
                        Button8Name = "",
                        Button9Name = "StopCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "LaserTowerCommandSet",
                        Button1Name = "",
                        Button2Name = "UpgradeLaserTower1CommandButton",
                        Button3Name = "UpgradeLaserTower2CommandButton",
                        Button4Name = "UpgradeLaserTower3CommandButton",
                        Button5Name = "UpgradeLaserTower4CommandButton",
                        Button6Name = "UpgradeLaserTower5CommandButton",
                        Button7Name = "UpgradeLaserTower6CommandButton",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "AdvLaserTowerCommandSet",
                        Button1Name = "",
                        Button2Name = "UpgradeAdvLaserTower1CommandButton",
                        Button3Name = "UpgradeAdvLaserTower2CommandButton",
                        Button4Name = "UpgradeAdvLaserTower3CommandButton",
                        Button5Name = "UpgradeAdvLaserTower4CommandButton",
                        Button6Name = "UpgradeAdvLaserTower5CommandButton",
                        Button7Name = "UpgradeAdvLaserTower6CommandButton",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "RailTowerCommandSet",
                        Button1Name = "",
                        Button2Name = "UpgradeRailTower1CommandButton",
                        Button3Name = "UpgradeRailTower2CommandButton",
                        Button4Name = "UpgradeRailTower3CommandButton",
                        Button5Name = "UpgradeRailTower4CommandButton",
                        Button6Name = "UpgradeRailTower5CommandButton",
                        Button7Name = "UpgradeRailTower6CommandButton",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "PrismTowerCommandSet",
                        Button1Name = "",
                        Button2Name = "UpgradePrismTower1CommandButton",
                        Button3Name = "UpgradePrismTower2CommandButton",
                        Button4Name = "UpgradePrismTower3CommandButton",
                        Button5Name = "UpgradePrismTower4CommandButton",
                        Button6Name = "UpgradePrismTower5CommandButton",
                        Button7Name = "UpgradePrismTower6CommandButton",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "DoomTowerCommandSet",
                        Button1Name = "",
                        Button2Name = "UpgradeDoomTower1CommandButton",
                        Button3Name = "UpgradeDoomTower2CommandButton",
                        Button4Name = "UpgradeDoomTower3CommandButton",
                        Button5Name = "UpgradeDoomTower4CommandButton",
                        Button6Name = "UpgradeDoomTower5CommandButton",
                        Button7Name = "UpgradeDoomTower6CommandButton",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "TowerCommandSet",
                        Button1Name = "",
                        Button2Name = "",
                        Button3Name = "",
                        Button4Name = "",
                        Button5Name = "",
                        Button6Name = "",
                        Button7Name = "",
                        Button8Name = "",
                        Button9Name = "SellCommandButton",
                    },
                    new CommandSetDefinition()
                    {
                        Name = "EmptyCommandSet",
                        Button1Name = "",
                        Button2Name = "",
                        Button3Name = "",
                        Button4Name = "",
                        Button5Name = "",
                        Button6Name = "",
                        Button7Name = "",
                        Button8Name = "",
                        Button9Name = "",
                    },
                };
            }

            #endregion

            #region Loading procedures

            /// <summary>
            /// Body of the loader thread. The steps must run in this order. The Init methods create
            /// the arrays that the Linker constructor and Link methods read. Linking fills the
            /// references that the menus and command sets below depend on. Busy is cleared last, so
            /// the main thread never sees loading as finished while fields are still being written.
            /// If any step throws, the method exits before clearing busy, and LoadingInProgress
            /// keeps returning true.
            /// </summary>
            private void LoadProc()
            {
                // Pins the loader thread to hardware thread 5. This call exists only in the Xbox
                // 360 build of the XNA Framework; elsewhere the ThreadAffinity stand-in ignores it.
                System.Threading.Thread.CurrentThread.SetProcessorAffinity(5);

                // Set through the property, so the main thread's reads of the text are
                // synchronized.
                this.LoadStatus = "Loading definitions...";

                // These steps create the definition arrays the Linker reads;
                // InitCommandSetDefinitions and InitSoundDefinitions, for example, each replace
                // their array wholesale.
                this.InitRenderableDefinitions();
                this.InitSoundDefinitions();
                this.InitMapDefinitions();
                this.InitGameDataDefinition();
                this.InitButtonDefinitions();
                this.InitMainMenuDefinition();
                this.InitCommandMenuDefinition();
                this.InitStructureTypes();
                this.InitUnitTypes();
                this.InitCommandSetDefinitions();
                this.InitCommandButtonDefinitions();
                this.InitUpgradeTypes();
                this.InitParticleTypes();
                this.InitParticleEmitterTypes();

                // Published to the static Game.GameData before linking; the command sets and
                // sidebar offsets below are read and written through this static.
                Game.GameData = this.gameData;

                // Set before the Linker constructor, which posts its own texture and sound stages
                // and then returns to this same text.
                this.LoadStatus = "Loading...";

                // Constructing the Linker already creates every RenderableObject and SoundType and
                // indexes all other definitions by name.
                Linker l = new Linker(this);

                // Resolves names inside gameData, including the construction and tile command set
                // definitions used when the CommandSets are created further down.
                l.LinkGameData();
                // The returned map types go to both MainMenu and InGameMenu.
                MapType[] mapTypes = l.LinkMaps();
                l.LinkButtons();
                l.LinkMainMenu();
                l.LinkCommandMenu();
                l.LinkParticles();
                l.LinkParticleEmitters();
                l.LinkUnits();
                l.LinkStructures();
                l.LinkCommandSets();
                l.LinkCommandButtons();
                l.LinkUpgrades();
                l.LinkScoreScreen();

                // Runs after linking; its result, parent.starSystemTypes, is passed to MainMenu
                // just below.
                this.LoadStarSystems();

                // A new campaign state is created every time this method runs.
                Game.CampaignState = new CampaignState();

                // Built after LinkMainMenu and LoadStarSystems, so it receives linked definitions
                // and the filled star system array.
                this.parent.mainMenu = new MainMenu
                    (
                        this.parent.renderer,
                        this.parent.soundManager,
                        this.parent.inputManager,
                        this.mainMenuDefinition,
                        this.mainMenuTrialDefinition,
                        this.skirmishScreenDefinition,
                        this.galaxyMapDefinition,
                        this.optionsScreenDefinition,
                        this.loadScreenDefinition,
                        this.saveScreenDefinition,
                        this.creditsScreenDefinition,
                        this.confirmDialogDefinition,
                        this.messageBoxDefinition,
                        this.continueDialogDefinition,
                        this.parent.starSystemTypes,
                        mapTypes,
                        this.parent,
                        this.confirmDialogDefinition
                    );

                // Handlers are attached on the loader thread before busy is cleared, so once
                // LoadingInProgress returns false the menu already raises its events into the
                // Game's handlers.
                this.parent.mainMenu.NewCampaignEvent += this.parent.MainMenuNewCampaignEvent;
                this.parent.mainMenu.NewSkirmishEvent += this.parent.MainMenuNewSkirmishEvent;
                this.parent.mainMenu.LoadEvent += this.parent.MainMenuLoadEvent;
                this.parent.mainMenu.OptionsChangedEvent += this.parent.MainMenuOptionsChangedEvent;

                // Shares the options, load, save, confirm and message box definitions with the
                // main menu and receives the same map types array.
                this.parent.inGameMenu = new InGameMenu
                    (
                        this.parent.renderer,
                        this.parent.soundManager,
                        this.parent.inputManager,
                        this.inGameMenuDefinition,
                        this.inGameMenuTrialDefinition,
                        this.optionsScreenDefinition,
                        this.galaxyMapDefinition,
                        this.loadScreenDefinition,
                        this.saveScreenDefinition,
                        this.confirmDialogDefinition,
                        this.messageBoxDefinition,
                        mapTypes
                    );

                // Like the main menu events, these are wired before loading reports completion.
                this.parent.inGameMenu.SaveEvent += this.parent.SaveScreenSaveEvent;
                this.parent.inGameMenu.LoadEvent += this.parent.InGameMenuLoadEvent;
                this.parent.inGameMenu.ResumeEvent += this.parent.InGameMenuResumeEvent;
                this.parent.inGameMenu.SurrenderEvent += this.parent.InGameMenuSurrenderEvent;

                // Of the menus built here, only the command menu takes the Game itself as its
                // first argument.
                this.parent.commandMenu = new CommandMenu(this.parent, this.parent.renderer, this.parent.soundManager, this.parent.inputManager, this.commandMenuDefinition);
                // Uses scoreScreenDefinition, whose fonts, renderables and sounds LinkScoreScreen
                // resolved.
                this.parent.scoreScreen = new ScoreScreen(this.parent.renderer, this.parent.soundManager, this.parent.inputManager, this.scoreScreenDefinition);
                this.parent.scoreScreen.OKEvent += this.parent.ScoreScreenOKEvent;

                // Adds the Game's ten instruction objects to the static list in this order. The
                // list is appended to, not replaced, so any entries already in it stay.
                Game.OnScreenInstructions.Add(this.parent.buildInstruction);
                Game.OnScreenInstructions.Add(this.parent.selectInstruction);
                Game.OnScreenInstructions.Add(this.parent.deselectInstruction);
                Game.OnScreenInstructions.Add(this.parent.commandInstruction);
                Game.OnScreenInstructions.Add(this.parent.addSelectionInstruction);
                Game.OnScreenInstructions.Add(this.parent.removeSelectionInstruction);
                Game.OnScreenInstructions.Add(this.parent.jumpHQInstruction);
                Game.OnScreenInstructions.Add(this.parent.jumpTechCentreInstruction);
                Game.OnScreenInstructions.Add(this.parent.jumpSelectedInstruction);
                Game.OnScreenInstructions.Add(this.parent.sendWaveInstruction);

                // Both definitions were resolved by LinkGameData from names in game data. If
                // either name was empty, FindObject returned null, and that null is what reaches
                // the CommandSet constructor here.
                Game.GameData.ConstructionCommandSet = new CommandSet(this.parent.renderer, this.parent.soundManager, this.parent.inputManager, Game.GameData.ConstructionCommandSetDefinition);
                Game.GameData.TileCommandSet = new CommandSet(this.parent.renderer, this.parent.soundManager, this.parent.inputManager, Game.GameData.TileCommandSetDefinition);

                // Update all the button icons to have the correct offsets
                Game.GameData.Sidebar.AButtonOffset += Game.GameData.Sidebar.RightOffset;
                // Each offset here and on the line above is shifted in place by a sidebar side
                // offset: the A, B, X and Y buttons and the right bumper by RightOffset, the left
                // bumper, Back button and D-pad by LeftOffset. For example, an AButtonOffset of
                // (10, 5) with a RightOffset of (1100, 0) becomes (1110, 5). Because these are
                // additions, running this block twice on the same data would shift the icons
                // twice.
                Game.GameData.Sidebar.BButtonOffset += Game.GameData.Sidebar.RightOffset;
                Game.GameData.Sidebar.XButtonOffset += Game.GameData.Sidebar.RightOffset;
                Game.GameData.Sidebar.YButtonOffset += Game.GameData.Sidebar.RightOffset;

                // The left bumper takes LeftOffset, while the right bumper on the next line takes
                // RightOffset, so each bumper follows its own side.
                Game.GameData.Sidebar.LBumperOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.RBumperOffset += Game.GameData.Sidebar.RightOffset;
                Game.GameData.Sidebar.BackButtonOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.DPadOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.DPadUpOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.DPadDownOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.DPadLeftOffset += Game.GameData.Sidebar.LeftOffset;
                Game.GameData.Sidebar.DPadRightOffset += Game.GameData.Sidebar.LeftOffset;

                // Load cursors
                this.parent.defaultCursor = new RenderableObject[Game.GameData.DefaultCursorPathList.Count];

                // One cursor renderable per path in DefaultCursorPathList, in list order; an empty
                // list leaves a zero-length array.
                for (int i = 0; i < Game.GameData.DefaultCursorPathList.Count; i++)
                {
                    // Created directly rather than through the Linker, so these cursors are not in
                    // its renderableObjects map and cannot be found by name. The names run
                    // DefaultCursor0, DefaultCursor1 and so on, and the blend pair is standard
                    // alpha blending.
                    RenderableDefinition defn =
                        new RenderableDefinition()
                        {
                            Name = "DefaultCursor" + i.ToString(),
                            TextureAssetName = Game.GameData.DefaultCursorPathList[i],
                            Size = new Vector2(0,0),
                            SrcBlend = Blend.SourceAlpha,
                            DestBlend = Blend.InverseSourceAlpha,
                        };

                    this.parent.defaultCursor[i] = new RenderableObject(defn);
                }

                // currentCursor now refers to the same array as defaultCursor, not a copy of it.
                this.parent.currentCursor = this.parent.defaultCursor;

                // Mark as done
                lock (this.busyMutex)
                {
                    // Written under busyMutex, the lock LoadingInProgress takes, so a reader that
                    // sees false also sees every field written above.
                    this.busy = false;
                }
            }

            /// <summary>
            /// Starts loading on a new thread and returns at once; progress is then followed
            /// through LoadingInProgress and LoadStatus.
            /// </summary>
            public void LoadAsync()
            {
                lock (this.busyMutex)
                {
                    // Raised before the thread exists, so LoadingInProgress returns true straight
                    // after this call even if the thread has not yet run.
                    this.busy = true;
                }

                ThreadStart threadStart = new ThreadStart(this.LoadProc);
                System.Threading.Thread thread = new System.Threading.Thread(threadStart);
                // The name appears in debuggers and thread listings.
                thread.Name = "GameLoader";
                thread.Start();
            }

            /// <summary>
            /// Polled by the main thread. Returns the busy flag read under busyMutex, which is true
            /// from LoadAsync until LoadProc's final step.
            /// </summary>
            public bool LoadingInProgress()
            {
                bool ret;

                lock (this.busyMutex)
                {
                    // Copied into a local inside the lock, so the return happens without holding
                    // it.
                    ret = this.busy;
                }

                return ret;
            }

            #endregion

            #region Public properties

            /// <summary>
            /// Progress text shared between the loader thread, which writes it between stages, and
            /// the main thread, which reads it for display; both accessors hold loadStatusMutex.
            /// </summary>
            public String LoadStatus
            {
                get
                {
                    String ret;

                    lock (this.loadStatusMutex)
                    {
                        // String.Copy returns a new string instance, so each caller gets its own
                        // reference.
                        ret = String.Copy(this.loadStatus);
                    }

                    return ret;
                }

                set
                {
                    lock (this.loadStatusMutex)
                    {
                        // String.Copy throws ArgumentNullException for null, so the status can
                        // never be set to null.
                        this.loadStatus = String.Copy(value);
                    }
                }
            }
	
            #endregion

            #region Init sounds

            /// <summary>
            /// Declares the fifteen sound types, each with a lookup Name and a content AssetName.
            /// The two are independent, so an entry can point at an asset named after another
            /// sound, as PrismTowerFire does with Sounds/AdvLaserTowerFire. Names must be unique,
            /// since the Linker constructor throws DuplicateObjectException on a repeat. Names used
            /// elsewhere, such as AlarmSoundName or the score screen sound names, must match
            /// exactly, or GetSoundType throws MissingObjectException.
            /// </summary>
            private void InitSoundDefinitions()
            {
                this.soundDefinitions = new SoundDefinition[]
                {
                    new SoundDefinition()
                    {
                        // The first seven entries have IsUI false and spread their volume and
                        // pitch between the min and max values. The remaining eight have IsUI true
                        // with volume 1.0 and zero pitch and pan ranges.
                        Name = "LaserTowerFire",
                        AssetName = "Sounds/LaserTowerFire",
                        IsUI = false,
                        Limit = 15,
                        VolumeMin = 0.125f,
                        VolumeMax = 0.25f,
                        PitchMin = -0.25f,
                        PitchMax = 0.25f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "AdvLaserTowerFire",
                        AssetName = "Sounds/laser",
                        IsUI = false,
                        Limit = 20,
                        VolumeMin = 0.25f,
                        VolumeMax = 0.375f,
                        PitchMin = -0.25f,
                        PitchMax = 0.25f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "PrismTowerFire",
                        AssetName = "Sounds/AdvLaserTowerFire",
                        IsUI = false,
                        Limit = 20,
                        VolumeMin = 0.25f,
                        VolumeMax = 0.375f,
                        PitchMin = 0.25f,
                        PitchMax = 0.5f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "RailTowerFire",
                        AssetName = "Sounds/explosion6",
                        IsUI = false,
                        Limit = 10,
                        VolumeMin = 0.4f,
                        VolumeMax = 0.6f,
                        PitchMin = -0.5f,
                        PitchMax = 0.5f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "RailTowerDetonate",
                        AssetName = "Sounds/RPG-Tonemaker77-8861",
                        IsUI = false,
                        Limit = 5,
                        VolumeMin = 0.25f,
                        VolumeMax = 0.5f,
                        PitchMin = -0.25f,
                        PitchMax = 0.25f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "DoomCharge",
                        AssetName = "Sounds/doomcharge",
                        IsUI = false,
                        Limit = 5,
                        VolumeMin = 1.4f,
                        VolumeMax = 1.5f,
                        PitchMin = -0.1f,
                        PitchMax = 0.1f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "DoomFire",
                        AssetName = "Sounds/laserrocket",
                        IsUI = false,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.25f,
                        PitchMin = -0.1f,
                        PitchMax = 0.1f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "Alarm",
                        AssetName = "alarm1",
                        IsUI = true,
                        Limit = 1,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "ButtonHoverBlip",
                        AssetName = "metalblip2",
                        IsUI = true,
                        Limit = 1,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "ButtonClick",
                        AssetName = "Button_J-R_Sampleton-8441",
                        IsUI = true,
                        Limit = 1,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "ScoreCount",
                        AssetName = "ScoreScreen/clicker",
                        IsUI = true,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "BonusReveal",
                        AssetName = "ScoreScreen/boom1",
                        IsUI = true,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "TotalReveal",
                        AssetName = "ScoreScreen/boom2",
                        IsUI = true,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "Slide",
                        AssetName = "ScoreScreen/swoop",
                        IsUI = true,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    },
                    new SoundDefinition()
                    {
                        Name = "ScoreBlip",
                        AssetName = "ScoreScreen/blip1",
                        IsUI = true,
                        Limit = 10,
                        VolumeMin = 1.0f,
                        VolumeMax = 1.0f,
                        PitchMin = 0.0f,
                        PitchMax = 0.0f,
                        PanMin = 0.0f,
                        PanMax = 0.0f,
                    }
                };
            }
            #endregion

            #region Link Helper
            
            public partial class Linker
            {
                #region Members

                /// <summary>
                /// The Loader whose definition arrays are read and whose status text is updated
                /// during construction.
                /// </summary>
                private Loader parent;
                /// <summary>
                /// This map and soundTypes hold objects built in the constructor. The remaining
                /// maps filled by GenerateMap hold the definition instances themselves.
                /// </summary>
                private Dictionary<String, RenderableObject> renderableObjects = new Dictionary<String, RenderableObject>();
                private Dictionary<String, SoundType> soundTypes = new Dictionary<String, SoundType>();
                private Dictionary<String, MapDefinition> mapDefinitions = new Dictionary<String, MapDefinition>();
                private Dictionary<String, ParticleType> particleTypes = new Dictionary<String, ParticleType>();
                private Dictionary<String, ParticleEmitterType> particleEmitterTypes = new Dictionary<String, ParticleEmitterType>();
                private Dictionary<String, CommandButtonDefinition> commandButtonDefinitions = new Dictionary<String, CommandButtonDefinition>();
                private Dictionary<String, CommandSetDefinition> commandSetDefinitions = new Dictionary<String, CommandSetDefinition>();
                private Dictionary<String, UnitType> unitTypes = new Dictionary<String, UnitType>();
                private Dictionary<String, StructureType> structureTypes = new Dictionary<String, StructureType>();
                private Dictionary<String, UpgradeType> upgradeTypes = new Dictionary<String, UpgradeType>();
                /// <summary>
                /// Unlike the other maps, this one starts null, and GetMapType calls ContainsKey on
                /// it, so it must be assigned before any map type lookup.
                /// </summary>
                private Dictionary<String, MapType> mapTypes;
                private Dictionary<String, ButtonDefinition> buttonDefinitions = new Dictionary<String, ButtonDefinition>();

                #endregion

                #region Properties
        
                /// <summary>
                /// Shortcut to the owning Game's renderer, reached two levels up through the
                /// Loader.
                /// </summary>
                private Renderer Renderer
                {
                    get { return this.parent.parent.renderer; }
                }
        
                #endregion

                #region Init

                /// <summary>
                /// Builds every RenderableObject and SoundType, then indexes the remaining
                /// definition arrays by Name. It has to run after the Init steps, because each
                /// array is enumerated without a null check. It also has to run before any Link
                /// method, since all of them look names up in these maps.
                /// </summary>
                public Linker(Loader parent)
                {
                    this.parent = parent;

                    this.parent.LoadStatus = "Loading textures...";

                    foreach (RenderableDefinition defn in this.parent.renderableDefinitions)
                    {
                        // The object is built before the duplicate check, so a repeated name still
                        // constructs one object before the exception is thrown.
                        RenderableObject obj = new RenderableObject(defn);

                        if (this.renderableObjects.ContainsKey(defn.Name))
                        {
                            throw new DuplicateObjectException(defn.Name);
                        }

                        // Dictionary.Add would also throw on a duplicate key, but as
                        // ArgumentException; the explicit check above reports the offending name
                        // as DuplicateObjectException instead.
                        this.renderableObjects.Add(defn.Name, obj);
                    }

                    this.parent.LoadStatus = "Loading sounds...";

                    foreach (SoundDefinition defn in this.parent.soundDefinitions)
                    {
                        SoundType obj = new SoundType(defn);
                        
                        if (this.soundTypes.ContainsKey(defn.Name))
                        {
                            throw new DuplicateObjectException(defn.Name);
                        }

                        this.soundTypes.Add(defn.Name, obj);
                    }

                    this.parent.LoadStatus = "Loading...";

                    // The order of these calls does not matter, since each fills its own map and
                    // reads nothing but each item's Name.
                    this.GenerateMap(this.parent.buttonDefinitions, this.buttonDefinitions);
                    this.GenerateMap(this.parent.mapDefinitions, this.mapDefinitions);
                    this.GenerateMap(this.parent.particleTypes, this.particleTypes);
                    this.GenerateMap(this.parent.particleEmitterTypes, this.particleEmitterTypes);
                    this.GenerateMap(this.parent.unitTypes, this.unitTypes);
                    this.GenerateMap(this.parent.structureTypes, this.structureTypes);
                    this.GenerateMap(this.parent.upgradeTypes, this.upgradeTypes);
                    this.GenerateMap(this.parent.commandSetDefinitions, this.commandSetDefinitions);
                    this.GenerateMap(this.parent.commandButtonDefinitions, this.commandButtonDefinitions);
                }

                #endregion

                #region Find

                /// <summary>
                /// Shared lookup behind every Get helper. A null or empty name returns null, a
                /// known name returns its entry, and any other name throws MissingObjectException
                /// carrying that name. For example, FindObject("", map) gives null, while
                /// FindObject("Foo", map) with no "Foo" key throws. The class constraint is what
                /// allows null to be returned.
                /// </summary>
                private T FindObject<T>(String name, Dictionary<String, T> map) where T : class
                {
                    // Empty names denote optional objects
                    if (String.IsNullOrEmpty(name))
                    {
                        return null;
                    }

                    // Matching is case-sensitive, because these dictionaries use the default
                    // string comparer.
                    if (!map.ContainsKey(name))
                    {
                        throw new MissingObjectException(name);
                    }

                    return map[name];
                }

                /// <summary>
                /// Indexes data by each item's Name in enumeration order and stores the item
                /// itself. The first repeated name throws DuplicateObjectException, and items added
                /// before it stay in the map.
                /// </summary>
                private void GenerateMap<T>(IEnumerable<T> data, Dictionary<String, T> map)
                    where T : INamedDefinition
                {
                    foreach (T t in data)
                    {
                        if (map.ContainsKey(t.Name))
                        {
                            throw new DuplicateObjectException(t.Name);
                        }

                        map.Add(t.Name, t);
                    }
                }

                /// <summary>
                /// Each Get helper ties FindObject to one map, so for every kind of object an empty
                /// name yields null and an unknown name throws.
                /// </summary>
                private RenderableObject GetRenderableObject(String name)
                {
                    return this.FindObject<RenderableObject>(name, this.renderableObjects);
                }

                private SoundType GetSoundType(String name)
                {
                    return this.FindObject<SoundType>(name, this.soundTypes);
                }

                private ButtonDefinition GetButtonDefinition(String name)
                {
                    return this.FindObject<ButtonDefinition>(name, this.buttonDefinitions);
                }

                private MapDefinition GetMapDefinition(String name)
                {
                    return this.FindObject<MapDefinition>(name, this.mapDefinitions);
                }

                private ParticleType GetParticleType(String name)
                {
                    return this.FindObject<ParticleType>(name, this.particleTypes);
                }

                private ParticleEmitterType GetParticleEmitterType(String name)
                {
                    return this.FindObject<ParticleEmitterType>(name, this.particleEmitterTypes);
                }

                private CommandButtonDefinition GetCommandButtonDefinition(String name)
                {
                    return this.FindObject<CommandButtonDefinition>(name, this.commandButtonDefinitions);
                }

                private CommandSetDefinition GetCommandSetDefinition(String name)
                {
                    return this.FindObject<CommandSetDefinition>(name, this.commandSetDefinitions);
                }

                private UnitType GetUnitType(String name)
                {
                    return this.FindObject<UnitType>(name, this.unitTypes);
                }

                private StructureType GetStructureType(String name)
                {
                    return this.FindObject<StructureType>(name, this.structureTypes);
                }

                private UpgradeType GetUpgradeType(String name)
                {
                    return this.FindObject<UpgradeType>(name, this.upgradeTypes);
                }

                private MapType GetMapType(String name)
                {
                    return this.FindObject<MapType>(name, this.mapTypes);
                }

                #endregion

                #region Link

                /// <summary>
                /// Loads the fonts named in game data and fills each object field of gameData and
                /// its Sidebar with the renderable, command set or sound its name field refers to.
                /// It is the first Link step in LoadProc. The command set definitions set here are
                /// the ones LoadProc later turns into CommandSet objects.
                /// </summary>
                public void LinkGameData()
                {
                    GameData data = this.parent.gameData;

                    // One Renderer.LoadFont call per name in ConstructionTextFonts.
                    foreach(String fontName in data.ConstructionTextFonts)
                    {
                        this.Renderer.LoadFont(fontName);
                    }

                    this.Renderer.LoadFont(data.MessageTextFont);
                    this.Renderer.LoadFont(data.PressStartFont);
                    this.Renderer.LoadFont(data.OnScreenInstructionFont);

                    // An empty name here leaves the matching field null rather than failing, while
                    // a non-empty name missing from the renderables throws.
                    data.MapTileEdgeRenderableObject = this.GetRenderableObject(data.MapTileEdgeRenderableObjectName);
                    data.MapTileDiagonalEdgeRenderableObject = this.GetRenderableObject(data.MapTileDiagonalEdgeRenderableObjectName);
                    data.MapTileCornerEdgeRenderableObject = this.GetRenderableObject(data.MapTileCornerEdgeRenderableObjectName);
                    data.MapTileWalkableRenderableObject = this.GetRenderableObject(data.MapTileWalkableRenderableObjectName);
                    data.MapTileUnwalkableRenderableObject = this.GetRenderableObject(data.MapTileUnwalkableRenderableObjectName);
                    data.MapTilePathRenderableObject = this.GetRenderableObject(data.MapTilePathRenderableObjectName);
                    data.FillRenderableObject = this.GetRenderableObject(data.FillRenderableObjectName);
                    data.ShieldRenderableObject = this.GetRenderableObject(data.ShieldRenderableObjectName);
                    data.SelectedRenderableObject = this.GetRenderableObject(data.SelectedRenderableObjectName);

                    data.AButtonRenderableObject = this.GetRenderableObject(data.AButtonRenderableObjectName);
                    data.BButtonRenderableObject = this.GetRenderableObject(data.BButtonRenderableObjectName);
                    data.XButtonRenderableObject = this.GetRenderableObject(data.XButtonRenderableObjectName);
                    data.YButtonRenderableObject = this.GetRenderableObject(data.YButtonRenderableObjectName);
                    data.BackButtonRenderableObject = this.GetRenderableObject(data.BackButtonRenderableObjectName);
                    data.StartButtonRenderableObject = this.GetRenderableObject(data.StartButtonRenderableObjectName);
                    data.LBumperRenderableObject = this.GetRenderableObject(data.LBumperRenderableObjectName);
                    data.RBumperRenderableObject = this.GetRenderableObject(data.RBumperRenderableObjectName);
                    data.DPadRenderableObject = this.GetRenderableObject(data.DPadRenderableObjectName);
                    data.DPadUpRenderableObject = this.GetRenderableObject(data.DPadUpRenderableObjectName);

                    // Looked up in the map built from InitCommandSetDefinitions' array, so these
                    // names must equal one of its Name values.
                    data.ConstructionCommandSetDefinition = this.GetCommandSetDefinition(data.ConstructionCommandSetName);
                    data.TileCommandSetDefinition = this.GetCommandSetDefinition(data.TileCommandSetName);

                    data.Sidebar.PreviewRenderableObject = this.GetRenderableObject(data.Sidebar.PreviewRenderableObjectName);
                    data.Sidebar.LeftRenderableObject = this.GetRenderableObject(data.Sidebar.LeftRenderableObjectName);
                    data.Sidebar.CreditsRenderableObject = this.GetRenderableObject(data.Sidebar.CreditsRenderableObjectName);
                    data.Sidebar.InterestRenderableObject = this.GetRenderableObject(data.Sidebar.InterestRenderableObjectName);
                    data.Sidebar.HeadquartersRenderableObject = this.GetRenderableObject(data.Sidebar.HeadquartersRenderableObjectName);
                    data.Sidebar.CentreRenderableObject = this.GetRenderableObject(data.Sidebar.CentreRenderableObjectName);
                    data.Sidebar.RightRenderableObject = this.GetRenderableObject(data.Sidebar.RightRenderableObjectName);
                    data.Sidebar.HealthBarRenderableObject = this.GetRenderableObject(data.Sidebar.HealthBarRenderableObjectName);

                    this.Renderer.LoadFont(data.Sidebar.MainFont);
                    this.Renderer.LoadFont(data.Sidebar.DescriptionTextFont);
                    this.Renderer.LoadFont(data.IntroOutroTextFont);
                    this.Renderer.LoadFont(data.IntroOutroTitleFont);

                    // Looked up in the soundTypes map built from InitSoundDefinitions' array.
                    data.AlarmSound = this.GetSoundType(data.AlarmSoundName);
                }

                /// <summary>
                /// Resolves the score screen definition's renderables and sounds and loads its nine
                /// fonts. It is the last Link step, and it runs before LoadProc constructs the
                /// ScoreScreen from the same definition.
                /// </summary>
                public void LinkScoreScreen()
                {
                    ScoreScreenDefinition defn = this.parent.scoreScreenDefinition;

                    defn.FillRenderableObject = this.GetRenderableObject(defn.FillRenderableObjectName);
                    defn.PostGameScreenRenderableObject = this.GetRenderableObject(defn.PostGameScreenRenderableObjectName);
                    defn.Line1RenderableObject = this.GetRenderableObject(defn.Line1RenderableObjectName);
                    defn.Line2RenderableObject = this.GetRenderableObject(defn.Line2RenderableObjectName);
                    defn.Line3RenderableObject = this.GetRenderableObject(defn.Line3RenderableObjectName);

                    this.Renderer.LoadFont(defn.VictoryTextFont);
                    this.Renderer.LoadFont(defn.ScoreHeadingFont);
                    this.Renderer.LoadFont(defn.ScoreSubHeadingFont);
                    this.Renderer.LoadFont(defn.ScoreSmallHeadingFont);
                    this.Renderer.LoadFont(defn.ScoreLargeFont);
                    this.Renderer.LoadFont(defn.ScoreMediumFont);
                    this.Renderer.LoadFont(defn.ScoreSmallFont);
                    this.Renderer.LoadFont(defn.TotalScoreFont);
                    this.Renderer.LoadFont(defn.BonusFont);

                    defn.ScoreCountSound = this.GetSoundType(defn.ScoreCountSoundName);
                    defn.InitialSound = this.GetSoundType(defn.InitialSoundName);
                    defn.BlipSound = this.GetSoundType(defn.BlipSoundName);
                    defn.BonusRevealSound = this.GetSoundType(defn.BonusRevealSoundName);
                    defn.TotalRevealSound = this.GetSoundType(defn.TotalRevealSoundName);
                }

                /// <summary>
                /// Sets each button definition's normal and focus renderables from their names; an
                /// empty focus name gives a null focus renderable.
                /// </summary>
                public void LinkButtons()
                {
                    // Go over all button definitions
                    foreach (ButtonDefinition defn in this.parent.buttonDefinitions)
                    {
                        defn.RenderableObject = this.GetRenderableObject(defn.RenderableObjectName);
                        defn.FocusRenderableObject = this.GetRenderableObject(defn.FocusRenderableObjectName);
                    }
                }

                #endregion
            }

            #endregion

        }

        #endregion
    }
}
