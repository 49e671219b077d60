/*
 * Tracks a shield's health around a parent buildable. Health is held between zero and MaxHealth
 * times HealthMultiplier; Damage lowers it and returns what it could not absorb. Update
 * regenerates after a quiet period following damage, and Draw renders a circle scaled from the
 * parent's bounding radius, tinted by health and flashed toward HitColour after hits.
 */
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class Shield
    {
        private Renderer renderer;

        private ShieldType type;
        public ShieldType Type
        {
            get
            {
                return type;
            }
        }

        private IBuildable parent;

        /// <summary>
        /// Written only through the Health setter, so it stays clamped.
        /// </summary>
        private decimal health;
        public decimal Health
        {
            get
            {
                return health;
            }

            set
            {
                health = GameMath.Clamp(value, 0.0M, type.MaxHealth * HealthMultiplier);
            }
        }

        /// <summary>
        /// For example, health 50 with MaxHealth 100 and multiplier 2 gives 0.25.
        /// </summary>
        public float HealthFrac
        {
            get
            {
                return (float)(health / (type.MaxHealth * HealthMultiplier));
            }
        }

        public decimal HealthMultiplier {get; set;}

        /// <summary>
        /// Tick counts: the first restarts the recharge delay, the second starts the hit-colour
        /// fade.
        /// </summary>
        private int timeOfLastDamage;
        private int timeOfLastPulse;

        public Shield(Renderer renderer, ShieldType type, IBuildable parent)
        {
            this.type = type;
            this.parent = parent;
            this.renderer = renderer;
            HealthMultiplier = 1.0M;

            Health = type.MaxHealth;
        }

        public Shield(Renderer renderer, ShieldType type, IBuildable parent, decimal healthMult)
        {
            this.type = type;
            this.parent = parent;
            this.renderer = renderer;
            HealthMultiplier = healthMult;

            // Starts full, at the multiplied capacity.
            Health = type.MaxHealth * healthMult;
        }

        public void Update()
        {
            if (Health < type.MaxHealth * HealthMultiplier)
            {
                int waitTime = GameMath.ToTicks(type.DamageWaitTime);
                if (Game.TickCount - timeOfLastDamage >= waitTime)
                {
                    // E.g. RechargeRate 0.3, MaxHealth 100, multiplier 1 adds 0.5 per call; the
                    // setter caps the total.
                    Health += type.RechargeRate * type.MaxHealth * HealthMultiplier / 60.0M;
                }
            }
        }

        public void Draw()
        {
            // Fades from quarter intensity at zero health to the full colour at full health.
            Color c = GameMath.Lerp(new Color(type.Colour.ToVector4() / 4.0f), type.Colour, HealthFrac);
         
            if (Health == 0.0M)
            {
                // All-zero colour, so an empty shield draws nothing visible.
                c = new Color();
            }

            Color c2;
            if (type.HitColourFadeTime != 0.0f)
            {
                // p rises from 0 at the hit to 1 after the fade time, moving the colour from
                // HitColour back to c.
                var p = (float)(Game.TickCount - timeOfLastPulse) / GameMath.ToTicks(type.HitColourFadeTime);
                p = GameMath.Clamp(p, 0, 1);

                c2 = GameMath.Lerp(type.HitColour, c, p);
            }
            else
            {
                c2 = c;
            }

            float radius = parent.DefaultRenderableObject.BoundingCircleRadius * type.RadiusMult;

            renderer.DrawBuffered(Game.GameData.ShieldRenderableObject, radius, 0.0f, parent.Position, Game.ShieldZOffset, c2, false);
        }

        //returns the overflow damage
        public decimal Damage(decimal damage)
        {
            // Updated even at zero health, so hits on an empty shield keep delaying recharge.
            timeOfLastDamage = Game.TickCount;

            if (Health != 0.0M)
            {
                timeOfLastPulse = Game.TickCount;
            }

            decimal overflowDamage = 0.0M;
            // E.g. health 30 and damage 50 give overflow 20 and health clamped to 0.
            if (Health < damage)
            {
                overflowDamage = damage - Health;
            }

            Health -= damage;

            return overflowDamage;
        }
    }
}
