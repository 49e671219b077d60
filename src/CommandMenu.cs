/*
 * Runs the radial command menu that opens over a selected group of buildables or an empty map
 * tile, lays its buttons on a circle around the screen centre, and turns gamepad presses into game
 * actions. Update runs each frame: it handles the B button, picks the costliest living object from
 * SelectedObjectList, then UpdateCommandButtons refreshes every slot's state, text and tooltips
 * and calls PerformAction on an A press. Draw renders from the state Update leaves in
 * currentCommandSet, commandButtonTextArray and the tooltip strings, so Update has to run before
 * Draw each frame. Setting Status opens or closes the menu and starts a fade that both methods
 * read through Alpha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    class CommandMenu
    {
        /// <summary>
        /// Length of the open and close fades, used as the time of the second control point of
        /// every fade built by the Status setter.
        /// </summary>
        const int FadeAnimTime = 5;

        Game parent;
        Renderer renderer;
        SoundManager soundManager;
        InputManager inputManager;
        CommandMenuDefinition def;

        /// <summary>
        /// Backing field for Status; the shown code writes it only through the property, so the
        /// fade, input reset and instruction changes always come with a change of state.
        /// </summary>
        CommandMenuStatus status;

        /// <summary>
        /// Position of each of the nine slots relative to the screen centre, indexed like
        /// CommandSet.CommandButtonArray; Draw also derives each slot sprite's rotation from it.
        /// </summary>
        Vector2[] commandButtonOffsetArray;
        /// <summary>
        /// Progress text drawn on each button, rebuilt by UpdateCommandButtons every frame and
        /// replaced by an array sized to the tile command set while a tile is selected.
        /// </summary>
        string[] commandButtonTextArray = new string[9];

        OnScreenInstruction confirmInstruction = new OnScreenInstruction(Buttons.A, "Confirm");
        OnScreenInstruction buildInstruction = new OnScreenInstruction(Buttons.A, "Build");
        OnScreenInstruction upgradeInstruction = new OnScreenInstruction(Buttons.A, "Upgrade");
        OnScreenInstruction backInstruction = new OnScreenInstruction(Buttons.B, "Back");
        OnScreenInstruction holdInstruction = new OnScreenInstruction(Buttons.X, "Hold");
        OnScreenInstruction resumeInstruction = new OnScreenInstruction(Buttons.X, "Resume");
        OnScreenInstruction cancelInstruction = new OnScreenInstruction(Buttons.Y, "Cancel");

        /// <summary>
        /// Object whose command set is shown; Update picks it again each frame and leaves it null
        /// when no living object is selected.
        /// </summary>
        IBuildable selectedObject;

        /// <summary>
        /// Drives Alpha; the Status setter replaces it with a new two-point fade on each change of
        /// state.
        /// </summary>
        AnimationFloat alphaAnim = new AnimationFloat(null);
        /// <summary>
        /// Command set last laid out by UpdateCommandButtons, kept so that Draw renders the same
        /// buttons.
        /// </summary>
        CommandSet currentCommandSet;

        /// <summary>
        /// Text drawn at def.TooltipRightPos; Update clears it each frame and only the focused
        /// button fills it again.
        /// </summary>
        string tooltipText = "";
        /// <summary>
        /// Title and cost text drawn at the screen centre, cleared and refilled the same way as
        /// tooltipText.
        /// </summary>
        string centreTooltipText = "";

        /// <summary>
        /// Objects the menu acts on; Update removes dead ones each frame, and multiselect commands
        /// run on every object left in it.
        /// </summary>
        public List<IBuildable> SelectedObjectList { get; set; }

        /// <summary>
        /// Map tile that tile commands check with CanExecute and build on.
        /// </summary>
        public Point SelectedTile { get; set; }

        public CommandMenuStatus Status
        {
            get { return status; }
            set
            {
                // Assigning the current value does nothing, so a fade in progress is not
                // restarted.
                if (value != status)
                {
                    // On every change of state, pending button presses are reset and the game's
                    // MustReturnThumbStick flag is set before the new state takes effect.
                    inputManager.ResetButtonPressStatus();
                    parent.MustReturnThumbStick = true;
                    status = value;
                    // Closing fades alpha from 1 to 0 over FadeAnimTime and hides every
                    // instruction, Back included; Update only turns Back on again while the menu
                    // is open.
                    if (status == CommandMenuStatus.None)
                    {
                        alphaAnim = new AnimationFloat(
                            new ControlPoint<float>(1f, 0, TransitionType.Lerp),
                            new ControlPoint<float>(0f, FadeAnimTime, TransitionType.Lerp)
                        );
                        confirmInstruction.Enabled = false;
                        buildInstruction.Enabled = false;
                        upgradeInstruction.Enabled = false;
                        backInstruction.Enabled = false;
                        holdInstruction.Enabled = false;
                        resumeInstruction.Enabled = false;
                        cancelInstruction.Enabled = false;
                    }
                    else
                    {
                        // Opening fades alpha from 0 to 1; the instructions are left for
                        // UpdateCommandButtons to enable frame by frame.
                        alphaAnim = new AnimationFloat(
                            new ControlPoint<float>(0f, 0, TransitionType.Lerp),
                            new ControlPoint<float>(1f, FadeAnimTime, TransitionType.Lerp)
                        );
                    }
                }
            }
        }
        /// <summary>
        /// Current fade value between 0 and 1; Draw uses it as colour alpha and to decide when
        /// buttons may appear.
        /// </summary>
        public float Alpha { get { return alphaAnim.Value; } }

        /// <summary>
        /// Adds the seven instructions to the shared Game.OnScreenInstructions list once; after
        /// that this menu only switches their Enabled flags.
        /// </summary>
        public CommandMenu(Game parent, Renderer renderer, SoundManager soundManager, InputManager inputManager, CommandMenuDefinition def)
        {
            this.parent = parent;
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.def = def;

            SelectedObjectList = new List<IBuildable>();

            Game.OnScreenInstructions.Add(confirmInstruction);
            Game.OnScreenInstructions.Add(buildInstruction);
            Game.OnScreenInstructions.Add(upgradeInstruction);
            Game.OnScreenInstructions.Add(backInstruction);
            Game.OnScreenInstructions.Add(holdInstruction);
            Game.OnScreenInstructions.Add(resumeInstruction);
            Game.OnScreenInstructions.Add(cancelInstruction);

            // Nine points 218 units from the centre, 40 degrees apart: slot 0 at 40 degrees (45 -
            // 5), slots 1 to 7 at 80 through 320, and slot 8 at 0 degrees.
            commandButtonOffsetArray = new Vector2[]
            {
                GameMath.RotateVector(new Vector2(0, 218), 45 - 5),
                GameMath.RotateVector(new Vector2(0, 218), 80),
                GameMath.RotateVector(new Vector2(0, 218), 120),
                GameMath.RotateVector(new Vector2(0, 218), 160),
                GameMath.RotateVector(new Vector2(0, 218), 200),
                GameMath.RotateVector(new Vector2(0, 218), 240),
                GameMath.RotateVector(new Vector2(0, 218), 280),
                GameMath.RotateVector(new Vector2(0, 218), 320),
                GameMath.RotateVector(new Vector2(0, 218), 0),
            };
        }

        /// <summary>
        /// Runs one command. A null b means a tile command checked against SelectedTile; otherwise
        /// the command runs on b. Both paths check CanExecute first and return with no effect if it
        /// fails.
        /// </summary>
        private void PerformAction(CommandButton cb, IBuildable b)
        {
            if (b == null) // Tile command.
            {
                if (!cb.CanExecute(SelectedTile)) { return; }

                CommandButtonDefinition cbDef = cb.Definition;

                // BuildStructure is the only tile action handled. The structure goes at the tile's
                // map position plus half a tile on each axis, its centre; with a tile size of 64
                // the offset is (32, 32). The menu then closes.
                if (cb.Action == CommandAction.BuildStructure)
                {
                    Structure s = new Structure(renderer, soundManager, inputManager, cbDef.Structure, GameMath.FromMapCoords(SelectedTile) + Vector2.One * Game.GameData.MapTileSize / 2f, 0f);
                    Game.MissionState.StructureList.Add(s);
                    Status = CommandMenuStatus.None;
                }
            }
            else // Object command.
            {
                if (!cb.CanExecute(b)) { return; }

                CommandButtonDefinition cbDef = cb.Definition;

                switch (cb.Action)
                {
                #region Stop
                    case CommandAction.Stop:
                        b.Stop();
                        Status = CommandMenuStatus.None;
                        break;
                #endregion
                #region Upgrade_Interest
                    // Cost grows with current interest: base cost 100, interest 2 and
                    // InterestCostMult 50 give 100 + 2 × 50 = 200, the same figure the tooltip
                    // shows. Interest is then raised and capped at MaxInterest.
                    case CommandAction.Upgrade_Interest:
                        Game.SpendCredits(cbDef.Upgrade.Cost + (Decimal)Game.MissionState.HumanPlayer.Interest * Game.GameData.InterestCostMult);

                        Game.MissionState.HumanPlayer.Interest += cbDef.InterestAmount;
                        Game.MissionState.HumanPlayer.Interest = Math.Min(Game.MissionState.HumanPlayer.Interest, Game.GameData.MaxInterest);
                        break;
                #endregion
                #region Upgrade
                    case CommandAction.Upgrade:
                        // A zero build time buys the upgrade at once, but only when
                        // Game.HasUpgrade is false, a per-instance upgrade is not already on b,
                        // and credits cover the cost.
                        if (cbDef.Upgrade.BuildTime == 0)
                        {
                            if (!Game.HasUpgrade(cbDef.Upgrade) && !(cbDef.Upgrade.PerInstance && b.HasUpgrade(cbDef.Upgrade)) && Game.MissionState.HumanPlayer.Credits >= cbDef.Upgrade.Cost)
                            {
                                Game.SpendCredits(cbDef.Upgrade.Cost);
                                b.UpgradeList.Add(cbDef.Upgrade);
                            }
                        }
                        else
                        {
                            // Otherwise an A press on a held button resumes it instead of queuing.
                            // A new entry is added only when the upgrade is not owned and b's
                            // queue holds no entry of that type. No credits are spent at this
                            // point.
                            if (cb.OnHold) { cb.OnHold = false; }
                            else if (!Game.HasUpgrade(cbDef.Upgrade) && !(cbDef.Upgrade.PerInstance && b.HasUpgrade(cbDef.Upgrade)) && !b.UpgradeBuildQueue.Exists(u => u.Type == cbDef.Upgrade))
                            {
                                BuildQueueEntry<UpgradeType> bqe = new BuildQueueEntry<UpgradeType>(b, cbDef.Upgrade);
                                b.UpgradeBuildQueue.Add(bqe);
                            }
                        }
                        break;
                #endregion
                #region Sell
                    case CommandAction.Sell:
                        // Selling sets health to zero and refunds half the cost through a negative
                        // spend; a cost of 150 returns 75.
                        b.Health = ((Decimal)0);
                        Game.SpendCredits(-b.BuildableType.Cost / 2);
                        Game.MissionState.TowersSold++;
                        Status = CommandMenuStatus.None;
                        break;
                #endregion
                #region Repair
                    case CommandAction.Repair:
                        {
                            // Each earlier repair in the mission doubles the price: base 100 after
                            // two repairs costs 100 × 2 × 2 = 400. Health then rises by
                            // RepairAmount times MaxHealth, so 0.25 × 1000 adds 250.
                            Decimal repairCost = cbDef.Upgrade.Cost;
                            for (int i = 0; i < Game.MissionState.TimesRepaired; i++)
                                repairCost *= 2;

                            Game.SpendCredits(repairCost);
                            b.Health = b.Health + b.BuildableType.MaxHealth * cbDef.RepairAmount;
                            Game.MissionState.NoRepairs = false;
                            Game.MissionState.TimesRepaired++;
                        }
                        break;
                    #endregion
            #region SendWave
                case CommandAction.SendWave:
                {
                    // Change value of next wave spawn
                    int waveDelay = GameMath.ToTicks(Game.MissionState.Map.Type.SpawnList[Game.MissionState.SpawnWave].WaveDelay);
                    // Sets the last spawn time to exactly one wave delay, in ticks, before the
                    // current tick, using the delay of the wave at index SpawnWave.
                    Game.MissionState.LastSpawnWaveTime = Game.TickCount - waveDelay;
                    break;
                }
            #endregion
                }
            }
        }

        /// <summary>
        /// Fills both tooltip strings from the button's definition, only while the button has
        /// focus; Update clears them first, so an unfocused menu shows none. Costs use F0, whole
        /// dollars, and build times use F1 with an s suffix, so 12.5 shows as 12.5s.
        /// </summary>
        private void UpdateTooltipText(CommandButton cb)
        {
            CommandButtonDefinition cbDef = cb.Definition;

            if (cb.HasFocus)
            {
                tooltipText = cbDef.Tooltip;
                centreTooltipText = cbDef.TooltipTitle;
                if (cb.Action == CommandAction.Upgrade_Interest)
                {
                    // Same interest-scaled formula PerformAction charges, so the price shown
                    // matches the charge.
                    Decimal cost = cbDef.Upgrade.Cost + (Decimal)Game.MissionState.HumanPlayer.Interest * Game.GameData.InterestCostMult;
                    centreTooltipText += "\n\nCost: $" + cost.ToString("F0");
                }
                else if (cb.Action == CommandAction.BuildStructure)
                {
                    centreTooltipText += "\n\nCost: $" + cbDef.Structure.Cost.ToString("F0");
                    centreTooltipText += "\nBuild Time: " + cbDef.Structure.BuildTime.ToString("F1") + 's';
                }
                else if (cb.Action == CommandAction.Upgrade)
                {
                    centreTooltipText += " (Upgrade)";
                    centreTooltipText += "\n\nCost: $" + cbDef.Upgrade.Cost.ToString("F0");
                    centreTooltipText += "\nBuild Time: " + cbDef.Upgrade.BuildTime.ToString("F1") + 's';
                }
                else if (cb.Action == CommandAction.Repair)
                {
                    // Same doubling per earlier repair as the Repair action.
                    Decimal repairCost = cbDef.Upgrade.Cost;
                    for (int i = 0; i < Game.MissionState.TimesRepaired; i++)
                        repairCost *= 2;

                    centreTooltipText += "\n\nCost: $" + repairCost.ToString("F0");
                }
            }
        }

        /// <summary>
        /// Refreshes the buttons of the set chosen by Status: the selected object's set for
        /// SelectObject, the shared tile set for SelectTile. For each filled slot it places the
        /// button, sets Enabled, updates it, sets tooltips and instructions for the focused button
        /// and runs the command on an A press. Back is left to Update and the Status setter.
        /// </summary>
        private void UpdateCommandButtons()
        {
            confirmInstruction.Enabled = false;
            buildInstruction.Enabled = false;
            upgradeInstruction.Enabled = false;
            holdInstruction.Enabled = false;
            resumeInstruction.Enabled = false;
            cancelInstruction.Enabled = false;

            for (int i = 0; i < commandButtonTextArray.Length; i++) { commandButtonTextArray[i] = ""; }

            // Object mode needs both the status and an object picked by Update; without an object
            // no buttons update and nothing can run.
            if (selectedObject != null && Status == CommandMenuStatus.SelectObject)
            {
                CommandSet commandSet = selectedObject.CommandSet;
                currentCommandSet = commandSet;
                if (commandSet != null)
                {
                    for (int i = 0; i < commandSet.CommandButtonArray.Length; i++)
                    {
                        CommandButton cb = commandSet.CommandButtonArray[i];
                        if (cb != null)
                        {
                            CommandButtonDefinition cbDef = cb.Definition;
                            cb.Position = commandButtonOffsetArray[i] + Game.ScreenCentre;
                            cb.Enabled = false;
                            // A multiselect button is enabled if any selected object has the same
                            // definition in the same slot and can run it. Objects without a command
                            // set or with that slot empty are skipped.
                            if (cbDef.Multiselect)
                            {
                                foreach (IBuildable s in SelectedObjectList)
                                {
                                    if (s.CommandSet != null && s.CommandSet.CommandButtonArray[i] != null
                                        && s.CommandSet.CommandButtonArray[i].Definition == cbDef && cb.CanExecute(s))
                                    {
                                        cb.Enabled = true;
                                        break;
                                    }
                                }
                            }
                            else { cb.Enabled = cb.CanExecute(selectedObject); }

                            // An upgrade button is dark while any entry of its upgrade sits in the
                            // selected object's queue; Draw halves its brightness.
                            if (cb.Action == CommandAction.Upgrade)
                            {
                                cb.Dark = false;
                                foreach (BuildQueueEntry<UpgradeType> uqi in selectedObject.UpgradeBuildQueue)
                                {
                                    if (uqi.Type == cbDef.Upgrade)
                                    {
                                        cb.Dark = true;
                                        break;
                                    }
                                }
                            }

                            // Only a focused, enabled button sets instructions: Build for
                            // structures, Hold or Resume plus Cancel for a dark upgrade, Upgrade
                            // for one that is not dark, and Confirm for every other action.
                            if (cb.Enabled && cb.HasFocus)
                            {
                                if (cb.Action == CommandAction.BuildStructure)
                                {
                                    buildInstruction.Enabled = true;
                                }
                                else if (cb.Action == CommandAction.Upgrade || cb.Action == CommandAction.Upgrade_Interest)
                                {
                                    if (cb.Dark)
                                    {
                                        upgradeInstruction.Enabled = false;
                                        holdInstruction.Enabled = !cb.OnHold;
                                        resumeInstruction.Enabled = cb.OnHold;
                                        cancelInstruction.Enabled = true;
                                    }
                                    else
                                    {
                                        upgradeInstruction.Enabled = true;
                                        holdInstruction.Enabled = false;
                                        resumeInstruction.Enabled = false;
                                        cancelInstruction.Enabled = false;
                                    }
                                }
                                else
                                {
                                    confirmInstruction.Enabled = true;
                                }
                            }

                            cb.Z = 10;
                            cb.Update(Game.ScreenCentre);

                            // Called before the press check, so this frame's tooltip shows costs
                            // from before any action taken below.
                            UpdateTooltipText(cb);

                            if (cb.IsPressed(Buttons.A))
                            {
                                // A multiselect press runs on every selected object whose button
                                // in the same slot has the same action, each through its own
                                // button, so CanExecute is checked per object. Other presses run
                                // only on the costliest object.
                                if (cbDef.Multiselect)
                                {
                                    foreach (IBuildable s in SelectedObjectList)
                                    {
                                        CommandSet commandSet2 = s.CommandSet;
                                        if (commandSet2 != null)
                                        {
                                            CommandButton cb2 = commandSet2.CommandButtonArray[i];
                                            if (cb2 != null && cb2.Action == cb.Action)
                                            {
                                                PerformAction(cb2, s);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    PerformAction(cb, selectedObject);
                                }
                            }

                            // Hold and cancel act on the selected object's queue only.
                            if (cb.Action == CommandAction.Upgrade)
                            {
                                List<BuildQueueEntry<UpgradeType>> uqList = selectedObject.UpgradeBuildQueue;

                                // X toggles hold only while the upgrade is queued (dark); the flag
                                // lives on the button and is copied to the queue entries further
                                // down.
                                if (cb.IsPressed(Buttons.X)) { if (cb.Dark) cb.OnHold = !cb.OnHold; }
                                else if (cb.IsPressed(Buttons.Y))
                                {
                                    // Y cancels one entry of this upgrade. If a later entry of the
                                    // same type exists, the first entry, progress included, is
                                    // copied over it and the first slot removed, so one copy goes
                                    // and no credits return: [A with 30 spent, B, A] becomes [B, A
                                    // with 30 spent]. CreditsUsedSoFar is refunded only when no
                                    // later copy exists.
                                    cb.OnHold = false;
                                    int index = uqList.FindIndex(delegate(BuildQueueEntry<UpgradeType> b) { return b.Type == cbDef.Upgrade; });
                                    if (index != -1)
                                    {
                                        if (index != uqList.Count - 1)
                                        {
                                            int index2 = uqList.FindIndex(index + 1, delegate(BuildQueueEntry<UpgradeType> b) { return b.Type == cbDef.Upgrade; });
                                            if (index2 == -1)
                                            {
                                                Game.MissionState.HumanPlayer.Credits += uqList[index].CreditsUsedSoFar;
                                            }
                                            else
                                            {
                                                uqList[index2] = uqList[index];
                                            }
                                        }
                                        else
                                        {
                                            Game.MissionState.HumanPlayer.Credits += uqList[index].CreditsUsedSoFar;
                                        }
                                        uqList.RemoveAt(index);

                                        // After a removal, the first entry not on hold moves to
                                        // index 0, the slot the Upgrading text below reads.
                                        if (uqList.Count > 0)
                                        {
                                            int index3 = uqList.FindIndex(delegate(BuildQueueEntry<UpgradeType> b) { return !b.OnHold; });
                                            if (index3 != -1)
                                            {
                                                BuildQueueEntry<UpgradeType> bqe = uqList[index3];
                                                uqList.RemoveAt(index3);
                                                uqList.Insert(0, bqe);
                                            }
                                        }
                                    }
                                }

                                // Every queued entry of this type takes the button's hold state,
                                // and the count decides whether the slot shows any text.
                                int numInQueue = 0;
                                foreach (BuildQueueEntry<UpgradeType> uqi in uqList)
                                {
                                    if (uqi.Type == cbDef.Upgrade)
                                    {
                                        numInQueue++;
                                        uqi.OnHold = cb.OnHold;
                                    }
                                }
                                if (numInQueue != 0)
                                {
                                    if (cb.OnHold)
                                    {
                                        // Held text adds the first entry's progress once it
                                        // reaches 1 percent; CompleteFrac 0.456 shows "On hold"
                                        // and 45%, since the cast truncates.
                                        string displayText = "On hold";
                                        {
                                            BuildQueueEntry<UpgradeType> bqe = uqList.Find(j => j.Type == cbDef.Upgrade);
                                            int percent = (int)(bqe.CompleteFrac * 100);
                                            if (percent != 0) displayText += '\n' + percent.ToString() + '%';
                                        }
                                        commandButtonTextArray[i] = displayText;
                                    }
                                    else
                                    {
                                        // Not held: Upgrading with a percentage only when this
                                        // type heads the queue, otherwise Queued.
                                        BuildQueueEntry<UpgradeType> bqe = uqList[0];
                                        if (bqe.Type == cbDef.Upgrade)
                                        {
                                            commandButtonTextArray[i] = "Upgrading\n" + ((int)(bqe.CompleteFrac * 100)).ToString() + '%';
                                        }
                                        else
                                        {
                                            commandButtonTextArray[i] = "Queued";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (Status == CommandMenuStatus.SelectTile)
            {
                // Tile mode uses the shared tile command set from game data, checks each button
                // against SelectedTile and runs presses with a null object.
                CommandSet commandSet = Game.GameData.TileCommandSet;
                currentCommandSet = commandSet;
                if (commandSet != null)
                {
                    // Reallocated to the tile set's slot count; its entries stay null because tile
                    // buttons show no progress text.
                    commandButtonTextArray = new string[commandSet.CommandButtonArray.Length];
                    for (int i = 0; i < commandSet.CommandButtonArray.Length; i++)
                    {
                        CommandButton cb = commandSet.CommandButtonArray[i];
                        if (cb != null)
                        {
                            CommandButtonDefinition cbDef = cb.Definition;
                            cb.Position = commandButtonOffsetArray[i] + Game.ScreenCentre;
                            cb.Enabled = cb.CanExecute(SelectedTile);
                            cb.Z = 1;
                            cb.Update(Game.ScreenCentre);
                            if (cb.HasFocus)
                            {
                                UpdateTooltipText(cb);
                                // Build is the only instruction tile mode turns on.
                                if (cb.Enabled)
                                    buildInstruction.Enabled = true;
                            }

                            if (cb.IsPressed(Buttons.A))
                            {
                                PerformAction(cb, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame entry point. The fade advances even while closed so Draw can finish a closing
        /// fade; everything after the status check runs only while the menu is open.
        /// </summary>
        public void Update()
        {
            alphaAnim.Update();

            if (Status == CommandMenuStatus.None) { return; }

            backInstruction.Enabled = true;

            // B closes the menu and returns before the buttons update, so no command runs on that
            // frame.
            if (inputManager.IsPressed(Buttons.B))
            {
                Status = CommandMenuStatus.None;
                return;
            }
            else
            {
                // Drops dead towers, then picks the costliest one. Ties go to the later entry in
                // the list. With none left no object is picked, so no command runs.
                SelectedObjectList.RemoveAll(s => s.IsDead());
                selectedObject = null;

                // Starting at -1 lets an object that costs 0 be picked. With costs 100, 250, 250
                // the second 250 is picked.
                Decimal highestCost = -1;
                foreach (IBuildable b in SelectedObjectList)
                {
                    if (b.BuildableType.Cost >= highestCost) // if choosing a tower of equal cost, pick the closer one, using '>=' instead of '>' because the first possible tower is the closest one
                    {
                        highestCost = b.BuildableType.Cost;
                        selectedObject = b;
                    }
                }
            }

            // Cleared every frame so only text set for the focused button during
            // UpdateCommandButtons is shown.
            tooltipText = "";
            centreTooltipText = "";
            UpdateCommandButtons();
        }

        public void Draw()
        {
            // A closed menu is still drawn while it fades out.
            if (Status == CommandMenuStatus.None && Alpha <= 0f) { return; }

            Color c = new Color(1f, 1f, 1f, Alpha);
            renderer.DrawBuffered(def.BackgroundRenderableObject, 1f, 0f, Game.ScreenCentre, 30, c);

            // Buttons and tooltips appear only at alpha 0.9 or more, so for most of a fade only
            // the background and readouts show.
            if (currentCommandSet != null && Alpha >= 0.9f)
            {
                for (int i = 0; i < currentCommandSet.CommandButtonArray.Length; i++)
                {
                    CommandButton cb = currentCommandSet.CommandButtonArray[i];

                    Vector2 offset = commandButtonOffsetArray[i];
                    // Each slot sprite is turned by its offset's angle from atan2, minus 90
                    // degrees, so its rotation follows its position on the circle.
                    float rotation = GameMath.ToDegrees((float)Math.Atan2(offset.Y, offset.X));

                    RenderableObject ro = def.ButtonRenderableObject;
                    // The highlight sprite is chosen from the input direction alone, so an empty
                    // slot can be highlighted too.
                    if (CommandButton.IsFocus(offset, inputManager))
                    {
                        ro = def.SelectedRenderableObject;
                    }

                    Color c2;
                    int z;
                    // Empty slots draw faint at alpha 0.2, disabled buttons at 0.6 and enabled
                    // ones opaque, each at its own z; dark buttons also have RGB halved to 0.5.
                    if (cb == null)
                    {
                        c2 = new Color(1f, 1f, 1f, 0.2f);
                        z = 20;
                    }
                    else
                    {
                        float mult = cb.Dark ? 0.5f : 1f;
                        if (!cb.Enabled)
                        {
                            c2 = new Color(mult, mult, mult, 0.6f);
                            z = 19;
                        }
                        else
                        {
                            c2 = new Color(mult, mult, mult, 1f);
                            z = 18;
                        }
                    }
                    renderer.DrawBuffered(ro, 1f, rotation - 90f, commandButtonOffsetArray[i] + Game.ScreenCentre, z, c2);

                    if (cb != null)
                    {
                        cb.Draw();
                        // Progress text built by UpdateCommandButtons, drawn centred on the button
                        // at z 5.
                        renderer.DrawTextBuffered(Game.GameData.CommandMenuConstructionTextFont, commandButtonTextArray[i], cb.Position, Game.GameData.CommandMenuConstructionTextColour, HTextAlignment.Centre, VTextAlignment.Centre, 5);
                    }
                }

                renderer.DrawWordWrappedTextBuffered(def.TooltipRightFontName, tooltipText, def.TooltipRightPos, def.TooltipRightSize, Color.White, HTextAlignment.Centre, VTextAlignment.Top, 15);
                renderer.DrawWordWrappedTextBuffered(def.TooltipCentreFontName, centreTooltipText, Game.ScreenCentre, def.TooltipCentreSize, Color.White, HTextAlignment.Centre, VTextAlignment.Centre, 15);
            }

            // Credits, interest and HQ health readouts fade in and out with the menu.
            parent.DrawCredits(def.CreditsOffset, Alpha, 10);
            parent.DrawInterest(def.InterestOffset, Alpha, 10);
            parent.DrawHQHealth(def.HeadquartersOffset, Alpha, 10);
        }
    }
}
