/*
 * Builds the game's fixed catalogue of upgrade definitions, as plain data with no logic. A single
 * loader method stores it in one array. The catalogue has 41 entries in two groups. The first
 * eleven are standalone upgrades with their own build time or cost. The other thirty form five
 * chains of six numbered levels each, for the laser, advanced laser, rail, prism and doom tower
 * families. In each chain, every level after the first names the level before it as its
 * prerequisite. The chains set PerInstance to true and BuildTime to zero.
 */
using Microsoft.Xna.Framework;

namespace NextWar
{
    public partial class Game : global::Microsoft.Xna.Framework.Game
    {
        #region Loader
        private partial class Loader
        {
            /// <summary>
            /// Assigns a brand-new array on every call, so calling it again replaces the earlier
            /// catalogue rather than adding to it. Any code that held the old array keeps the stale
            /// one. The method reads no input and cannot fail on data, because every value is a
            /// literal. It must run before anything reads the loader's upgradeTypes field. Until
            /// then, that field holds whatever it held before, possibly null. Entry order is fixed
            /// by the initializer, so any code that relies on positions depends on this exact
            /// sequence.
            /// </summary>
            private void InitUpgradeTypes()
            {
                // Prerequisites refer to other entries by Name, not by DisplayName. The labels
                // "Upgrade 1" through "Upgrade 6" repeat in all five tower chains, so only Name
                // tells the chains apart. Every Name here is distinct, and each
                // RequiredUpgradeName matches an entry declared just before it. Within a chain,
                // each level costs about one and a half times the one before. For example, the
                // doom tower chain runs 2500, 3750, 5625, 8450, 12675 and 19000, which totals
                // 52000 to reach level six. The laser chain starts at 50 and totals 1100.
                this.upgradeTypes =
                    new UpgradeType[]
                    {
                        new UpgradeType()
                        {
                            // The eleven standalone entries set no RequiredUpgradeName and leave
                            // PerInstance unset, so both keep UpgradeType's defaults. Interest and
                            // Repair also leave BuildTime unset, unlike the others, which give it
                            // explicitly in seconds-like float units from 10 to 60. Only the
                            // DoomTower entry sets IsDoomTowerUpgrade. Its Name differs from the
                            // per-instance DoomTower1Upgrade through DoomTower6Upgrade chain, so
                            // the two never collide. Costs are decimal literals, so totals such as
                            // 1000 plus 1500 stay exact, with no binary rounding. Editing a Name
                            // here means updating every RequiredUpgradeName that points to it.
                            DisplayName = "Advanced Lasers",
                            BuildTime = 20f,
                            Name = "AdvancedLasers",
                            Cost = 1000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Doom Tower",
                            IsDoomTowerUpgrade = true,
                            BuildTime = 60f,
                            Name = "DoomTower",
                            Cost = 4000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Headquarters Shield",
                            BuildTime = 15f,
                            Name = "HeadquartersShield",
                            Cost = 1500m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Reinforced Concrete",
                            BuildTime = 10f,
                            Name = "ReinforcedConcrete",
                            Cost = 1500m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Defensive Fortress",
                            BuildTime = 20f,
                            Name = "DefensiveFortress",
                            Cost = 2000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Field Intensifiers",
                            BuildTime = 10f,
                            Name = "FieldIntensifiers",
                            Cost = 1000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Beam Refocusers",
                            BuildTime = 10f,
                            Name = "BeamRefocusers",
                            Cost = 1000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Phase Shifters",
                            BuildTime = 15f,
                            Name = "PhaseShifters",
                            Cost = 1500m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "High Explosive Rounds",
                            BuildTime = 15f,
                            Name = "HERounds",
                            Cost = 1500m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Interest",
                            Name = "InterestUpgrade",
                            Cost = 150m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Repair",
                            Name = "RepairUpgrade",
                            Cost = 1000m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 1",
                            PerInstance = true,
                            BuildTime = 0f,
                            Name = "LaserTower1Upgrade",
                            Cost = 50m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 2",
                            PerInstance = true,
                            RequiredUpgradeName = "LaserTower1Upgrade",
                            BuildTime = 0f,
                            Name = "LaserTower2Upgrade",
                            Cost = 75m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 3",
                            PerInstance = true,
                            RequiredUpgradeName = "LaserTower2Upgrade",
                            BuildTime = 0f,
                            Name = "LaserTower3Upgrade",
                            Cost = 125m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 4",
                            PerInstance = true,
                            RequiredUpgradeName = "LaserTower3Upgrade",
                            BuildTime = 0f,
                            Name = "LaserTower4Upgrade",
                            Cost = 175m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 5",
                            PerInstance = true,
                            RequiredUpgradeName = "LaserTower4Upgrade",
                            BuildTime = 0f,
                            Name = "LaserTower5Upgrade",
                            Cost = 275m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 6",
                            PerInstance = true,
                            RequiredUpgradeName = "LaserTower5Upgrade",
                            BuildTime = 0f,
                            Name = "LaserTower6Upgrade",
                            Cost = 400m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 1",
                            PerInstance = true,
                            BuildTime = 0f,
                            Name = "AdvLaserTower1Upgrade",
                            Cost = 250m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 2",
                            PerInstance = true,
                            RequiredUpgradeName = "AdvLaserTower1Upgrade",
                            BuildTime = 0f,
                            Name = "AdvLaserTower2Upgrade",
                            Cost = 375m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 3",
                            PerInstance = true,
                            RequiredUpgradeName = "AdvLaserTower2Upgrade",
                            BuildTime = 0f,
                            Name = "AdvLaserTower3Upgrade",
                            Cost = 575m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 4",
                            PerInstance = true,
                            RequiredUpgradeName = "AdvLaserTower3Upgrade",
                            BuildTime = 0f,
                            Name = "AdvLaserTower4Upgrade",
                            Cost = 850m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 5",
                            PerInstance = true,
                            RequiredUpgradeName = "AdvLaserTower4Upgrade",
                            BuildTime = 0f,
                            Name = "AdvLaserTower5Upgrade",
                            Cost = 1275m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 6",
                            PerInstance = true,
                            RequiredUpgradeName = "AdvLaserTower5Upgrade",
                            BuildTime = 0f,
                            Name = "AdvLaserTower6Upgrade",
                            Cost = 1900m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 1",
                            PerInstance = true,
                            BuildTime = 0f,
                            Name = "RailTower1Upgrade",
                            Cost = 100m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 2",
                            PerInstance = true,
                            RequiredUpgradeName = "RailTower1Upgrade",
                            BuildTime = 0f,
                            Name = "RailTower2Upgrade",
                            Cost = 150m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 3",
                            PerInstance = true,
                            RequiredUpgradeName = "RailTower2Upgrade",
                            BuildTime = 0f,
                            Name = "RailTower3Upgrade",
                            Cost = 225m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 4",
                            PerInstance = true,
                            RequiredUpgradeName = "RailTower3Upgrade",
                            BuildTime = 0f,
                            Name = "RailTower4Upgrade",
                            Cost = 350m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 5",
                            PerInstance = true,
                            RequiredUpgradeName = "RailTower4Upgrade",
                            BuildTime = 0f,
                            Name = "RailTower5Upgrade",
                            Cost = 525m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 6",
                            PerInstance = true,
                            RequiredUpgradeName = "RailTower5Upgrade",
                            BuildTime = 0f,
                            Name = "RailTower6Upgrade",
                            Cost = 775m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 1",
                            PerInstance = true,
                            BuildTime = 0f,
                            Name = "PrismTower1Upgrade",
                            Cost = 125m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 2",
                            PerInstance = true,
                            RequiredUpgradeName = "PrismTower1Upgrade",
                            BuildTime = 0f,
                            Name = "PrismTower2Upgrade",
                            Cost = 200m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 3",
                            PerInstance = true,
                            RequiredUpgradeName = "PrismTower2Upgrade",
                            BuildTime = 0f,
                            Name = "PrismTower3Upgrade",
                            Cost = 300m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 4",
                            PerInstance = true,
                            RequiredUpgradeName = "PrismTower3Upgrade",
                            BuildTime = 0f,
                            Name = "PrismTower4Upgrade",
                            Cost = 425m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 5",
                            PerInstance = true,
                            RequiredUpgradeName = "PrismTower4Upgrade",
                            BuildTime = 0f,
                            Name = "PrismTower5Upgrade",
                            Cost = 650m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 6",
                            PerInstance = true,
                            RequiredUpgradeName = "PrismTower5Upgrade",
                            BuildTime = 0f,
                            Name = "PrismTower6Upgrade",
                            Cost = 950m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 1",
                            PerInstance = true,
                            BuildTime = 0f,
                            Name = "DoomTower1Upgrade",
                            Cost = 2500m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 2",
                            PerInstance = true,
                            RequiredUpgradeName = "DoomTower1Upgrade",
                            BuildTime = 0f,
                            Name = "DoomTower2Upgrade",
                            Cost = 3750m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 3",
                            PerInstance = true,
                            RequiredUpgradeName = "DoomTower2Upgrade",
                            BuildTime = 0f,
                            Name = "DoomTower3Upgrade",
                            Cost = 5625m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 4",
                            PerInstance = true,
                            RequiredUpgradeName = "DoomTower3Upgrade",
                            BuildTime = 0f,
                            Name = "DoomTower4Upgrade",
                            Cost = 8450m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 5",
                            PerInstance = true,
                            RequiredUpgradeName = "DoomTower4Upgrade",
                            BuildTime = 0f,
                            Name = "DoomTower5Upgrade",
                            Cost = 12675m
                        }
                        ,
                        new UpgradeType()
                        {
                            DisplayName = "Upgrade 6",
                            PerInstance = true,
                            RequiredUpgradeName = "DoomTower5Upgrade",
                            BuildTime = 0f,
                            Name = "DoomTower6Upgrade",
                            Cost = 19000m
                        }
                        ,
                    };
            }
        }
        #endregion
    }
}
