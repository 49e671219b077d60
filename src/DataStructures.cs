using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace NextWar
{
    /// <summary>
    /// A state parameter value and the tick at which an animation reaches it
    /// </summary>
    /// <typeparam name="T">The type of the state parameter to be animated</typeparam>
    public struct ControlPoint<T>
    {
        /// <summary>
        /// The value the animation shows once Time reaches Tick.
        /// </summary>
        public T Value { get; set; }
        /// <summary>
        /// Counted in Update calls from Time 0. Points may be given in any order because the
        /// AnimationBase constructor sorts them by tick.
        /// </summary>
        public int Tick { get; set; }
        /// <summary>
        /// Governs the segment from this point to the next one. Update never reads the last point's
        /// transition type.
        /// </summary>
        public TransitionType TransitionType { get; set; }
        public float Reserved { get; set; }

        /// <summary>
        /// Chaining to this() is required because a struct's auto-properties must be assigned
        /// before the body may set them. Reserved is left at its default of 0.
        /// </summary>
        public ControlPoint(T value, int tick, TransitionType transitionType = TransitionType.Lerp)
            : this()
        {
            Value = value;
            Tick = tick;
            TransitionType = transitionType;
        }
    }

    /// <summary>
    /// Tick-based animation class for animating between given state parameters
    /// </summary>
    /// <typeparam name="T">The type of the state parameter to be animated</typeparam>
    public abstract class AnimationBase<T>
    {
        // Do not need to be in a collection as only being injected
        private ControlPoint<T>[] controlPoints;

        protected AnimationBase(ControlPoint<T>[] controlPoints)
        {
            // Keeps the caller's array itself, so the sort below also reorders the caller's array
            // in place.
            this.controlPoints = controlPoints;
            if (controlPoints == null || controlPoints.Length == 0)
                return;
            
            // Sort the points by their tick values
            Array.Sort(controlPoints, (lhs, rhs) => 
            {
                // Subtraction comparer, valid while tick differences fit in an int. Array.Sort is
                // not stable, so points sharing a tick may end up in either order.
                return lhs.Tick - rhs.Tick;
            });

            // If the first point is 0, then immediately transition to that point
            if (controlPoints[0].Tick == 0)
                this.Value = controlPoints[0].Value;
        }

        /// <summary>
        /// Rewinds to tick 0 and restores the first value. Finished keeps its old state until the
        /// next Update.
        /// </summary>
        public void Reset()
        {
            Time = 0;
            if (controlPoints != null && controlPoints.Length != 0 && controlPoints[0].Tick == 0)
                this.Value = controlPoints[0].Value;
        }

        public T Value { get; private set; }
        /// <summary>
        /// The tick that the next Update evaluates. Setting it seeks the animation.
        /// </summary>
        public int Time { get; set; }
        public bool Finished { get; set; }

        /// <summary>
        /// Derived classes must provide this function to successfully interpolate between two values
        /// </summary>
        protected abstract T Lerp(T first, T second, float frac);

        /// <summary>
        /// Evaluates the animation at the current Time, then advances one tick. With points at
        /// ticks 0 and 60 (one second at 60 ticks per second), the call made at Time 30 gives the
        /// halfway value.
        /// </summary>
        public void Update()
        {
            if (controlPoints == null || controlPoints.Length == 0)
                return;

            // The array is sorted, so the last point holds the largest tick.
            ControlPoint<T> lastControlPoint = controlPoints[controlPoints.Length - 1];

            if (Time < lastControlPoint.Tick)
            {
                int index1 = 0;
                int index2 = 0;
                // Linear search for the segment whose half-open range [index1.Tick, index2.Tick)
                // contains Time. A zero-length segment from duplicate ticks can never match, so a
                // matched segment never divides by zero. Before the first tick none matches, the
                // loop runs out at the last point and Value is left as it is.
                for (; index1 < controlPoints.Length - 1; ++index1)
                {
                    index2 = index1 + 1;
                    if (Time >= controlPoints[index1].Tick && Time < controlPoints[index2].Tick)
                        break;
                }
                if (index1 != controlPoints.Length - 1)
                {
                    // frac lies in [0, 1) within the matched segment. For example, ticks 10 and 30
                    // at Time 15 give 5 / 20 = 0.25.
                    float frac = (float)(Time - controlPoints[index1].Tick) / (float)(controlPoints[index2].Tick - controlPoints[index1].Tick);
                    switch (controlPoints[index1].TransitionType)
                    {
                        // Holds the start value for the whole segment, so the value jumps when the
                        // next point's tick is reached.
                        case TransitionType.None:
                        {
                            Value = controlPoints[index1].Value;
                            break;
                        }
                        case TransitionType.Lerp:
                        {
                            Value = Lerp(controlPoints[index1].Value, controlPoints[index2].Value, frac);
                            break;
                        }
                    }
                }
                // Cleared on every tick before the end, so an animation rewound through Reset or
                // Time reports running again.
                this.Finished = false;
            }
            else
            {
                // At or past the last tick the final value is held and Finished is set. Time keeps
                // counting up regardless.
                this.Value = lastControlPoint.Value;
                this.Finished = true;
            }
            // Incremented after evaluation, so the first Update shows tick 0.
            Time += 1;
        }
    }

    public class AnimationVector2 : AnimationBase<Vector2>
    {
        public AnimationVector2(params ControlPoint<Vector2>[] controlPoints)
            : base(controlPoints) { }

        protected override Vector2 Lerp(Vector2 first, Vector2 second, float frac)
        {
            return Vector2.Lerp(first, second, frac);
        }
    }

    public class AnimationFloat : AnimationBase<float>
    {
        public AnimationFloat(params ControlPoint<float>[] controlPoints)
            : base(controlPoints) { }

        protected override float Lerp(float first, float second, float frac)
        {
            return GameMath.Lerp(first, second, frac);
        }
    }

    public class AnimationInt : AnimationBase<int>
    {
        public AnimationInt(params ControlPoint<int>[] controlPoints)
            : base(controlPoints) { }

        protected override int Lerp(int first, int second, float frac)
        {
            float result = GameMath.Lerp((float)first, (float)second, frac);
            // The cast truncates toward zero. Lerp(0, 3, 0.5) = 1.5 gives 1, and -1.5 gives -1.
            return (int)result;
        }
    }

    /* COMMAND BUTTONS, COMMAND SETS + COMMAND ACTIONS */

    public class CommandSetDefinition : INamedDefinition
    {
        public string Name { get; set; }
        public CommandButtonDefinition Button1 { get; set; }
        /// <summary>
        /// Each name field accompanies its resolved definition. Only the resolved ButtonN objects
        /// are read by CommandSet.
        /// </summary>
        public string Button1Name { get; set; }
        public CommandButtonDefinition Button2 { get; set; }
        public string Button2Name { get; set; }
        public CommandButtonDefinition Button3 { get; set; }
        public string Button3Name { get; set; }
        public CommandButtonDefinition Button4 { get; set; }
        public string Button4Name { get; set; }
        public CommandButtonDefinition Button5 { get; set; }
        public string Button5Name { get; set; }
        public CommandButtonDefinition Button6 { get; set; }
        public string Button6Name { get; set; }
        public CommandButtonDefinition Button7 { get; set; }
        public string Button7Name { get; set; }
        public CommandButtonDefinition Button8 { get; set; }
        public string Button8Name { get; set; }
        public CommandButtonDefinition Button9 { get; set; }
        public string Button9Name { get; set; }
    }

    /// <summary>
    /// Holds a collection of commandbuttons that can be activated to issue a command
    /// </summary>
    public class CommandSet
    {
        Renderer renderer;
        SoundManager soundManager;
        InputManager inputManager;
        public CommandButton[] CommandButtonArray { get; set; }

        public CommandSet(Renderer renderer, SoundManager soundManager, InputManager inputManager, CommandSetDefinition def)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;

            // There are always nine slots, and slot N-1 holds ButtonN. A slot stays null when its
            // definition is absent, so callers must skip null entries. Every button is created at
            // Z 9 and enabled.
            CommandButtonArray = new CommandButton[9];
            if (def.Button1 != null)
                CommandButtonArray[0] = new CommandButton(renderer, soundManager, inputManager, def.Button1, 0, 9, true);
            if (def.Button2 != null)
                CommandButtonArray[1] = new CommandButton(renderer, soundManager, inputManager, def.Button2, 1, 9, true);
            if (def.Button3 != null)
                CommandButtonArray[2] = new CommandButton(renderer, soundManager, inputManager, def.Button3, 2, 9, true);
            if (def.Button4 != null)
                CommandButtonArray[3] = new CommandButton(renderer, soundManager, inputManager, def.Button4, 3, 9, true);
            if (def.Button5 != null)
                CommandButtonArray[4] = new CommandButton(renderer, soundManager, inputManager, def.Button5, 4, 9, true);
            if (def.Button6 != null)
                CommandButtonArray[5] = new CommandButton(renderer, soundManager, inputManager, def.Button6, 5, 9, true);
            if (def.Button7 != null)
                CommandButtonArray[6] = new CommandButton(renderer, soundManager, inputManager, def.Button7, 6, 9, true);
            if (def.Button8 != null)
                CommandButtonArray[7] = new CommandButton(renderer, soundManager, inputManager, def.Button8, 7, 9, true);
            if (def.Button9 != null)
                CommandButtonArray[8] = new CommandButton(renderer, soundManager, inputManager, def.Button9, 8, 9, true);
        }
    }

    public class CommandButtonDefinition : INamedDefinition
    {
        public string Name { get; set; }
        public string RenderableObjectName { get; set; }
        public RenderableObject RenderableObject { get; set; }
        public string DisabledRenderableObjectName { get; set; }
        public RenderableObject DisabledRenderableObject { get; set; }
        public string FocusRenderableObjectName { get; set; }
        public RenderableObject FocusRenderableObject { get; set; }
        public string Action { get; set; }
        public bool Multiselect { get; set; }
        public UpgradeType Upgrade { get; set; }
        public string UpgradeName { get; set; }
        public StructureType Structure { get; set; }
        public string StructureName { get; set; }
        public int InterestAmount { get; set; }
        public decimal RepairAmount { get; set; }
        public string HoverSoundName { get; set; }
        public SoundType HoverSound { get; set; }
        public string ClickedSoundName { get; set; }
        public SoundType ClickedSound { get; set; }
        public string Tooltip { get; set; }
        public string TooltipTitle { get; set; }
    }

    /// <summary>
    /// A button that can be activated to issue a command
    /// </summary>
    public class CommandButton
    {
        Renderer renderer;
        SoundManager soundManager;
        InputManager inputManager;
        public int Z { get; set; }

        public CommandButtonDefinition Definition { get; private set; }

        /// <summary>
        /// The dark variants are the normal colours with each channel roughly halved.
        /// </summary>
        Color DefaultColor = new Color(0, 255, 0, 255);
        Color SelectedColor = new Color(255, 228, 94, 255);
        Color DarkColor = new Color(0, 128, 0, 255);
        Color DarkSelectedColor = new Color(128, 114, 47, 255);
        Color DisabledColor = new Color(128, 128, 128, 255);

        public CommandAction Action { get; set; }
        public bool OnHold { get; set; }
        public int Index { get; private set; }

        public bool Enabled { get; set; }

        public bool Dark { get; set; }

        public bool HasFocus { get; private set; }

        public Vector2 Position { get; set; }

        public CommandButton(Renderer renderer, SoundManager soundManager, InputManager inputManager, CommandButtonDefinition def, int index, int z, bool enabled)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.Definition = def;
            this.Z = z;

            this.Index = index;
            // Accepts 0 to 9 inclusive, while CommandSet only passes 0 to 8.
            if (this.Index < 0 || this.Index > 9)
                throw new ArgumentOutOfRangeException("Index");

            this.Enabled = enabled;

            // Set the command action
            switch (def.Action)
            {
                case "STOP":
                    Action = CommandAction.Stop;
                    break;

                case "UPGRADE":
                    Action = CommandAction.Upgrade;
                    break;

                case "UPGRADE_INTEREST":
                    Action = CommandAction.Upgrade_Interest;
                    break;

                case "BUILD_STRUCTURE":
                    Action = CommandAction.BuildStructure;
                    break;

                case "SELL":
                    Action = CommandAction.Sell;
                    break;

                case "REPAIR":
                    Action = CommandAction.Repair;
                    break;

                case "SEND_WAVE":
                    Action = CommandAction.SendWave;
                    break;

                default:
                    throw new InvalidOperationException("Error while initialising CommandButton '" + Definition.Name + "': invalid action '" + Definition.Action + "' found.");
            }
        }

        /// <summary>
        /// Returns true if a structure of the given type can be placed at desired tile location
        /// </summary>
        bool CanPlaceStructure(Point tilePos, StructureType t)
        {
            // Calculate adjusted position and size
            Vector2 size = t.Size - new Vector2(1, 1);
            // Adding half a tile to the tile's corner gives its centre. With 32-unit tiles, tile
            // (2,3) gives (80,112).
            Vector2 position = GameMath.FromMapCoords(tilePos) + new Vector2(Game.GameData.MapTileSize / 2);

            // Ensure map tiles are all empty and within map bounds
            if (!Game.MissionState.Map.IsAreaWalkable(position, size))
            {
                return false;
            }

            // Ensure other structures do not intersect with given bounding box for new structure
            foreach (Structure structure in Game.MissionState.StructureList)
            {
                // BoundingBoxIntersect counts touching edges as overlap. The size reduced by one
                // unit above keeps structures in adjacent tiles from counting as intersecting.
                if (GameMath.BoundingBoxIntersect(position, size, structure.Position, structure.BuildableType.Size))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles only BuildStructure. Every other action returns false from this overload.
        /// </summary>
        public bool CanExecute(Point tilePos)
        {
            if (Action == CommandAction.BuildStructure)
            {
                // Determine if the structure CAN be placed
                if (!CanPlaceStructure(tilePos, Definition.Structure))
                    return false;

                // Structures may require an upgrade before it can be built
                bool validUpgrade = false;
                if (Definition.Structure.RequiredUpgrade == null)
                {
                    validUpgrade = true;
                }
                else
                {
                    validUpgrade = Game.HasUpgrade(Definition.Structure.RequiredUpgrade);
                }

                // If it is part of a campaign we may need to restrict builds while we cannot
                //  visit other systems
                if (Game.MissionState.IsCampaignMission)
                {
                    if (Definition.Structure.IsTechCentre)
                    {
                        // You cannot build a tech centre until you own Arcturus
                        if (!Game.CampaignState.StarSystemState[(int)StarSystem.Arcturus].IsFriendly)
                            validUpgrade = false;
                    }
                }

                // Determine if the build limit has been reached
                bool buildLimitReached = false;
                // A BuildLimit of 0 means the number of this structure is unlimited.
                if (Definition.Structure.BuildLimit != 0)
                {
                    // A build limit is specified
                    int numStructures = 0;

                    foreach (Structure structure in Game.MissionState.StructureList)
                    {
                        // Compares structure types by reference.
                        if (structure.Type == Definition.Structure)
                        {
                            numStructures++;
                        }
                    }

                    if (numStructures >= Definition.Structure.BuildLimit)
                    {
                        buildLimitReached = true;
                    }
                }

                if (!validUpgrade || buildLimitReached)
                    return false;

                return true;
            }
            return false;
        }

        public bool CanExecute(IBuildable selectedObject)
        {
            switch (Action)
            {
                case CommandAction.Stop:
                    {
                        return true;
                    }

                case CommandAction.Upgrade_Interest:
                    {
                        // The cost grows linearly with interest already bought. Cost 100, Interest
                        // 3 and a multiplier of 50 give 250.
                        decimal cost = Definition.Upgrade.Cost 
                            + (Game.MissionState.HumanPlayer.Interest * Game.GameData.InterestCostMult);

                        if (Game.MissionState.HumanPlayer.Credits < cost 
                            || Game.MissionState.HumanPlayer.Interest >= Game.GameData.MaxInterest)
                        {
                            return false;
                        }
                        return true;
                    }

                case CommandAction.Upgrade:
                    {
                        // Determine if the upgrade is already present
                        bool hasUpgrade = false;
                        // PerInstance upgrades are looked up on the selected object, others on the
                        // mission-wide list. selectedObject must be non-null for PerInstance
                        // upgrades and for Repair.
                        IEnumerable<UpgradeType> upgradeList = (Definition.Upgrade.PerInstance) 
                            ? (IEnumerable<UpgradeType>)selectedObject.UpgradeList 
                            : Game.MissionState.UpgradeList;

                        foreach (var upgrade in upgradeList)
                        {
                            if (Definition.Upgrade == upgrade)
                            {
                                hasUpgrade = true;
                                break;
                            }
                        }
                        if (hasUpgrade)
                            return false;

                        // Determine if we can afford the upgrade
                        if (Definition.Upgrade.BuildTime == 0 &&
                            Game.MissionState.HumanPlayer.Credits < Definition.Upgrade.Cost)
                            return false;

                        // Determine if the upgrade possesses a pre-requisite
                        //  which has not yet been researched
                        bool presentRequisite = false;
                        if (Definition.Upgrade.RequiredUpgrade == null)
                        {
                            presentRequisite = true;
                        }
                        else
                        {
                            // The prerequisite counts whether it is owned globally or by the
                            // selected object.
                            presentRequisite = Game.HasUpgrade(Definition.Upgrade.RequiredUpgrade);
                            if (!presentRequisite)
                            {
                                presentRequisite = selectedObject.HasUpgrade(Definition.Upgrade.RequiredUpgrade);
                            }
                        }

                        // If it is part of a campaign we may need to restrict builds while we cannot
                        //  visit other systems
                        if (Game.MissionState.IsCampaignMission)
                        {
                            if (Definition.Upgrade.IsDoomTowerUpgrade)
                            {
                                // Doom towers are only available once Alpha Centauri is friendly
                                if (!Game.CampaignState.StarSystemState[(int)StarSystem.AlphaCentauri].IsFriendly)
                                    presentRequisite = false;
                            }
                        }

                        if (!presentRequisite)
                            return false;

                        return true;
                    }

                case CommandAction.BuildStructure:
                    return false;

                case CommandAction.Sell:
                    return true;

                case CommandAction.Repair:
                {
                        // The repair price comes from the definition's Upgrade cost.
                        decimal repairCost = Definition.Upgrade.Cost;

                        // A repair costs more each time one has been performed
                        for (int i = 0; i < Game.MissionState.TimesRepaired; ++i)
                            repairCost *= 2;

                        // An object at full health cannot be repaired, whatever the credits.
                        if (Game.MissionState.HumanPlayer.Credits < repairCost || (selectedObject.Health == selectedObject.BuildableType.MaxHealth))
                            return false;

                        return true;
                    }

                case CommandAction.SendWave:
                    {
                        // SpawnWave indexes the next wave, so once it reaches the spawn list count
                        // no waves remain to send.
                        if (Game.MissionState.SpawnWave >= Game.MissionState.Map.Type.SpawnList.Count)
                            return false;

                        return true;
                    }
            }

            // Reached only by actions not listed above.
            return true;
        }

        /// <summary>
        /// Update check whether the command button has focus or not
        /// </summary>
        public void Update(Vector2 relativePos)
        {
            // Position is taken relative to the centre of the radial menu.
            HasFocus = IsFocus(Position - relativePos, inputManager);
        }

        /// <summary>
        /// Returns true if the left analogue stick is being held with direction facing this button
        /// </summary>
        public static bool IsFocus(Vector2 pos, InputManager inputManager)
        {
            // With the stick inside its dead zone, no button has focus.
            if (inputManager.IsLeftStickPastDeadZone())
            {
                // The available angle range for a given button is dependent on radius and number of divisions
                // Each button covers 39.9 degrees centred on its direction from the centre
                float minAngle = GameMath.ToDegrees((float)Math.Atan2(pos.Y, pos.X)) - 19.95f;
                float maxAngle = minAngle + 39.9f;

                // The thumbstick Y axis points up while the screen Y axis points down
                float stickAngle = GameMath.ToDegrees((float)Math.Atan2(-inputManager.ThumbSticks.Left.Y, inputManager.ThumbSticks.Left.X));

                // Account for the angle wrapping around at +/-180 degrees
                if ((stickAngle >= minAngle && stickAngle < maxAngle)
                    || (stickAngle + 360.0f >= minAngle && stickAngle + 360.0f < maxAngle)
                    || (stickAngle - 360.0f >= minAngle && stickAngle - 360.0f < maxAngle))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsPressed(Buttons button)
        {
            // Requiring focus means a button press only acts on the button the stick points at.
            return Enabled && HasFocus && inputManager.IsPressed(button);
        }

        public void Draw()
        {
            if (Enabled == false)
            {
                // A disabled button draws only its base icon in grey, with no focus image.
                renderer.DrawBuffered(Definition.RenderableObject, 1.0f, 0.0f, Position, Z + 1, DisabledColor, true);
                return;
            }

            Color c;

            // Draw the focussed icon versions if appropriate
            if (HasFocus)
            {
                // Draw the focussed image
                c = Dark ? DarkSelectedColor : SelectedColor;
                // The focus image is drawn at Z and the base icon at Z + 1.
                renderer.DrawBuffered(Definition.FocusRenderableObject, 1.0f, 0.0f, Position, Z, c, true);
            }
            else
            {
                c = Dark ? DarkColor : DefaultColor;
            }

            renderer.DrawBuffered(Definition.RenderableObject, 1.0f, 0.0f, Position, Z + 1, c, true);
        }
    }

}
