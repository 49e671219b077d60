/*
 * Definitions of things that can be built: a shared name, build time and cost, extended by
 * upgrades, buildables and units. Two getters adjust the stored value from global mission and
 * campaign state on every read, so the result can change during play while the stored field keeps
 * what was set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class ConstructibleType : INamedDefinition
    {
        public string Name { get; set; }
        public virtual float BuildTime { get; set; }
        public decimal Cost { get; set; }
    }

    public class UpgradeType : ConstructibleType
    {
        public string DisplayName { get; set; }
        float buildTime;
        public bool PerInstance { get; set; }
        public bool IsDoomTowerUpgrade { get; set; }
        public UpgradeType RequiredUpgrade { get; set; }
        public string RequiredUpgradeName { get; set; }

        /// <summary>
        /// In a campaign mission each of the two checked systems that is friendly cuts 10 percent:
        /// a stored 10 s with both friendly reads as 10 × 0.8 = 8 s. Outside campaigns the stored
        /// value comes back unchanged.
        /// </summary>
        public override float BuildTime
        {
            get
            {
                if (Game.MissionState.IsCampaignMission)
                {
                    float reduction = 1.0f;
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.EpsilonEridani].IsFriendly)
                        reduction -= 0.1f;
                    if (Game.CampaignState.StarSystemState[(int)StarSystem.Sol].IsFriendly)
                        reduction -= 0.1f;
                    return buildTime*reduction;
                }

                return buildTime;
            }
            set
            {
                buildTime = value;
            }
        }
    }

    public class BuildableType : ConstructibleType, IAnimatableType
    {
        public CommandSetDefinition CommandSet { get; set; }
        public string CommandSetName { get; set; }
        decimal maxHealth;
        public decimal MaxHealth
        {
            get
            {
                // In a campaign, a headquarters structure gets 20 percent more when TauCeti is
                // friendly, so 1000 reads as 1200.
                Decimal reduction = 1.0M;

                if (Game.MissionState.IsCampaignMission && this is StructureType && ((StructureType)this).IsHeadquarters && Game.CampaignState.StarSystemState[(int)StarSystem.TauCeti].IsFriendly)
                    reduction += 0.2M;

                // Once the health upgrade is owned, its MaxHealth replaces the stored value, and
                // the multiplier above still applies.
                if (HealthUpgrade != null && Game.HasUpgrade(HealthUpgrade.Upgrade))
                {
                    return HealthUpgrade.MaxHealth * reduction;
                }
                return maxHealth * reduction;
            }
            set
            {
                maxHealth = value;
            }
        }
        public RenderableObject DefaultRenderableObject { get; set; }
        public string DefaultRenderableObjectName { get; set; }
        public RenderableObject IconRenderableObject { get; set; }
        public string IconRenderableObjectName { get; set; }
        public Vector2 Size { get; set; }
        public HealthUpgrade HealthUpgrade { get; set; }
        public AnimationSettings Animation { get; set; }
    }

    public class UnitType : BuildableType
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool Immune { get; set; }
        public FXList DeathFXList { get; set; }
        public float Speed { get; set; }
        public float TurnRate { get; set; }
        public float Acceleration { get; set; }
        public float Braking { get; set; }
        public float CloseEnoughDist { get; set; }
        public decimal DeathDamage { get; set; }
        public ShieldType Shield { get; set; }

        /// <summary>
        /// Draws the unit sprite, then, if it has a shield, the shared shield sprite at the same
        /// spot, scaled by scale times bounding radius times RadiusMult: scale 1, radius 20 and
        /// mult 1.5 give 30.
        /// </summary>
        public void DrawPreview(Renderer renderer, float scale, float rotation, Vector2 position, int z, Color color)
        {
            renderer.DrawBuffered(DefaultRenderableObject, scale, rotation, position, z, color);
            if (Shield != null)
            {
                scale = scale * DefaultRenderableObject.BoundingCircleRadius * Shield.RadiusMult;
                renderer.DrawBuffered(Game.GameData.ShieldRenderableObject, scale, 0f, position, z, Shield.Colour);
            }
        }
    }
}
