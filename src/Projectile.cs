/*
 * Moves a single shot from a structure's weapon toward a target unit, one tick per Update, and
 * applies its effects on Detonate. Motion and look come from the weapon type's projectile
 * settings: speed builds up from zero by acceleration, tracking shots turn toward the target by a
 * capped rate each tick, and a trail emitter may be dropped at intervals. TimeToDie decides when
 * the shot has arrived or run out of range, and Update stops moving it from then on.
 */
using System;
using Microsoft.Xna.Framework;

namespace NextWar
{
    public class Projectile : IWorldEntity
    {
        private WeaponType type;
        private Vector2 initialPos;
        private Renderer renderer;
        private SoundManager soundManager;
        private Structure parent;

        public Vector2 Position { get; set; }

        public float Rotation { get; set; }

        public Unit Target { get; set; }

        public float MaxDist { get; set; }

        public FXList DetonateFXList { get; set; }

        /// <summary>
        /// Distance moved per tick; starts at zero and grows by the acceleration each Update until
        /// it reaches the per-tick speed.
        /// </summary>
        private float velocity;

        /// <summary>
        /// Tick of the last trail emitter spawn; because it starts at zero, the first spawn comes
        /// once TickCount reaches the delay.
        /// </summary>
        private int timeOfLastPersistentParticleEmitterSpawn;

        public Projectile(Structure parent, Renderer renderer, SoundManager soundManager, WeaponType type, Vector2 initialPos, Unit target, float maxDist, FXList detonateFXList)
        {
            this.parent = parent;
            this.type = type;
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.initialPos = initialPos;
            this.Position = initialPos;
            this.Target = target;
            this.MaxDist = maxDist;
            this.DetonateFXList = detonateFXList;

            // Aims straight at the target at launch, in degrees, so non-tracking shots fly along
            // this line for their whole life.
            Vector2 diff = this.Target.Position - this.Position;
            this.Rotation = GameMath.ToDegrees((float)Math.Atan2(diff.Y, diff.X));
        }

        /// <summary>
        /// Effects appear at the target's position but sounds play at the projectile's own
        /// position. With no detonate list, only the damage is applied, scaled by the parent
        /// structure's multiplier.
        /// </summary>
        public void Detonate()
        {
            if (this.DetonateFXList != null)
            {
                foreach (ParticleEmitterType particleEmitterType in this.DetonateFXList.ParticleEmitterList)
                {
                    Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, this.Target.Position));
                }
                foreach (SoundType soundType in this.DetonateFXList.SoundList)
                {
                    this.soundManager.PlaySound(soundType, this.Position);
                }
            }
            Game.DoDamageToUnits(this.Target, type, this.Position, this.parent.CalculateCumulativeDamageMultiplier());
        }

        /// <summary>
        /// Non-tracking shots expire after travelling MaxDist from launch. Any shot expires once
        /// the target is within one tick's travel or within CloseEnoughDist, so it cannot step past
        /// the target between checks.
        /// </summary>
        public bool TimeToDie()
        {
            if (!this.type.Projectile.Tracking && 
                Vector2Extensions.Distance(this.Position, this.initialPos) >= MaxDist)
            {
                return true;
            }

            float dist = Vector2Extensions.Distance(this.Position, this.Target.Position);
            if (dist <= this.velocity || dist <= this.type.Projectile.CloseEnoughDist)
            {
                return true;
            }

            return false;
        }

        public void Draw()
        {
            this.renderer.DrawBuffered(this.type.Projectile.RenderableObject, 1.0f, this.Rotation, this.Position, Game.ProjectileZOffset, false);
        }

        public void Update()
        {
            if (TimeToDie())
            {
                return;
            }

            // Speed and turn rate are stored per second and converted to per-tick amounts here.
            float speed = GameMath.PerSecToPerTick(this.type.Projectile.Speed);
            float turnRate = GameMath.PerSecToPerTick(this.type.Projectile.TurnRate);

            if (this.type.Projectile.Tracking)
            {
                Vector2 diff;
                float targetAngle;
                float diff1, diff2;

                diff = this.Target.Position - this.Position;
                targetAngle = GameMath.ToDegrees((float)Math.Atan2(diff.Y, diff.X));

                // precision issues correction
                this.Rotation %= 360f;
                if (this.Rotation < 0)
                {
                    this.Rotation += 360f;
                }
                targetAngle %= 360f;
                if (targetAngle < 0)
                {
                    targetAngle += 360f;
                }

                // diff1 is the gap going straight between the two angles and diff2 the gap going
                // round through 0; the smaller one picks the turn direction. For example, rotation
                // 350 and target 10 give diff1 340 and diff2 20, so the wrap path is taken.
                diff1 = Math.Abs(this.Rotation - targetAngle);
                diff2 = 360 - diff1;
                if (diff1 < diff2)
                {
                    // Snaps to the target angle when it is within one tick's turn, so the heading
                    // does not swing back and forth around it.
                    if (diff1 <= turnRate)
                    {
                        this.Rotation = targetAngle;
                    }
                    else
                    {
                        if (targetAngle < this.Rotation)
                        {
                            this.Rotation -= turnRate;
                        }
                        else
                        {
                            this.Rotation += turnRate;
                        }
                    }
                }
                else
                {
                    if (diff2 <= turnRate)
                    {
                        this.Rotation = targetAngle;
                    }
                    else
                    {
                        // On the wrap path, a heading above 180 turns upward past 360 and one at
                        // or below 180 turns downward past 0. With a turn rate of 5, 350 becomes
                        // 355 and 10 becomes 5; the next Update's normalising brings any result
                        // back into range.
                        if (this.Rotation > 180)
                        {
                            this.Rotation += turnRate;
                        }
                        else
                        {
                            this.Rotation -= turnRate;
                        }
                    }
                }
            }

            if (this.velocity < this.type.Projectile.Speed)
            {
                // Acceleration is per second squared, so it is converted twice to give a per-tick
                // change in a per-tick velocity.
                float accelPerTick = GameMath.PerSecToPerTick(GameMath.PerSecToPerTick(this.type.Projectile.Acceleration));
                this.velocity += accelPerTick;
                // Clamping keeps velocity between zero and the per-tick speed.
                this.velocity = GameMath.Clamp(this.velocity, 0, speed);
            }

            Vector2 velocityVector = new Vector2(GameMath.Cos(this.Rotation), GameMath.Sin(this.Rotation)) * this.velocity;
            this.Position += velocityVector;

            if (this.type.Projectile.PersistentParticleEmitter != null)
            {
                // Converts seconds to frames and rounds: a delay of 0.1 s at a frame rate of 60
                // gives 6 frames.
                int spawnDelayInFrames = (int)Math.Round(this.type.Projectile.PersistentParticleEmitterSpawnDelay * Game.FrameRate, 0);

                if (Game.TickCount - this.timeOfLastPersistentParticleEmitterSpawn >= spawnDelayInFrames)
                {
                    this.timeOfLastPersistentParticleEmitterSpawn = Game.TickCount;
                    Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(this.type.Projectile.PersistentParticleEmitter, this.Position));
                }
            }
        }
    }
}
