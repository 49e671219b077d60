using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    /// <summary>
    /// The main loop: one Update a tick drives the state machine of GameState, one Draw a frame
    /// buffers what the state shows and flushes the renderer.
    /// </summary>
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        private const string PressStartText = "Press Start";

        /// <summary>
        /// Whether the menu reopens on the galaxy map once the shell map has loaded.
        /// </summary>
        private bool returnToGalaxyMap;

        /// <summary>
        /// The mission to load once the load state is entered, so that nothing still reads the
        /// mission state when the loader thread replaces it.
        /// </summary>
        private NewMissionEventArgs pendingMission;

        protected override void Update(GameTime gameTime)
        {
            while (this.gameStatesToApply.Count > 0)
            {
                this.ApplyGameState(this.gameStatesToApply.Dequeue());
            }

            // Runs the content loads that loader threads queued for the main thread.
            AsyncLoader.LoadAll();

            switch (this.gameState)
            {
                case GameState.PreInitialLoad:
                    this.gameLoader.LoadAsync();
                    this.SetGameState(GameState.InitialLoad);
                    break;

                case GameState.InitialLoad:
                    this.initialLoadScreen.Update();
                    if (this.initialLoadScreen.Finished && !this.gameLoader.LoadingInProgress())
                    {
                        this.SetGameState(GameState.StartScreen);
                    }
                    break;

                case GameState.StartScreen:
                    TickCount++;
                    if (this.inputManager.WaitForStartButton())
                    {
                        storageDeviceManager = new StorageDeviceManager(this.inputManager.ActivePlayer);
                        storageDeviceManager.DeviceDisconnected += this.DeviceDisconnected;
                        storageDeviceManager.DeviceSelectorCanceled += this.DeviceSelectorCanceled;
                        LoadOptions();
                        // The Start press that chose the player is not also read as a menu press.
                        this.inputManager.Update();
                        this.inputManager.ResetButtonPressStatus();
                        this.LoadShellMap(false);
                    }
                    break;

                case GameState.MainMenuLoad:
                case GameState.MissionLoad:
                    TickCount++;
                    if (this.pendingMission != null)
                    {
                        this.missionLoader = new MissionLoader(this, this.pendingMission);
                        this.missionLoader.LoadAsync();
                        this.pendingMission = null;
                    }
                    else if (!this.missionLoader.LoadingInProgress())
                    {
                        if (this.gameState == GameState.MissionLoad)
                        {
                            this.SetGameState(GameState.InGame);
                        }
                        else
                        {
                            this.SetGameState(GameState.MainMenu);
                            if (this.returnToGalaxyMap)
                            {
                                this.mainMenu.GoToGalaxyMap();
                            }
                            else
                            {
                                this.mainMenu.Activate();
                            }
                        }
                    }
                    break;

                case GameState.MainMenu:
                    this.inputManager.Update();
                    this.UpdateShellCamera();
                    this.UpdateGameLogic(false);
                    this.mainMenu.Update();
                    break;

                case GameState.InGame:
                    this.inputManager.Update();
                    this.UpdateGameInput();
                    this.UpdateGameLogic(false);
                    break;

                case GameState.InGameMenu:
                    this.inputManager.Update();
                    // The menu's animations run on the tick count, which ApplyGameState puts back
                    // when play resumes.
                    TickCount++;
                    this.UpdateGameLogic(true);
                    this.inGameMenu.Update();
                    break;

                case GameState.ScoreScreen:
                    this.inputManager.Update();
                    this.UpdateGameLogic(false);
                    this.scoreScreen.Update();
                    break;
            }

            // The loader thread fills the instruction list; it is read only once loading is over.
            if (this.gameState >= GameState.MainMenuLoad)
            {
                this.soundManager.Update();
                foreach (OnScreenInstruction onScreenInstruction in OnScreenInstructions)
                {
                    onScreenInstruction.Update();
                }
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Renderer.Flush clears the frame and the back buffer it presents on.
            switch (this.gameState)
            {
                case GameState.InitialLoad:
                    this.initialLoadScreen.Draw();
                    break;

                case GameState.StartScreen:
                    this.renderer.DrawBuffered(this.loadScreen, 1f, 0f, ScreenCentre, 10, true);
                    this.renderer.DrawTextBuffered(GameData.PressStartFont, PressStartText, new Vector2(ScreenCentre.X, 600f),
                        new Color(Color.White, (float)Math.Abs(Math.Sin(TickCount / 30.0))), HTextAlignment.Centre, VTextAlignment.Centre);
                    break;

                case GameState.MainMenuLoad:
                case GameState.MissionLoad:
                    this.renderer.DrawBuffered(this.loadScreen, 1f, 0f, ScreenCentre, 10, true);
                    this.renderer.DrawTextBuffered(LoadFontName, this.missionLoader.LoadStatus, new Vector2(545f, 600f),
                        Color.White, HTextAlignment.Left, VTextAlignment.Centre);
                    break;

                case GameState.MainMenu:
                    // The galaxy map has a camera of its own and covers the shell battle.
                    if (this.mainMenu.CurrentScreen != MainMenu.Screen.GalaxyMap)
                    {
                        this.DrawWorld();
                    }
                    this.mainMenu.Draw();
                    break;

                case GameState.InGame:
                    this.DrawWorld();
                    this.DrawSidebar();
                    this.commandMenu.Draw();
                    this.renderer.DrawBuffered(this.currentCursor[this.cursorFrame], 1f, 0f, this.inputManager.CursorPos, 1, true);
                    break;

                case GameState.InGameMenu:
                    this.DrawWorld();
                    this.inGameMenu.Draw();
                    break;

                case GameState.ScoreScreen:
                    this.DrawWorld();
                    this.scoreScreen.Draw(this.victory);
                    break;
            }

            this.renderer.Flush();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Loads the shell map as a mission, then opens the main menu (or its galaxy map) over it.
        /// </summary>
        private void LoadShellMap(bool galaxyMap)
        {
            Cinematic = true;
            this.returnToGalaxyMap = galaxyMap;
            this.pendingMission = new NewMissionEventArgs { MapType = GameData.ShellMap };
            this.SetGameState(GameState.MainMenuLoad);
        }

        private void StartMission(NewMissionEventArgs e)
        {
            LastMission = e.MapType.DisplayName;
            this.pendingMission = e;
            this.SetGameState(GameState.MissionLoad);
        }

        /// <summary>
        /// The shell battle's camera drifts to a new point of the map, angle and zoom every eight
        /// seconds.
        /// </summary>
        private void UpdateShellCamera()
        {
            if (this.cameraTimer > 0 && TicksSince(this.cameraTimer) < GameMath.ToTicks(8f))
            {
                return;
            }

            this.cameraTimer = TickCount;
            this.shellCameraStage++;
            MapType map = MissionState.Map.Type;
            Vector2 target = new Vector2(Rand.GetFloat(0, map.Width), Rand.GetFloat(0, map.Height)) * GameData.MapTileSize;
            this.camera.MoveToPosition(target, 40f, false);
            this.camera.RotateToAngle((this.shellCameraStage % 4) * 20f - 30f, 4f, false);
            this.camera.ZoomToZ(0.6f + (this.shellCameraStage % 3) * 0.2f, 0.05f, false);
        }

        private void DrawWorld()
        {
            MissionState.Map.Draw();

            foreach (Structure structure in MissionState.StructureList)
            {
                structure.Draw();
            }

            foreach (Unit unit in MissionState.UnitList)
            {
                unit.Draw();
            }

            foreach (Projectile projectile in MissionState.ProjectileList)
            {
                projectile.Draw();
            }

            this.particleEngine.Draw();
        }

        /// <summary>
        /// The in-game HUD: the sidebar panels and readouts, the next enemy, the message, the
        /// selection box and the on-screen instructions at their buttons.
        /// </summary>
        private void DrawSidebar()
        {
            Sidebar sidebar = GameData.Sidebar;
            this.renderer.DrawBuffered(sidebar.LeftRenderableObject, 1f, 0f, sidebar.LeftOffset, 40);
            this.renderer.DrawBuffered(sidebar.CentreRenderableObject, 1f, 0f, sidebar.CentreOffset, 40);
            this.renderer.DrawBuffered(sidebar.RightRenderableObject, 1f, 0f, sidebar.RightOffset, 40);
            this.DrawCredits(sidebar.CreditsOffset, 1f, 35);
            this.DrawInterest(sidebar.InterestOffset, 1f, 35);
            this.DrawHQHealth(sidebar.HeadquartersOffset, 1f, 35);
            this.renderer.DrawBuffered(GameData.DPadRenderableObject, 1f, 0f, sidebar.DPadOffset, 35);

            MapType mapType = MissionState.Map.Type;
            if (MissionState.SpawnWave < mapType.SpawnList.Count)
            {
                SpawnWave wave = mapType.SpawnList[MissionState.SpawnWave];
                this.renderer.DrawBuffered(sidebar.PreviewRenderableObject, 1f, 0f, sidebar.PreviewOffset, 36);
                Color colour = this.nextEnemyPreviewAnim != null ? this.nextEnemyPreviewAnim.CurrentColour : Color.White;
                float rotation = this.nextEnemyPreviewAnim != null ? this.nextEnemyPreviewAnim.CurrentRotation : 0f;
                wave.UnitType.DrawPreview(this.renderer, 1f, rotation, sidebar.PreviewOffset, 35, colour);
                this.renderer.DrawTextBuffered(sidebar.DescriptionTextFont, wave.UnitType.DisplayName, sidebar.DescriptionTextOffset,
                    sidebar.DescriptionTextColour, HTextAlignment.Left, VTextAlignment.Centre, 35);

                int ticksLeft = MissionState.CurrentlySpawning ? 0
                    : (int)(wave.WaveDelay * FrameRate) - TicksSince(MissionState.LastSpawnWaveTime);
                this.renderer.DrawTextBuffered(sidebar.MainFont, TimeSpan.FromSeconds(Math.Max(0, ticksLeft) / FrameRate).ToString(@"m\:ss"),
                    sidebar.TimeTextOffset, sidebar.TimeTextColour, HTextAlignment.Centre, VTextAlignment.Centre, 35);
            }

            if (message != null)
            {
                this.renderer.DrawTextBuffered(GameData.MessageTextFont, message, new Vector2(ScreenCentre.X, 120f),
                    new Color(GameData.MessageTextColour, messageAlpha.Value), HTextAlignment.Centre, VTextAlignment.Centre, 5);
            }

            if (this.selectionBoxAnchor.HasValue)
            {
                Vector2 anchor = GameMath.ToScreenSpace(this.selectionBoxAnchor.Value, this.camera);
                Vector2 size = this.inputManager.CursorPos - anchor;
                this.renderer.DrawBuffered(GameData.FillRenderableObject, new Vector2(Math.Abs(size.X), Math.Abs(size.Y)) / GameData.FillRenderableObject.Size,
                    0f, anchor + size / 2, 50, GameData.SelectionBoxColour);
            }

            foreach (OnScreenInstruction instruction in OnScreenInstructions)
            {
                Vector2? position = this.GetInstructionPosition(instruction.Button);
                if (position.HasValue)
                {
                    instruction.Draw(this.renderer, position.Value, new Vector2(-20f, -20f), HTextAlignment.Right, 30);
                }
            }
        }

        private Vector2? GetInstructionPosition(Buttons button)
        {
            Sidebar sidebar = GameData.Sidebar;
            switch (button)
            {
                case Buttons.A: return sidebar.AButtonOffset;
                case Buttons.B: return sidebar.BButtonOffset;
                case Buttons.X: return sidebar.XButtonOffset;
                case Buttons.Y: return sidebar.YButtonOffset;
                case Buttons.LeftShoulder: return sidebar.LBumperOffset;
                case Buttons.RightShoulder: return sidebar.RBumperOffset;
                case Buttons.Back: return sidebar.BackButtonOffset;
                case Buttons.DPadUp: return sidebar.DPadUpOffset;
                case Buttons.DPadDown: return sidebar.DPadDownOffset;
                case Buttons.DPadLeft: return sidebar.DPadLeftOffset;
                case Buttons.DPadRight: return sidebar.DPadRightOffset;
                default: return null;
            }
        }

        /// <summary>
        /// The player's credits, on the sidebar's credits panel.
        /// </summary>
        public void DrawCredits(Vector2 position, float alpha, int z)
        {
            Sidebar sidebar = GameData.Sidebar;
            this.renderer.DrawBuffered(sidebar.CreditsRenderableObject, 1f, 0f, position, z + 1, new Color(Color.White, alpha));
            this.renderer.DrawTextBuffered(sidebar.MainFont, ((int)MissionState.HumanPlayer.Credits).ToString(), position + sidebar.CreditsTextOffset,
                new Color(sidebar.CreditsTextColour, alpha), HTextAlignment.Centre, VTextAlignment.Centre, z);
        }

        /// <summary>
        /// The player's interest, the whole percent paid at each wave start, on the sidebar's interest panel.
        /// </summary>
        public void DrawInterest(Vector2 position, float alpha, int z)
        {
            Sidebar sidebar = GameData.Sidebar;
            this.renderer.DrawBuffered(sidebar.InterestRenderableObject, 1f, 0f, position, z + 1, new Color(Color.White, alpha));
            this.renderer.DrawTextBuffered(sidebar.MainFont, MissionState.HumanPlayer.Interest + "%", position + sidebar.InterestTextOffset,
                new Color(sidebar.InterestTextColour, alpha), HTextAlignment.Centre, VTextAlignment.Centre, z);
        }

        /// <summary>
        /// The headquarters panel with a bar from HealthBarX1 to HealthBarX2 as long as the
        /// headquarters' share of its health.
        /// </summary>
        public void DrawHQHealth(Vector2 position, float alpha, int z)
        {
            Sidebar sidebar = GameData.Sidebar;
            this.renderer.DrawBuffered(sidebar.HeadquartersRenderableObject, 1f, 0f, position, z + 1, new Color(Color.White, alpha));

            Structure headquarters = MissionState.StructureList.Find(s => s.Type.IsHeadquarters);
            float width = (sidebar.HealthBarX2 - sidebar.HealthBarX1) * (headquarters != null ? headquarters.HealthFrac : 0f);
            RenderableObject bar = sidebar.HealthBarRenderableObject;
            this.renderer.DrawBuffered(bar, new Vector2(width / bar.Size.X, 1f), 0f,
                position + new Vector2(sidebar.HealthBarX1 + width / 2, sidebar.HealthBarY), z, new Color(Color.White, alpha));
        }

        private void MainMenuNewCampaignEvent(object sender, NewMissionEventArgs e)
        {
            this.StartMission(e);
        }

        private void MainMenuNewSkirmishEvent(object sender, NewMissionEventArgs e)
        {
            this.StartMission(e);
        }

        /// <summary>
        /// Copies a saved game into the campaign and opens the galaxy map.
        /// </summary>
        private void MainMenuLoadEvent(object sender, LoadEventArgs e)
        {
            SaveGame save = LoadFromFile(this.inputManager, e.Index, null);
            if (save != null)
            {
                CampaignState = save.CampaignState;
                LastMission = save.LastMission;
                PlayTime = save.PlayTime;
                this.mainMenu.GoToGalaxyMap();
            }
        }

        /// <summary>
        /// The options screen has already stored Game.Options; the sound manager reads the
        /// volumes from it every tick.
        /// </summary>
        private void MainMenuOptionsChangedEvent(object sender, OptionsChangedEventArgs e)
        {
        }

        /// <summary>
        /// The save screen has already written the slot.
        /// </summary>
        private void SaveScreenSaveEvent(object sender, SaveEventArgs e)
        {
        }

        /// <summary>
        /// The load screen has already copied the save into the game: the campaign goes on from
        /// the galaxy map.
        /// </summary>
        private void InGameMenuLoadEvent(object sender, LoadEventArgs e)
        {
            if (this.gameState == GameState.InGameMenu)
            {
                this.LoadShellMap(true);
            }
        }

        private void InGameMenuResumeEvent(object sender, ResumeEventArgs e)
        {
            if (this.gameState == GameState.InGameMenu)
            {
                this.SetGameState(GameState.InGame);
            }
        }

        private void InGameMenuSurrenderEvent(object sender, SurrenderEventArgs e)
        {
            if (this.gameState == GameState.InGameMenu)
            {
                this.victory = false;
                this.SetGameState(GameState.ScoreScreen);
            }
        }

        /// <summary>
        /// Back to the menu over the shell battle; a campaign mission returns to the galaxy map.
        /// </summary>
        private void ScoreScreenOKEvent(object sender, EventArgs e)
        {
            if (this.gameState == GameState.ScoreScreen)
            {
                this.LoadShellMap(MissionState.IsCampaignMission);
            }
        }
    }
}
