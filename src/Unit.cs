/*
 * A moving world entity that can also build units. Each Update advances its optional animation and
 * works through its build queue, spawning each finished unit at its own position. It then steers
 * and moves along Path, and updates its shield. Draw renders the body, selection ring, shield and
 * health bar. Damage splits incoming damage between shield and health by a bypass fraction. The
 * Health setter never lets health fall below 0.1, so IsDead treats 0.1 as death.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class Unit : IBuildable, IWorldEntity
    {
        Renderer renderer;
        SoundManager soundManager;
        InputManager inputManager;
        UnitType type;
        decimal health;
        Shield shield;
        AnimationManager animationManager;
        /// <summary>
        /// Current speed per tick. It ramps up by acceleration and is clamped to the type's top
        /// speed.
        /// </summary>
        float velocity;

        public UnitType Type => type;
        public BuildableType BuildableType => type;
        public RenderableObject DefaultRenderableObject { get; set; }
        public CommandSet CommandSet { get; set; }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public decimal KillCash { get; set; }
        /// <summary>
        /// Clamped between 0.1 and the scaled maximum. For example, health 5 hit for 10 becomes
        /// 0.1, not -5.
        /// </summary>
        public decimal Health { get => health; set => health = GameMath.Clamp(value, 0.1m, type.MaxHealth * HealthMultiplier); }
        /// <summary>
        /// Fraction of the scaled maximum, used for health display.
        /// </summary>
        public float HealthFrac => (float)(health / (type.MaxHealth * HealthMultiplier));
        public decimal HealthMultiplier { get; set; }
        public bool IsSelected { get; set; }

        public int CurrentPathPoint { get; set; }
        public List<Vector2> Path { get; set; }

        public List<BuildQueueEntry<UnitType>> UnitBuildQueue { get; set; }
        public List<BuildQueueEntry<UpgradeType>> UpgradeBuildQueue { get; set; }

        public List<UpgradeType> UpgradeList { get; set; }

        public Unit(Renderer renderer, SoundManager soundManager, InputManager inputManager, UnitType type, Vector2 position, float rotation, decimal healthMult)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;
            this.type = type;
            // Set before Health, because the Health setter clamps against MaxHealth times this
            // multiplier.
            HealthMultiplier = healthMult;

            DefaultRenderableObject = type.DefaultRenderableObject;

            CommandSet = new CommandSet(renderer, soundManager, inputManager, type.CommandSet);

            Position = position;

            Health = type.MaxHealth * HealthMultiplier;

            CurrentPathPoint = 0;

            UnitBuildQueue = new List<BuildQueueEntry<UnitType>>();

            if (type.Shield != null)
            {
                // The shield gets the same multiplier as health.
                shield = new Shield(renderer, type.Shield, this, HealthMultiplier);
            }
            if (type.Animation != null)
            {
                animationManager = new AnimationManager(type.Animation);
            }
        }

        RenderableObject GetRenderableObject()
        {
            return DefaultRenderableObject;
        }

        public bool InSelectionBox(Vector2 selectionBoxAnchor)
        {
            return false;
        }

        public void Update(decimal creditDrawRateModifier)
        {
            if (animationManager != null)
            {
                animationManager.Update(Position);
            }

            // Only the first entry not on hold progresses each tick. Later entries wait their
            // turn.
            var unitBuildQueueEntry = UnitBuildQueue.Find(b => !b.OnHold);
            if (unitBuildQueueEntry != null)
            {
                unitBuildQueueEntry.Update(creditDrawRateModifier);
                if (unitBuildQueueEntry.CompleteFrac >= 1)
                {
                    Game.SpawnUnit(renderer, soundManager, inputManager, unitBuildQueueEntry.Type, Position, 0);
                    // Removing the finished entry lets the next Update pick up the next unheld
                    // one.
                    UnitBuildQueue.Remove(unitBuildQueueEntry);
                }
            }

            UpdateMovement();

            if (shield != null)
            {
                shield.Update();
            }
        }

        void UpdateMovement()
        {
            // Without a path, the unit neither turns nor moves.
            if (Path == null) return;

            var speed = GameMath.PerSecToPerTick(Type.Speed);
            var turnRate = GameMath.PerSecToPerTick(Type.TurnRate);

            // Measured before moving, and used at the end to decide whether to advance to the next
            // waypoint.
            var dist = Path[CurrentPathPoint].Distance(Position);

            var diff = Path[CurrentPathPoint] - Position;
            var ang = GameMath.ToDegrees((float)Math.Atan2(diff.Y, diff.X));

            // Both angles are normalized to [0, 360), because the C# remainder keeps a negative
            // sign.
            Rotation %= 360;
            if (Rotation < 0)
            {
                Rotation += 360;
            }
            ang %= 360;
            if (ang < 0)
            {
                ang += 360;
            }

            // angDiff0 is the direct gap and angDiff1 is the gap going the other way round through
            // 0. For rotation 350 and target 10, these are 340 and 20. The wrap is shorter, and
            // since rotation is over 180 the unit turns up past 360.
            float angDiff0 = Math.Abs(Rotation - ang);
            float angDiff1 = 360 - angDiff0;
            if (angDiff0 < angDiff1)
            {
                // Snaps to the target when it is within one tick's turn, so the unit does not
                // overshoot.
                if (angDiff0 <= turnRate)
                {
                    Rotation = ang;
                }
                else if (ang < Rotation)
                {
                    Rotation -= turnRate;
                }
                else
                {
                    Rotation += turnRate;
                }
            }
            else
            {
                if (angDiff1 <= turnRate)
                {
                    Rotation = ang;
                }
                else if (Rotation > 180)
                {
                    Rotation += turnRate;
                }
                else
                {
                    Rotation -= turnRate;
                }
            }

            if (Path != null)
            {
                // Acceleration is per second squared, so it is converted to per tick twice.
                var accel = GameMath.PerSecToPerTick(GameMath.PerSecToPerTick(Type.Acceleration));
                velocity += accel;
            }
            else
            {
                var brake = GameMath.PerSecToPerTick(GameMath.PerSecToPerTick(Type.Braking));
                velocity -= brake;
            }
            velocity = GameMath.Clamp(velocity, 0, speed);

            float tempVel = velocity;
            //check EMP structures
            if (!Type.Immune)
            {
                // The first structure whose EMP radius contains the unit slows it, so slows never
                // stack. Only tempVel is reduced, so the stored velocity is unaffected.
                foreach (var s in Game.MissionState.StructureList)
                    if (s.InEMPRadius(Position))
                    {
                        tempVel *= s.Type.EMPSlowFactor;
                        break;
                    }
            }

            // Moves along the current heading, not straight at the waypoint, so a turning unit
            // travels in an arc.
            var unitMove = new Vector2(GameMath.Cos(Rotation), GameMath.Sin(Rotation)) * tempVel;

            Position += unitMove;

            // Advances when the waypoint is within one tick's top-speed travel or within
            // CloseEnoughDist.
            if (dist <= speed ||
                dist <= Type.CloseEnoughDist)
            {
                CurrentPathPoint++;
            }
        }

        public void Draw()
        {
            var renderableObject = GetRenderableObject();
            // An animated unit adds the animation's spin to its heading and is tinted with the
            // animated colour.
            if (animationManager != null)
            {
                // One step above UnitZOffset draws the unit just above the selection ring.
                renderer.DrawBuffered(
                    renderableObject,
                    1,
                    Rotation + animationManager.CurrentRotation,
                    Position,
                    Game.UnitZOffset + 1,
                    animationManager.CurrentColour,
                    false);
            }
            else
            {
                renderer.DrawBuffered(
                    renderableObject,
                    1,
                    Rotation,
                    Position,
                    Game.UnitZOffset + 1,
                    false);
            }

            if (IsSelected)
            {
                // The ring is sized from the body's bounding circle.
                var selectionRadius = renderableObject.BoundingCircleRadius * Game.GameData.SelectionRadiusMultiplier;
                renderer.DrawBuffered(
                    Game.GameData.SelectedRenderableObject,
                    selectionRadius,
                    0,
                    Position,
                    Game.UnitZOffset,
                    false);
            }

            if (shield != null)
            {
                shield.Draw();
            }

            Game.DrawHealthBar(renderer, this, shield);
        }

        /// <summary>
        /// Stop cancels construction (see Structure.Stop), and a unit is never under construction,
        /// so there is nothing to cancel.
        /// </summary>
        public void Stop()
        {
        }

        public bool IsDead()
        {
            // Death is tested at 0.1, because the Health setter never goes lower.
            return Health <= 0.1m;
        }

        /// <summary>
        /// Sums the draw rate of every queued entry, held ones included.
        /// </summary>
        public decimal CalculateCreditDraw()
        {
            decimal credits = 0;
            foreach (var b in UnitBuildQueue)
            {
                credits += b.CreditDrawRate;
            }
            return credits;
        }

        public bool IsMouseHover()
        {
            var renderableObject = GetRenderableObject();
            // Takes the unit's origin into world space, through the camera to screen space, and
            // then compares it with the cursor. The radius is divided by the zoom.
            var obtainedPos = GameMath.WorldTransform(Vector2.Zero, 1, Rotation, Position);
            obtainedPos = renderer.Camera.TransformViewProjection(obtainedPos);
            obtainedPos = GameMath.ViewportTransform(obtainedPos);
            return GameMath.PointInBoundingCircle(inputManager.CursorPos, obtainedPos, renderableObject.BoundingCircleRadius / renderer.Camera.Zoom);
        }

        public void Damage(decimal damage, decimal shieldBypassFrac)
        {
            if (shield == null)
            {
                Health -= damage;
            }
            else
            {
                // The shield takes the non-bypassed share, and whatever shield.Damage returns
                // comes off health. The rest hits health directly. For example, damage 10 with
                // bypass 0.25 sends 7.5 at the shield and 2.5 straight to health.
                Health -= shield.Damage(damage * (1 - shieldBypassFrac));
                Health -= damage * shieldBypassFrac;
            }
        }

        public bool HasUpgrade(UpgradeType t)
        {
            // Matches with ==, against each entry in UpgradeList.
            foreach (var u in UpgradeList)
            {
                if (u == t)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
