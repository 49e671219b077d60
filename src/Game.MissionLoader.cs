using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NextWar
{
	/// <summary>
	/// This is the main type for your game.
	/// </summary>
	public partial class Game : Microsoft.Xna.Framework.Game
	{
        /// <summary>
        /// Class used to asynchronously load a mission
        /// </summary>
        private partial class MissionLoader
        {
            /// <summary>
            /// Gets the current status of the mission load. Warning: although
            /// Loadstatus is not a function, each time it is called it reads
            /// a volatile variable from a thread-specific cache, with overhead.
            /// It should not, therefore, be call very frequently, e.g. once per frame.
            /// </summary>
            public string LoadStatus
            {
                get
                {
                    String result;
                    // Reader and writer share loadStatusMutex so the load thread can update the
                    // status while the UI thread reads it.
                    Monitor.Enter(loadStatusMutex);
                    try
                    {
                        // The copy is taken inside the lock, so the caller keeps its own string
                        // after the lock is released.
                        result = String.Copy(loadStatus);
                    }
                    finally
                    {
                        Monitor.Exit(loadStatusMutex);
                    }
                    return result;
                }
                set
                {
                    Monitor.Enter(loadStatusMutex);
                    try
                    {
                        loadStatus = String.Copy(value);
                    }
                    finally
                    {
                        Monitor.Exit(loadStatusMutex);
                    }
                }
            }

            /// <summary>
            /// The actual function that is executed when the load is in progress.
            /// </summary>
            private void LoadProc()
            {
                // Make sure this function is executed on a Xenon hardware thread
                Thread.CurrentThread.SetProcessorAffinity(5);

                // Keep track of the time the load starts, so that we can artificially delay it
                // if it happens too fast. This makes the user interface feel slightly nicer.
                DateTime startTime = DateTime.Now;

                // Set first, so a UI poll during the rest of the load already sees a status.
                LoadStatus = "Loading...";

                // A fresh state object each load, so nothing from the previous mission carries
                // over.
                MissionState = new GlobalMissionState();

                // Set up the map and tech tree
                MissionState.Map = new Map(parent.renderer, args.MapType, parent.GraphicsDevice);
                // Base credits come from the map; the campaign bonuses below are added on top, so
                // this must run first.
                MissionState.HumanPlayer.Credits = args.MapType.StartingCredits;
                MissionState.IsCampaignMission = args.IsCampaign;
                MissionState.SelectedSystem = args.SelectedSystem;

                // Set up campaign mission
                if (MissionState.IsCampaignMission)
                {
                    // Check which player systems are friendly, and increase income if we have
                    // the stock market, trade port or navy offices.
                    if (CampaignState.StarSystemState[(int)StarSystem.Capella].IsFriendly)
                        MissionState.HumanPlayer.Credits += 250;
                    // Each friendly system adds on its own. With all four friendly: credits +1250
                    // and interest +13.
                    if (CampaignState.StarSystemState[(int)StarSystem.Sol].IsFriendly)
                    {
                        MissionState.HumanPlayer.Credits += 1000;
                        MissionState.HumanPlayer.Interest += 5;
                    }
                    if (CampaignState.StarSystemState[(int)StarSystem.Procyon].IsFriendly)
                        MissionState.HumanPlayer.Interest += 5;
                    if (CampaignState.StarSystemState[(int)StarSystem.EpsilonEridani].IsFriendly)
                        MissionState.HumanPlayer.Interest += 3;
                }

                // Set up starting structures
                Vector2 constructPos;
                Structure startingStructure;
                // Each definition gives a tile position; it is turned into a pixel centre below.
                foreach (StartingStructure startingStructureDef in args.MapType.StartingStructureList)
                {
                    // Tile coordinates times tile size, plus half the structure's size, gives the
                    // centre. With a tile size of 32, tile (3,4) and a 64x64 structure give
                    // (96,128)+(32,32) = (128,160).
                    constructPos =
                        (new Vector2(startingStructureDef.Position.X, startingStructureDef.Position.Y)
                        * Game.GameData.MapTileSize)
                        + (startingStructureDef.StructureType.Size / 2);
                    startingStructure = new Structure(parent.renderer, parent.soundManager, parent.inputManager,
                        startingStructureDef.StructureType, constructPos, 0);
                    // Prebuilt structures start complete; the others keep building from the given
                    // fraction.
                    if (!startingStructureDef.Construct)
                    {
                        startingStructure.IsConstructing = false;
                        startingStructure.CompleteFrac = 1;
                    }
                    else
                    {
                        startingStructure.IsConstructing = true;
                        startingStructure.CompleteFrac = startingStructureDef.ConstructFrac;
                    }
                    // Every starting structure starts at full health, whatever its build fraction.
                    startingStructure.Health = startingStructure.BuildableType.MaxHealth;
                    MissionState.StructureList.Add(startingStructure);
                }

                // Load preview animation of next enemy wave
                parent.nextEnemyPreviewAnim = new AnimationManager(MissionState.Map.Type.SpawnList[0].UnitType.Animation);

                // Reset various states
                parent.camera.Position = args.MapType.InitialCameraSettings.Position;
                // These overwrite whatever the camera held from the previous mission.
                parent.camera.Zoom = args.MapType.InitialCameraSettings.Zoom;
                parent.camera.Rotation = args.MapType.InitialCameraSettings.Rotation;
                // Pending camera moves are cancelled so they cannot override the initial settings
                // just set.
                parent.camera.CancelMoveTo();
                parent.camera.CancelRotateTo();
                parent.camera.CancelZoomTo();
                parent.shellCameraStage = 0;
                parent.cameraTimer = 0;
                // Selections from a previous mission are cleared so they cannot point at objects
                // that no longer exist.
                parent.currentlySelected.Clear();
                parent.commandMenu.SelectedObjectList.Clear();
                parent.commandMenu.SelectedTile = Point.Zero;
                parent.commandMenu.Status = CommandMenuStatus.None;

                // Wait to achive target thread time
                while (true)
                {
                    TimeSpan ts = DateTime.Now - startTime;
                    // The loader reports done no sooner than 500 ms after it started, even when
                    // setup is faster.
                    if (ts.TotalMilliseconds >= 500)
                    {
                        Monitor.Enter(busyMutex);
                        try
                        {
                            // busy is cleared only after all setup above, so once
                            // LoadingInProgress returns false the mission state is complete.
                            busy = false;
                        }
                        finally
                        {
                            Monitor.Exit(busyMutex);
                        }
                        break;
                    }

                    // Sleeps between checks so the wait does not spin the core.
                    Thread.Sleep(1);
                }
            }

            /// <summary>
            /// Starts an asynchronous load of the mission described by NewMissionEventArgs.
            /// Always call LoadingInProgress immediately afterwards, to check that the
            /// load has in fact started!
            /// </summary>
            public void LoadAsync()
            {
                Monitor.Enter(busyMutex);
                try
                {
                    // busy is set before the thread starts, so LoadingInProgress is already true
                    // when this method returns.
                    busy = true;
                }
                finally
                {
                    Monitor.Exit(busyMutex);
                }

                // LoadProc runs on its own thread; it ends once busy is cleared.
                ThreadStart start = new ThreadStart(LoadProc);
                Thread thread = new Thread(start);
                thread.Name = "MissionLoader";
                thread.Start();
            }

            /// <summary>
            /// Determines whether or not a mission is being loaded.
            /// </summary>
            /// <returns></returns>
            public bool LoadingInProgress()
            {
                bool result;
                Monitor.Enter(busyMutex);
                try
                {
                    // Read under the same mutex LoadProc writes under.
                    result = busy;
                }
                finally
                {
                    Monitor.Exit(busyMutex);
                }
                return result;
            }
        }
	}
}
