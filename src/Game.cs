using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        public const int FrameRate = 60;

        public const float InvFrameRate = 1.0f / FrameRate;

        public const int WindowWidth = 1280;
        public const int WindowHeight = 720;

        public const int UIZOffset = 0; // UI needs to be front

        public const int GameWorldUIZOffset = UIZOffset + 100; // A bit back

        public const int ProjectileZOffset = UIZOffset + 200;

        public const int ParticleZOffset = UIZOffset + 300;

        public const int ShieldZOffset = UIZOffset + 350;

        public const int StructureZOffset = UIZOffset + 400;

        public const int UnitZOffset = UIZOffset + 400;

        public const int MapZOffset = UIZOffset + 500;

        private const string LoadFontName = "LoadFont";


        private const string StandardFont = "StandardFont";

        const int AverageFrameRate = 10;

        private GameState gameState;

        private Renderer renderer;

        private GameCamera camera;

        private SoundManager soundManager;

        private InputManager inputManager;

        private ParticleEngine particleEngine;

        private CommandMenu commandMenu;

        private ScoreScreen scoreScreen;

        private GraphicsDeviceManager graphics;

        private AnimationManager nextEnemyPreviewAnim;

        private StarSystemType[] starSystemTypes;

        public static AsyncLoader AsyncLoader { get; set; }

        public static GameData GameData { get; set; }

        public static GlobalMissionState MissionState { get; set; }

        public static CampaignState CampaignState { get; set; }

        public static Options Options { get; set; }

        public static int TickCount { get; set; }

        public static List<OnScreenInstruction> OnScreenInstructions { get; set; }

        public static TimeSpan PlayTime { get; set; }

        public static string LastMission { get; set; }

        public static bool LoadedGame { get; set; }

        private int timeSinceLastAlarm;

        private DateTime missionStartTime;

        private int pauseTime;

        // Specifies whether the Left Thumbstick "Must Return" i.e. the player has to wait until the thumbstick
        // moves over the deadzone after being already in it to be activated again to prevent erractic scrolling.
        public bool MustReturnThumbStick { get; set; }

        // These are the units that a player has selected.
        private List<IBuildable> currentlySelected = new List<IBuildable>();

        private Queue<DateTime> frameStartTimes = new Queue<DateTime>();

        // Game state changes waiting to be applied.
        private Queue<GameState> gameStatesToApply = new Queue<GameState>();

        private RenderableObject[] currentCursor;

        private RenderableObject[] defaultCursor;

        private int cursorFrame;

        // Hold the tooltips for the game screen.
        // These tooltips appear on the bottom right of the screen along with shortcut buttons etc.
        // It displays the correct tooltips so you know what's required at the moment.
        private OnScreenInstruction buildInstruction = new OnScreenInstruction(Buttons.Y, "Build");

        private OnScreenInstruction selectInstruction = new OnScreenInstruction(Buttons.A, "Select");

        private OnScreenInstruction deselectInstruction = new OnScreenInstruction(Buttons.B, "Deselect");

        private OnScreenInstruction commandInstruction = new OnScreenInstruction(Buttons.X, "Command");
        
        private OnScreenInstruction addSelectionInstruction = new OnScreenInstruction(Buttons.LeftShoulder, "(Hold) Add to\nSelection");
        
        private OnScreenInstruction removeSelectionInstruction = new OnScreenInstruction(Buttons.RightShoulder, "(Hold) Remove from\nSelection");

        private OnScreenInstruction jumpHQInstruction = new OnScreenInstruction(Buttons.DPadUp, "Headquarters");

        private OnScreenInstruction jumpTechCentreInstruction = new OnScreenInstruction(Buttons.DPadDown, "Tech Centre");

        private OnScreenInstruction jumpSelectedInstruction = new OnScreenInstruction(Buttons.DPadLeft, "Selected");

        private OnScreenInstruction sendWaveInstruction = new OnScreenInstruction(Buttons.Back, "Send Next\nWave");
        
        // These hold the approriate times and positions for moving the camera etc.
        // Holds important position and time data
        private DateTime mouseDownTime = DateTime.Now; // Use to allow the user to select one object by fast clicking it.

        private DateTime mouseUpTime = DateTime.Now;

        private Vector2[] centrePositions = 
        {
               new Vector2(640f, 541f),
               new Vector2(730f, 541f),
               new Vector2(820f, 541f),
               new Vector2(910f, 541f),
               new Vector2(640f, 616f),
               new Vector2(730f, 616f),
               new Vector2(820f, 616f),
               new Vector2(910f, 616f)
        };

        //START SCREEN SETUP
        private MainMenu mainMenu;

        // IN-GAME MEU SETUP
        private InGameMenu inGameMenu;

        // LOAD SCREEN SETUP
        private RenderableObject loadScreen;

        private Loader gameLoader;

        private MissionLoader missionLoader;

        // Attributes that hold the objects needed for the SelectionBox
        // Holds a selction box "anchor point" normalised to world coordinates
        private Vector2? selectionBoxAnchor;
        private bool victory;
        
        //---------DEVICE SELECTION STUFF-------------//
        private InitialLoadScreen initialLoadScreen;
        private static StorageDeviceManager storageDeviceManager;
        //------------------------------------------//

        #region gamerTagRedirectStuff

        // Attributes that control the gamertag redirect.
        private bool isSignedIn;

        // Holds the int time for when to trigger the next camera move.
        private int cameraTimer;

        // Holds the stage of the cinematic camera in shell.
        private int shellCameraStage;
        #endregion gamerTagRedirectStuff

        #region OnScreenErrors
        private static string message;
        #endregion OnScreenErrors

        public Game()
        {
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.PreferMultiSampling = true;
            this.graphics.GraphicsProfile = GraphicsProfile.HiDef;
            this.graphics.PreparingDeviceSettings += this.graphics_PreparingDeviceSettings;
            this.Content.RootDirectory = "Content";
            this.IsFixedTimeStep = true;
            // The fixed step ties one Update to one tick, which the tick-based timers depend on.
            this.TargetElapsedTime = TickLength;
            this.InactiveSleepTime = TimeSpan.FromMilliseconds(1.0);

            AsyncLoader = new AsyncLoader(Content, System.Threading.Thread.CurrentThread);

            // Set the on screen instructions list.
            OnScreenInstructions = new List<OnScreenInstruction>();

              // Set up the default options.
            if (Record)
            {
                // When Record is set, RenderScale is 20 instead of 10.
                Options = new Options
                {
                    Brightness = 10,
                    Contrast = 10,
                    CameraSensitivity = 10,
                    MusicVolume = 10,
                    SFXVolume = 10,
                    RenderScale = 20
                };
            }
            else
            {
                Options = new Options
                {
                    Brightness = 10,
                    Contrast = 10,
                    CameraSensitivity = 10,
                    MusicVolume = 10,
                    SFXVolume = 10,
                    RenderScale = 10
                };
            }

            this.Components.Add(new GamerServicesComponent(this));
        }

        //--------DEVICE SELECTION STUFF--------------//
        private void DeviceDisconnected(object sender, StorageDeviceEventArgs e)
        {
            // Forcing the response makes the storage selector show again instead of carrying on
            // with no device.
            e.EventResponse = StorageDeviceSelectorEventResponse.Force;
        }

        private void DeviceSelectorCanceled(object sender, StorageDeviceEventArgs e)
        {
            e.EventResponse = StorageDeviceSelectorEventResponse.Force;
        }
        //------------------------------------------//
        private void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            // Multisampling asks for four samples at a 1280x720 back buffer.
            e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
            e.GraphicsDeviceInformation.PresentationParameters.BackBufferWidth = WindowWidth;
            e.GraphicsDeviceInformation.PresentationParameters.BackBufferHeight = WindowHeight;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        // Loads the content needed for the loading screen of the game.
        protected override void LoadContent()
        {
            this.camera = new GameCamera();
            renderer = new Renderer(graphics, this.camera);
            this.soundManager = new SoundManager(this.camera);
            this.inputManager = new InputManager(this.camera);
            this.particleEngine = new ParticleEngine(renderer);
            
            SignedInGamer.SignedOut += this.SignedInGamer_SignedOut;
            SignedInGamer.SignedIn += this.SignedInGamer_SignedIn;

            renderer.LoadFont(StandardFont);

            this.loadScreen = new RenderableObject(
            new RenderableDefinition()
            {
                Name = "LoadScreen",
                TextureAssetName = "LoadScreen",
                Size = new Vector2(WindowWidth, WindowHeight)
            });

            renderer.LoadFont(LoadFontName);

            this.initialLoadScreen = new InitialLoadScreen(this);
            this.gameLoader = new Loader(this);
        }

        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Sign-in changes are ignored until input knows which controller is active.
            if (!this.inputManager.Initialised)
            {
                return;
            }

            if (e.Gamer.PlayerIndex == this.inputManager.ActivePlayer)
            {
                this.isSignedIn = true;
            }
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (!this.inputManager.Initialised)
            {
                return;
            }

            if (e.Gamer.PlayerIndex == this.inputManager.ActivePlayer)
            {
                // If the active player signs out, the game exits.
                this.Exit();
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Updates the camera from the player's input.
        /// It uses the device input and moves that stuff around to the correct screen angles.
        /// Allows the user to zoom in and out.
        /// </summary>
        private void UpdateCameraInput()
        {
            // Move the camera around with the left thumbstick.
            // Note: the Y axis is inverted.
            Vector2 translation;

            if (!this.MustReturnThumbStick)
            {
                // The movement is scaled by the camera sensitivity from the options menu.
                GamePadThumbSticks thumbSticks = this.inputManager.ThumbSticks;
                translation = new Vector2(thumbSticks.Left.X, -this.inputManager.ThumbSticks.Left.Y);
                // The sensitivity setting is mapped to a speed. The default of 10 gives 10/2 + 5 =
                // 10 world units per full stick deflection, scaled by zoom. Integer division
                // happens first if CameraSensitivity is integral.
                float value = (Options.CameraSensitivity / 2) + 5;
                this.camera.Position += GameMath.RotateVector(translation * value, this.camera.Rotation) * this.camera.Zoom;
            }
            else if (!this.inputManager.IsLeftStickPastDeadZone())
            {
                this.MustReturnThumbStick = false;
            }

            // Let the player zoom and rotate with the right thumbstick and both triggers.
            this.camera.Zoom -= (this.inputManager.ThumbSticks.Right.Y / 25.0f);
            this.camera.Rotation += (this.inputManager.ThumbSticks.Right.X);
            this.camera.Zoom -= (this.inputManager.Triggers.Left / 25.0f);
            this.camera.Zoom += (this.inputManager.Triggers.Right / 25.0f);
            // Zoom is clamped after all stick and trigger input has been added, so it stays
            // between 0.125 and 2.5.
            this.camera.Zoom = GameMath.Clamp(camera.Zoom, 0.125f, 2.5f);

            if (this.inputManager.IsPressed(Buttons.RightStick))
            {
                this.camera.Rotation = 0.0f;
                this.camera.Zoom = 1.0f;
            }

            float mapOffsetX = 0f;
            float mapOffsetY = 0f;

            float tileSize = GameData.MapTileSize;
            float MapWidth = Game.MissionState.Map.Type.Width * tileSize;
            float MapHeight = Game.MissionState.Map.Type.Height * tileSize;

            // The camera centre is kept half a unit past the map's edges on each side.
            float zoomMinX = -mapOffsetX - 0.5f;
            float zoomMaxX = mapOffsetX + MapWidth - 0.5f;
            float zoomMinY = -mapOffsetY - 0.5f;
            float zoomMaxY = mapOffsetY + MapHeight - 0.5f;

            this.camera.Position = new Vector2(GameMath.Clamp(this.camera.Position.X, zoomMinX, zoomMaxX),
                GameMath.Clamp(this.camera.Position.Y, zoomMinY, zoomMaxY));
        }

        /// <summary>
        /// Updates the selection state of a buildable object, both units and structures.
        /// Also removes any dead objects from the selection.
        /// </summary>
        private void UpdateSelections()
        {
            this.commandMenu.SelectedObjectList = this.currentlySelected;
            // Dead objects are pruned before the flags are set, so destroyed objects never get
            // marked as selected again.
            this.currentlySelected.RemoveAll(b => b.IsDead());

            // First deselect everything then go through each selected obj
            foreach (Structure structure in Game.MissionState.StructureList)
            {
                structure.IsSelected = false;
            }

            // Then select for every selected object
            foreach (IBuildable buildable in this.currentlySelected)
            {
                buildable.IsSelected = true;
            }
        }

        // Determines whether a structure can be placed at the coordinate passed, return true or false depending on areas
        // surrounding structures.
        private bool CanPlaceStructure(Vector2 worldPos)
        {
            // The footprint is one unit smaller than a tile, which stops a neighbour that only
            // touches the edge from counting as an overlap.
            Vector2 tileSize = new Vector2(Game.GameData.MapTileSize - 1);
            // The position is snapped down to the tile's corner. With 16-unit tiles, 37 becomes 32
            // and then the centre at 40.
            worldPos.X = worldPos.X - worldPos.X % Game.GameData.MapTileSize;
            worldPos.Y = worldPos.Y - worldPos.Y % Game.GameData.MapTileSize;

            // Move the square up so it's in the middle of a tile (16x16) => (8x8) tile is in the middle
            worldPos += (new Vector2(Game.GameData.MapTileSize) / 2.0f);

            // Check map is walkable
            if (!Game.MissionState.Map.IsAreaWalkable(worldPos, tileSize))
            {
                return false;
            }

            // Check if all behind structures do not conflict
            foreach (Structure structure in Game.MissionState.StructureList)
            {
                if (GameMath.BoundingBoxIntersect(worldPos, tileSize, structure.Position, structure.BuildableType.Size))
                {
                    return false;
                }
            }
            return true;
        }

        // Disables all structure specific on screen objectives.
        private void DisableAllOnScreenInstructions()
        {
            this.buildInstruction.Enabled = false;
            this.selectInstruction.Enabled = false;
            this.deselectInstruction.Enabled = false;
            this.commandInstruction.Enabled = false;
            this.addSelectionInstruction.Enabled = false;
            this.removeSelectionInstruction.Enabled = false;
            this.jumpHQInstruction.Enabled = false;
            this.jumpTechCentreInstruction.Enabled = false;
            this.jumpSelectedInstruction.Enabled = false;
            this.sendWaveInstruction.Enabled = false;
        }

        // This code performs the updates to the camera position based on the current screen.
        // Updates the cameras that the player will be using.
        private void UpdateGameInput()
        {
            // Pressing Start opens the in-game menu.
            if (this.inputManager.IsPressed(Buttons.Start))
            {
                this.SetGameState(GameState.InGameMenu);
            }

            // If player pressed X to command something then open command menu and disable all on screen instructions.
            if (this.inputManager.IsPressed(Buttons.X) && this.currentlySelected.Count != 0)
            {
                this.commandMenu.Status = CommandMenuStatus.SelectObject;
                this.DisableAllOnScreenInstructions();
            }

            // SelectTile: Hit Y for build a structure.
            if (this.inputManager.IsPressed(Buttons.Y))
            {
                Vector2 worldMousePos = this.camera.InverseTransformViewProjection(GameMath.InverseViewportTransform(this.inputManager.CursorPos));
                if (this.CanPlaceStructure(worldMousePos))
                {
                    this.commandMenu.SelectedTile = GameMath.ToMapCoords(worldMousePos);
                    this.commandMenu.Status = CommandMenuStatus.SelectTile;
                    this.DisableAllOnScreenInstructions();
                }
            }

            // If the player presses Back send the next spawn wave.
            if (this.inputManager.IsPressed(Buttons.Back)
                && Game.MissionState.SpawnWave < Game.MissionState.Map.Type.SpawnList.Count)
            {
                // Setting the last wave time back by a full wave delay makes the delay check pass
                // on the next logic tick.
                int waveDelay = GameMath.ToTicks(Game.MissionState.Map.Type.SpawnList[Game.MissionState.SpawnWave].WaveDelay);
                Game.MissionState.LastSpawnWaveTime = TickCount - waveDelay;
            }

            // Camera Location
            // Allows the user to move the camera around, comvert world coords to screen and so on...
            if (this.inputManager.IsPressed(Buttons.DPadUp))
            {
                // Go to HQ
                foreach (Structure structure in Game.MissionState.StructureList)
                {
                    if (structure.Type.IsHeadquarters)
                    {
                        this.camera.Position = structure.Position;
                        break;
                    }
                }
            }
            else if (this.inputManager.IsPressed(Buttons.DPadDown))
            {
                // Go to Tech Centre
                foreach (Structure structure in Game.MissionState.StructureList)
                {
                    if (structure.Type.IsTechCentre)
                    {
                        this.camera.Position = structure.Position;
                        break;
                    }
                }
            }
            else if (this.inputManager.IsPressed(Buttons.DPadLeft) && this.currentlySelected.Count != 0)
            {
                // Go to selected target
                Vector2 selectedPos = Vector2.Zero;
                foreach (IBuildable buildable in this.currentlySelected)
                {
                    selectedPos = selectedPos + buildable.Position;
                }

                // The camera jumps to the average position of the selection. The count check above
                // keeps this from dividing by zero.
                this.camera.Position = selectedPos / this.currentlySelected.Count;
            }
            else if (this.inputManager.IsPressed(Buttons.LeftStick))
            {
                DrawPathArrows = !DrawPathArrows;
            }

            // Only handle the map input while the command menu is closed.
            if ((this.commandMenu.Status == CommandMenuStatus.None))
            {
                // Now make sure that the on screen instructions are correct.
                this.UpdateGameOnScreenInstructions();

                // Updates the Selection Box Logic.
                this.UpdateSelectionBox();

                // Controls for moving the camera around etc.
                this.UpdateCameraInput();

                // This checks to see if the player is not in the cinematic stages.
                if (!Game.Cinematic)
                {
                    this.UpdateCursor();
                }

                // Updates which objects are currently selected to TRUE.
                this.UpdateSelections();
            }

            // Update the command menu.
            this.commandMenu.Update();
        }

        private void UpdateSelectionBox()
        {
            Vector2 mousePosition =
                    this.camera.InverseTransformViewProjection(GameMath.InverseViewportTransform(this.inputManager.CursorPos));

            // Just break out here if the user has selected DeSelect for all the units
            if (this.inputManager.IsPressed(Buttons.B))
            {
                this.currentlySelected.Clear();
                return;
            }

            if (this.inputManager.IsButtonDown(Buttons.A))
            {
                // Select button is pressed.
                if (!this.selectionBoxAnchor.HasValue)
                {
                    this.selectionBoxAnchor = mousePosition;
                }

                this.mouseDownTime = DateTime.Now;
            }
            else if (this.selectionBoxAnchor.HasValue)
            {
                // Select button released.
                bool isRemoving = false;
                bool toggleDeselect = false;
                // Holding RightShoulder removes from the selection. With neither shoulder held,
                // the selection is replaced instead.
                if (this.inputManager.IsButtonDown(Buttons.RightShoulder))
                {
                    isRemoving = true;
                }

                if (!isRemoving && !this.inputManager.IsButtonDown(Buttons.LeftShoulder))
                {
                    toggleDeselect = true;
                }

                bool isBoxSelection = true;

                // Check object and see in the selection box.
                if ((DateTime.Now - this.mouseUpTime).TotalMilliseconds <= 300)
                {
                    // Check to see if it's the same structure as what's under mouse
                    Structure mouseOverStructure = null;
                    foreach (Structure structure in Game.MissionState.StructureList)
                    {
                        if (structure.InSelectionBox(mousePosition))
                        {
                            mouseOverStructure = structure;
                            break;
                        }
                    }

                    // Found a structure the user clicked on, add all visible structures of same type
                    if (mouseOverStructure != null)
                    {
                        isBoxSelection = false;
                        if (toggleDeselect)
                        {
                            this.currentlySelected.Clear();
                        }

                        foreach (Structure structure in Game.MissionState.StructureList)
                        {
                            if (structure.Type == mouseOverStructure.Type && this.renderer.PointInFrustum(
                                    GameMath.ViewportTransform(this.camera.TransformViewProjection(structure.Position))))
                            {
                                // Add or remove to current selection
                                if (!isRemoving)
                                {
                                    if (!this.currentlySelected.Contains(structure))
                                    {
                                        this.currentlySelected.Add(structure);
                                    }
                                }
                                else
                                {
                                    if (this.currentlySelected.Contains(structure))
                                    {
                                        this.currentlySelected.Remove(structure);
                                    }
                                }
                            }
                        }
                    }
                }

                if (isBoxSelection)
                {
                    // Go through each object to see if they are in the selection box
                    if (toggleDeselect)
                    {
                        this.currentlySelected.Clear();
                    }

                    foreach (Structure structure in Game.MissionState.StructureList)
                    {
                        if (structure.InSelectionBox(this.selectionBoxAnchor.Value))
                        {
                            // Add or remove to current selection
                            if (!isRemoving)
                            {
                                if (!this.currentlySelected.Contains(structure))
                                {
                                    this.currentlySelected.Add(structure);
                                }
                            }
                            else
                            {
                                if (this.currentlySelected.Contains(structure))
                                {
                                    this.currentlySelected.Remove(structure);
                                }
                            }
                        }
                    }
                }

                this.mouseUpTime = DateTime.Now;
                this.selectionBoxAnchor = null;
            }
        }

        // Holds the logic for the on screen instructions.
        // Updates the onscreen instructions based on the current selection and cursor position.
        private void UpdateGameOnScreenInstructions()
        {
            // Reset map screen instructions.
            this.buildInstruction.Enabled = false;
            this.selectInstruction.Enabled = false;
            this.deselectInstruction.Enabled = false;
            this.commandInstruction.Enabled = false;
            this.addSelectionInstruction.Enabled = false;
            this.removeSelectionInstruction.Enabled = false;
            this.jumpHQInstruction.Enabled = true;
            this.jumpTechCentreInstruction.Enabled = false;
            this.jumpSelectedInstruction.Enabled = false;
            this.sendWaveInstruction.Enabled = false;

            // Update on screen instructions.
            Vector2 worldMousePos = this.camera.InverseTransformViewProjection(GameMath.InverseViewportTransform(this.inputManager.CursorPos));

            if (this.currentlySelected.Count != 0)
            {
                this.deselectInstruction.Enabled = true;
                this.addSelectionInstruction.Enabled = true;
                this.removeSelectionInstruction.Enabled = true;
                this.commandInstruction.Enabled = true;
                this.jumpSelectedInstruction.Enabled = true;
            }

            if (!Game.MissionState.CurrentlySpawning && Game.MissionState.SpawnWave < Game.MissionState.Map.Type.SpawnList.Count)
            {
                this.sendWaveInstruction.Enabled = true;
            }

            // Is it Valid to Build:
            if (this.CanPlaceStructure(worldMousePos))
            {
                this.buildInstruction.Enabled = true;
            }

            foreach (Structure structure in Game.MissionState.StructureList)
            {
                if (structure.InSelectionBox(worldMousePos))
                {
                    this.selectInstruction.Enabled = true;
                }

                if (structure.Type.IsTechCentre)
                {
                    this.jumpTechCentreInstruction.Enabled = true;
                }
            }
        }

        // Queues a game state change to be applied later.
        private void SetGameState(GameState newState)
        {
            // State changes are queued rather than applied straight away, so a change requested
            // partway through an update does not switch state in the middle of it.
            this.gameStatesToApply.Enqueue(newState);
        }

        // Applies a queued game state change.
        #region ApplyGameState
        private void ApplyGameState(GameState newState)
        {
            // A repeated request for the current state does nothing, so the state's entry actions
            // are not run twice.
            if (newState == this.gameState)
            {
                return;
            }

            if (this.gameState == GameState.InitialLoad)
            {
                // Unload load screen
                this.gameLoader = null;
                GC.Collect();
            }
            else if (this.gameState == GameState.MissionLoad || this.gameState == GameState.MainMenuLoad)
            {
                this.missionLoader = null;
                GC.Collect();
            }

            // Leaving in-game menu.
            if (this.gameState == GameState.InGameMenu)
            {
                this.inGameMenu.Deactivate();

                // Restore time from before opening menu (unpause)
                TickCount = this.pauseTime;
            }

            if (this.gameState == GameState.MainMenuLoad)
            {
                this.soundManager.PlayMusicPlaylist(GameData.ShellMusicPlaylist);
            }

            switch (newState)
            {
                case GameState.StartScreen:
                    this.missionStartTime = DateTime.Now;
                    break;

                case GameState.InGame:
                    this.missionStartTime = DateTime.Now;

                    if (MissionState.Map.Type != GameData.ShellMap)
                    {
                        Cinematic = false;
                    }

                    // Returning from the in-game menu keeps the current music running instead of
                    // restarting the game playlist.
                    if (this.gameState != GameState.InGameMenu)
                    {
                        this.soundManager.PlayMusicPlaylist(GameData.GameMusicPlaylist);
                    }

                    break;

                case GameState.InGameMenu:
                    // Time played so far is banked before pausing. missionStartTime is reset again
                    // when play resumes, so menu time is not counted.
                    Game.MissionState.TimeTaken += DateTime.Now - this.missionStartTime;
                    Game.PlayTime += DateTime.Now - this.missionStartTime;

                    this.pauseTime = TickCount;

                    // Disable all on screen instructions.
                    foreach (OnScreenInstruction onScreenInstruction in OnScreenInstructions)
                    {
                        onScreenInstruction.Enabled = false;
                    }

                    this.inGameMenu.Activate();
                    break;

                case GameState.ScoreScreen:
                    // Disable all on screen instructions.
                    foreach (OnScreenInstruction onScreenInstruction in OnScreenInstructions)
                    {
                        onScreenInstruction.Enabled = false;
                    }

                    if (Game.MissionState.IsCampaignMission && this.victory)
                    {
                        Game.CampaignState.StarSystemState[(int)MissionState.SelectedSystem].IsFriendly = true;
                        bool unlockNext = true;

                        // The next sector unlocks only when every system in the current sector is
                        // friendly.
                        for (int i = 0; i < this.starSystemTypes.Length; i++)
                        {
                            if (Game.CampaignState.CurrentSector == this.starSystemTypes[i].Sector
                                && !Game.CampaignState.StarSystemState[i].IsFriendly)
                            {
                                unlockNext = false;
                                break;
                            }
                        }

                        if (unlockNext)
                        {
                            Game.CampaignState.CurrentSector++;

                            this.mainMenu.DisplayGalaxyMapAnimation();
                        }

                        // Updates the mission map list with any newly unlocked stuff.
                        this.mainMenu.UpdateSkirmishMapList();
                    }

                    // Only the stretch since play last started is added: earlier stretches were
                    // banked at each menu pause, and a surrender comes from the paused menu.
                    TimeSpan lastStretch = this.gameState == GameState.InGame ? DateTime.Now - this.missionStartTime : TimeSpan.Zero;
                    Game.MissionState.TimeTaken += lastStretch;
                    Game.PlayTime += lastStretch;
                    Game.Cinematic = true;
                    this.scoreScreen.Reset();
                    this.soundManager.PlayMusicPlaylist(GameData.ScoreMusicPlaylist);
                    break;

                case GameState.InitialLoad:
                    break;
            }

            this.gameState = newState;
        }
        #endregion ApplyGameState

        // Runs the per-tick update for the structures and units.
        private void RunPlayerTick()
        {
            // Credit ratio scales every structure and unit update this tick. It starts at 1.0 and
            // drops below 1.0 only when the total credit draw exceeds the player's credits.
            decimal creditRatio = 1.0m;

            // This is the penalty for owning too many items at once. Placing restrictions on the players.
            decimal totalCreditDraw = 0m;
            foreach (Structure structure in Game.MissionState.StructureList)
            {
                totalCreditDraw += structure.CalculateCreditDraw();
            }

            foreach (Unit unit in Game.MissionState.UnitList)
            {
                totalCreditDraw += unit.CalculateCreditDraw();
            }

            decimal totalCredits = Game.MissionState.HumanPlayer.Credits;
            // Skipping the division when nothing draws credits avoids dividing by zero. With no
            // draw the ratio stays at 1.0.
            if (totalCreditDraw > 0m)
            {
                // Draw Draw Penalty
                creditRatio = Math.Min(totalCredits / totalCreditDraw, 1.0m);
            }

            Structure headquarters = null;

            // Dead structures are removed before the loop, so a destroyed headquarters is never
            // picked up as the damage target below.
            Game.MissionState.StructureList.RemoveAll(s => s.IsDead());
            for (int i = 0; i < Game.MissionState.StructureList.Count; ++i)
            {
                Structure structure = Game.MissionState.StructureList[i];

                if (structure.Type.IsHeadquarters)
                {
                    headquarters = structure;
                }

                // Update each structure with whats happening in the game.
                structure.Update(creditRatio);
            }

            // An index loop is used because an update may add to UnitList while it runs. A foreach
            // would throw if the list changed during enumeration.
            for (int i = 0; i < Game.MissionState.UnitList.Count; ++i)
            {
                Unit unit = Game.MissionState.UnitList[i];

                unit.Update(creditRatio);

                // A unit whose path index has run past the last point has reached the end of its
                // path.
                if (unit.CurrentPathPoint >= unit.Path.Count)
                {
                    // Reaches the end of an enemy unit path.
                    if (headquarters != null)
                    {
                        headquarters.Damage(unit.Type.DeathDamage, 0.0m);

                        Game.MissionState.NoDamage = false;

                        // The alarm plays at most once per AlarmMinDelay, however many units reach
                        // the end in quick succession.
                        if (TickCount - this.timeSinceLastAlarm > GameMath.ToTicks(GameData.AlarmMinDelay))
                        {
                            this.soundManager.PlaySound(GameData.AlarmSound);
                            this.timeSinceLastAlarm = TickCount;
                        }
                    }

                    // A unit that reaches the end is zeroed so the dead-unit pass below removes
                    // it.
                    unit.Health = 0.0m;
                }
            }

            foreach (Unit unit in Game.MissionState.UnitList)
            {
                if (unit.IsDead())
                {
                    decimal cashMultiplier = Game.MissionState.Map.Type.CashMultiplier;

                    // A map CashMultiplier of zero is read as 1.0, so kill rewards are never wiped
                    // out by an unset multiplier.
                    if (cashMultiplier == 0.0m)
                    {
                        cashMultiplier = 1.0m;
                    }

                    // A unit zeroed at the end of its path was not killed: it is neither counted as
                    // destroyed nor pays kill cash.
                    if (unit.CurrentPathPoint < unit.Path.Count)
                    {
                        Game.MissionState.UnitsDestroyed++;
                        Game.MissionState.CreditsCollected += unit.KillCash * cashMultiplier;
                        Game.MissionState.HumanPlayer.Credits += unit.KillCash * cashMultiplier;
                    }

                    if (unit.Type.DeathFXList != null)
                    {
                        foreach (ParticleEmitterType particleEmitterType in unit.Type.DeathFXList.ParticleEmitterList)
                        {
                            Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, unit.Position));
                        }

                        foreach (SoundType sound in unit.Type.DeathFXList.SoundList)
                        {
                            this.soundManager.PlaySound(sound, unit.Position);
                        }
                    }
                }
            }

            // Dead units are removed only after rewards and death effects have been handled for
            // all of them.
            Game.MissionState.UnitList.RemoveAll(s => s.IsDead());
        }

        // Updates and changes the cursors animations etc as needed.
        private void UpdateCursorAnimation()
        {
            // The cursor advances one frame every second tick, so a 60-tick second shows 30
            // frames. The modulo wraps the frame back to 0 after the last one.
            if (TickCount % 2 == 0)
            {
                this.cursorFrame++;
                this.cursorFrame %= this.currentCursor.Length;
            }
        }

        private void ChangeCursor(RenderableObject[] cursor)
        {
            // The frame is reset only when the cursor set actually changes, so setting the same
            // cursor every tick does not restart its animation.
            if (this.currentCursor != cursor)
            {
                this.currentCursor = cursor;
                this.cursorFrame = 0;
            }
        }

        private void UpdateCursor()
        {
            // Check structures first
            IBuildable mouseOverParent = null;
            foreach (Structure structure in Game.MissionState.StructureList)
            {
                if (structure.IsMouseHover())
                {
                    mouseOverParent = structure;
                    break;
                }
            }

            // Now check unitis
            if (mouseOverParent == null)
            {
                foreach (Unit unit in Game.MissionState.UnitList)
                {
                    if (unit.IsMouseHover())
                    {
                        mouseOverParent = unit;
                        break;
                    }
                }
            }

            // Didn't find a structure or unit
            if (mouseOverParent == null)
            {
                this.ChangeCursor(this.defaultCursor);
                return;
            }

            // Struct/Unit Mouse Over...
            this.ChangeCursor(this.defaultCursor);
        }

        // Handles the game logic.
        #region UpdateGameLogic
        private void UpdateGameLogic(bool paused)
        {
            this.UpdateCursorAnimation();

            // The cursor keeps animating while the game is paused, but the tick count and all game
            // logic freeze.
            if (paused)
            {
                return;
            }

            TickCount++;

            // On the score screen the tick count still advances but the simulation stops, which
            // keeps the final state fixed.
            if (this.gameState == GameState.ScoreScreen)
            {
                return;
            }

            this.particleEngine.Update();
            this.camera.Update();
            this.RunPlayerTick();

            if (this.nextEnemyPreviewAnim != null)
            {
                this.nextEnemyPreviewAnim.Update(new Vector2());
            }

            messageAlpha.Update();

            MapType mapType = Game.MissionState.Map.Type;
            if (Game.MissionState.SpawnWave < Game.MissionState.Map.Type.SpawnList.Count)
            {
                // Update the Spawn delay.
                if (!Game.MissionState.CurrentlySpawning)
                {
                    // The wave delay is given in seconds and converted to ticks at FrameRate per
                    // second. For example, 2.5 s becomes 150 ticks.
                    int spawnDelay = (int)(mapType.SpawnList[Game.MissionState.SpawnWave].WaveDelay * FrameRate);
                    if (TickCount - Game.MissionState.LastSpawnWaveTime >= spawnDelay)
                    {
                        Game.MissionState.CurrentlySpawning = true;
                        Game.MissionState.UnitSpawnCount = 0;
                        Game.MissionState.LastSpawnUnitTime = 0;

                        // At the start of each wave pay interest on the player's credits.
                        decimal currentCredits = Game.MissionState.HumanPlayer.Credits;
                        // Interest is a whole percent. An Interest of 3 multiplies credits by 1.03
                        // once per wave start.
                        Game.MissionState.HumanPlayer.Credits =
                            (Game.MissionState.HumanPlayer.Credits * (1.0m + ((decimal)Game.MissionState.HumanPlayer.Interest / 100.0m)));

                        // Only the gain from interest is added to CreditsCollected.
                        Game.MissionState.CreditsCollected += Game.MissionState.HumanPlayer.Credits - currentCredits;
                    }
                }
                else
                {
                    int spawnDelay = (int)(mapType.SpawnList[Game.MissionState.SpawnWave].UnitDelay * FrameRate);

                    // LastSpawnUnitTime is reset to 0 at the start of each wave. This makes the
                    // first unit of a wave spawn on the first spawning tick.
                    if (TickCount - Game.MissionState.LastSpawnUnitTime >= spawnDelay)
                    {
                        Game.MissionState.LastSpawnUnitTime = TickCount;

                        // One unit is spawned per non-null path each interval, up to four at a
                        // time. A path slot left null is skipped.
                        for (int i = 0; i < 4; i++)
                        {
                            List<Vector2> path = null;
                            switch (i)
                            {
                                case 0:
                                    if (mapType.PathList0 != null)
                                    {
                                        path = mapType.PathList0;
                                    }

                                    break;
                                case 1:
                                    if (mapType.PathList1 != null)
                                    {
                                        path = mapType.PathList1;
                                    }

                                    break;
                                case 2:
                                    if (mapType.PathList2 != null)
                                    {
                                        path = mapType.PathList2;
                                    }

                                    break;
                                case 3:
                                    if (mapType.PathList3 != null)
                                    {
                                        path = mapType.PathList3;
                                    }

                                    break;
                            }

                            if (path != null)
                            {
                                // Each unit starts at the first point of its path, so every path
                                // in use must hold at least one point.
                                Unit unit = new Unit(this.renderer, this.soundManager, this.inputManager,
                                                      mapType.SpawnList[Game.MissionState.SpawnWave].UnitType, path[0], 0.0f,
                                                      mapType.SpawnList[Game.MissionState.SpawnWave].HealthMultiplier);
                                unit.KillCash = mapType.SpawnList[Game.MissionState.SpawnWave].Cash;
                                unit.Path = path;
                                Game.MissionState.UnitList.Add(unit);
                                Game.MissionState.UnitSpawnCount++;

                                // When the wave's count is reached mid-loop, the break stops the
                                // remaining paths from spawning extra units into a wave that has
                                // already closed.
                                if (Game.MissionState.UnitSpawnCount >= mapType.SpawnList[Game.MissionState.SpawnWave].Count)
                                {
                                    Game.MissionState.CurrentlySpawning = false;
                                    // The next wave's delay is measured from the tick the last
                                    // unit of this wave spawned.
                                    Game.MissionState.LastSpawnWaveTime = TickCount;
                                    Game.MissionState.SpawnWave++;

                                    if (Game.MissionState.SpawnWave < mapType.SpawnList.Count)
                                    {
                                        // Wave Preview Animation.
                                        this.nextEnemyPreviewAnim = new AnimationManager(mapType.SpawnList[Game.MissionState.SpawnWave].UnitType.Animation);
                                    }
                                    else
                                    {
                                        this.nextEnemyPreviewAnim = null;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Win and loss are checked only while in play, which keeps the menu and shell states
            // from ending a mission.
            if (this.gameState == GameState.InGame)
            {
                // Check victoty condition, player killed all units?
                if (Game.MissionState.SpawnWave >= Game.MissionState.Map.Type.SpawnList.Count
                    && Game.MissionState.UnitList.Count == 0)
                {
                    this.victory = true;
                    this.SetGameState(GameState.ScoreScreen);
                }

                // Check loss condition, HQ destroyed
                Structure headquarters = null;
                foreach (Structure structure in Game.MissionState.StructureList)
                {
                    if (structure.Type.IsHeadquarters)
                    {
                        headquarters = structure;
                        break;
                    }
                }

                // If a tick both finishes the last wave and loses the headquarters, both state
                // changes are queued. The second one overwrites victory, so the mission counts as
                // lost.
                if (headquarters == null)
                {
                    this.victory = false;
                    this.SetGameState(GameState.ScoreScreen);
                }
            }

            foreach (Projectile projectile in Game.MissionState.ProjectileList)
            {
                projectile.Update();
                if (projectile.TimeToDie())
                {
                    projectile.Detonate();
                }
            }

            // Projectiles are removed after the loop, because removing them from ProjectileList
            // during the foreach would throw.
            Game.MissionState.ProjectileList.RemoveAll(p => p.TimeToDie());
        }
        #endregion UpdateGameLogic
    }
}
