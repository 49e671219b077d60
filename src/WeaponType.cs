/*
 * Holds one weapon's configured stats and works out several of them live from game state. Setters
 * only store raw values, while the getters for range, damage, damage radius, shield bypass and
 * bounce multiplier recompute on every read. They check star-system ownership in
 * Game.CampaignState and whether Game.HasUpgrade reports the linked upgrade. An owned upgrade
 * replaces the base value, and for damage the campaign factor is then applied on top. Reading
 * these getters needs Game.MissionState set, and in campaign missions Game.CampaignState too, and
 * results can change between reads as ownership changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class WeaponType
    {
        /// <summary>
        /// Raw value from the setter; the getter applies the bonus.
        /// </summary>
        private float range;

        public float Range
        {
            get
            {
                // Only the setter's raw value is stored; the bonus is recomputed per read, so
                // writing back a read value would compound it. Example: 400 stored reads as 420
                // while Alpha Centauri is friendly.
                float multiplier = 1.0f;
                if (Game.MissionState.IsCampaignMission &&
                    Game.CampaignState.StarSystemState[(int)StarSystem.AlphaCentauri].IsFriendly)
                {
                    multiplier += 0.05f;
                }
                return range * multiplier;
            }
            set
            {
                this.range = value;
            }
        }

        /// <summary>
        /// Base damage; both getter branches apply the campaign factor.
        /// </summary>
        private decimal primaryDamage;

        public decimal PrimaryDamage
        {
            get
            {
                // Bonuses add rather than multiply: with Hyperion and Sol both friendly the factor
                // is 1.3, so 50 damage reads as 65.
                decimal primaryDamageGlobalMult = 1.0M;
                if (Game.MissionState.IsCampaignMission)
                {
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.Hyperion].IsFriendly)
                    {
                        primaryDamageGlobalMult += 0.1M;
                    }
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.Sol].IsFriendly)
                    {
                        primaryDamageGlobalMult += 0.2M;
                    }
                }

                // An owned damage upgrade replaces the base value instead of adding to it, and the
                // campaign factor then scales the upgrade's value: 80 with Hyperion friendly reads
                // as 88.
                if (this.DamageUpgrade != null && Game.HasUpgrade(this.DamageUpgrade.Upgrade))
                {
                    return this.DamageUpgrade.PrimaryDamage * primaryDamageGlobalMult;
                }
                else
                {
                    return primaryDamage * primaryDamageGlobalMult;
                }
            }
            set
            {
                this.primaryDamage = value;
            }
        }

        private float primaryDamageRadius;

        /// <summary>
        /// Radius has no campaign bonus; an owned radius upgrade simply replaces the base radius.
        /// </summary>
        public float PrimaryDamageRadius
        {
            get
            {
                if (this.DamageRadiusUpgrade != null && Game.HasUpgrade(this.DamageRadiusUpgrade.Upgrade))
                {
                    return this.DamageRadiusUpgrade.PrimaryDamageRadius;
                }
                else
                {
                    return primaryDamageRadius;
                }
            }
            set
            {
                this.primaryDamageRadius = value;
            }
        }

        private decimal secondaryDamage;

        public decimal SecondaryDamage
        {
            get
            {
                // Uses the same campaign factor as PrimaryDamage, applied to the upgrade's
                // secondary value when the upgrade is owned.
                decimal secondaryDamageGlobalMult = 1.0M;
                if (Game.MissionState.IsCampaignMission)
                {
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.Hyperion].IsFriendly)
                    {
                        secondaryDamageGlobalMult += 0.1M;
                    }
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.Sol].IsFriendly)
                    {
                        secondaryDamageGlobalMult += 0.2M;
                    }
                }

                if (this.DamageUpgrade != null && Game.HasUpgrade(this.DamageUpgrade.Upgrade))
                {
                    return this.DamageUpgrade.SecondaryDamage * secondaryDamageGlobalMult;
                }
                else
                {
                    return secondaryDamage * secondaryDamageGlobalMult;
                }
            }
            set
            {
                this.secondaryDamage = value;
            }
        }

        private float secondaryDamageRadius;

        /// <summary>
        /// Shares DamageRadiusUpgrade with PrimaryDamageRadius, so owning that upgrade changes both
        /// radii together.
        /// </summary>
        public float SecondaryDamageRadius
        {
            get
            {
                if (this.DamageRadiusUpgrade != null && Game.HasUpgrade(this.DamageRadiusUpgrade.Upgrade))
                {
                    return this.DamageRadiusUpgrade.SecondaryDamageRadius;
                }
                else
                {
                    return secondaryDamageRadius;
                }
            }
            set
            {
                this.secondaryDamageRadius = value;
            }
        }

        public float FireDelay { get; set; }

        public bool IsLaser { get; set; }

        public Vector2 FireOffset { get; set; }

        private decimal shieldBypassFrac;

        /// <summary>
        /// An owned shield bypass upgrade replaces the stored fraction outright, with no campaign
        /// bonus.
        /// </summary>
        public decimal ShieldBypassFrac
        {
            get
            {
                if (this.ShieldBypassUpgrade != null && Game.HasUpgrade(this.ShieldBypassUpgrade.Upgrade))
                {
                    return this.ShieldBypassUpgrade.ShieldBypassFrac;
                }
                else
                {
                    return shieldBypassFrac;
                }
            }
            set
            {
                this.shieldBypassFrac = value;
            }
        }

        public Color LaserColour { get; set; }

        public Color LaserFinalColour { get; set; }

        public bool CanLink { get; set; }

        public int MaxBounce { get; set; }

        public float BounceRadius { get; set; }

        private float bounceMultiplier;

        /// <summary>
        /// An owned bounce multiplier upgrade replaces the stored value; no campaign bonus applies.
        /// </summary>
        public float BounceMultiplier 
        {
            get
            {
                if (this.BounceMultiplierUpgrade != null && Game.HasUpgrade(this.BounceMultiplierUpgrade.Upgrade))
                {
                    return this.BounceMultiplierUpgrade.BounceMultiplier;
                }
                else
                {
                    return bounceMultiplier;
                }
            }
            set 
            {
                this.bounceMultiplier = value;
            }
        }

        public float LaserLifetime { get; set; }

        public string LaserRenderableObjectName { get; set; }

        public RenderableObject LaserRenderableObject { get; set; }

        public float LaserThickness { get; set; }

        public bool MustCharge { get; set; }

        public float ChargeTime { get; set; }

        public FXList ChargeFXList { get; set; }

        public FXList FireFXList { get; set; }

        public FXList DetonateFXList { get; set; }

        public ProjectileType Projectile { get; set; }

        /// <summary>
        /// The upgrade properties may be null; each getter checks for null before asking
        /// Game.HasUpgrade.
        /// </summary>
        public BounceMultiplierUpgrade BounceMultiplierUpgrade { get; set; }

        public DamageUpgrade DamageUpgrade { get; set; }

        public DamageRadiusUpgrade DamageRadiusUpgrade { get; set; }

        public ShieldBypassUpgrade ShieldBypassUpgrade { get; set; }

        public CumulativeWeaponUpgrade CumulativeWeaponUpgrade { get; set; }
    }
}
