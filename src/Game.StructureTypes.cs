/*
 * Builds the game's table of sixteen structure definitions in one pass. InitStructureTypes creates
 * each StructureType in turn and attaches its nested settings objects: weapon, projectile, effect
 * lists, upgrades and colour animation. It writes each entry to a fixed index of a local array.
 * When every slot is filled, it assigns the array to structureTypes. Slots 0–7 hold playable
 * structures; slots 8–15 hold Cine_ variants that reuse the same renderable names, leave out build
 * icons and cumulative weapon upgrades, and differ in a few numbers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        partial class Loader
        {
			
			/// <summary>
			/// Takes no parameters and builds every object anew, so nothing from an earlier call is
			/// reused. Nothing here checks whether structureTypes already holds a table, so a
			/// second call replaces the whole table with sixteen new definitions of equal value.
			/// </summary>
			private void InitStructureTypes()
			{
                // The length is fixed at 16, and each entry below writes to a hard-coded index
                // from 0 to 15. To add a structure, raise this size and give the new entry an
                // unused index. An index of 16 or more throws IndexOutOfRangeException, a reused
                // index overwrites the earlier entry, and a slot that is never assigned stays
                // null.
                StructureType[] array = new StructureType[16];
                
                // Slot 0 is the playable headquarters, one of only two entries with IsHeadquarters
                // true (the other is slot 8). It sets no BuildLimit, so that property keeps
                // whatever value StructureType starts with.
                StructureType structureType = new StructureType();
                // This is the only playable entry with a ShieldUpgrade. MaxHealth and RechargeRate
                // are decimal literals (m suffix), while DamageWaitTime, RadiusMult and
                // HitColourFadeTime are float, so any code combining them needs a conversion.
                structureType.ShieldUpgrade = new ShieldUpgrade
                {
                    UpgradeName = "HeadquartersShield",
                    MaxHealth = 500m,
                    RechargeRate = 0.1m,
                    DamageWaitTime = 5f,
                    RadiusMult = 2f,
                    Colour = new Color(0f, 0.75f, 1f, 1f),
                    HitColour = new Color(0.5f, 1f, 1f, 1f),
                    HitColourFadeTime = 1f
                };
                // Every other entry sets IsHeadquarters to false explicitly, so a structure is a
                // headquarters only where this line says true.
                structureType.IsHeadquarters = true;
                // All sixteen entries use the same BuildRadius of 1000. Changing it here makes
                // this entry the only exception.
                structureType.BuildRadius = 1000f;
                // The command set is looked up by name. The two headquarters entries (slots 0 and
                // 8) share HumanHeadquartersCommandSet.
                structureType.CommandSetName = "HumanHeadquartersCommandSet";
                structureType.MaxHealth = 2000m;
                structureType.DefaultRenderableObjectName = "HumanHeadquarters";
                // Only slots 0–7 set IconRenderableObjectName; none of the eight Cine_ entries
                // does.
                structureType.IconRenderableObjectName = "BuildHQCommandButton";
                structureType.Size = new Vector2(256f, 256f);
                // HealthUpgrade carries a second MaxHealth of 2500 under the name
                // ReinforcedConcrete, 500 above the base 2000 set just before. Slot 8 has no
                // HealthUpgrade at all.
                structureType.HealthUpgrade = new HealthUpgrade
                {
                    UpgradeName = "ReinforcedConcrete",
                    MaxHealth = 2500m
                };
                // The headquarters, tech centre, EMP tower and doom tower animations, and their
                // Cine_ copies, use Multiplicative blending with a Full cycle and no BlendDelay or
                // Sweep. The four weapon towers instead use Additive, Half, BlendDelay 2 and
                // Sweep. Here StartColour and EndColour differ only in green: 0.75 against 1.
                structureType.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.75f, 0f, 1f),
                    EndColour = new Color(0f, 1f, 0f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 1f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                // Name matches DefaultRenderableObjectName for the playable entries. The cinematic
                // entries add a Cine_ prefix to Name but keep the unprefixed renderable name.
                structureType.Name = "HumanHeadquarters";
                // BuildTime is float and Cost is decimal. At 1, this is among the shortest build
                // times, and its Cost of 5000 is shared only with the doom towers.
                structureType.BuildTime = 1f;
                structureType.Cost = 5000m;
                array[0] = structureType;

                // Slot 1 is the only entry that sets IsTechCentre and the only one that sets
                // BuildLimit, fixed at 1. Its cinematic counterpart in slot 9 sets neither.
                StructureType structureType2 = new StructureType();
                structureType2.BuildLimit = 1;
                structureType2.IsHeadquarters = false;
                structureType2.IsTechCentre = true;
                structureType2.BuildRadius = 1000f;
                structureType2.CommandSetName = "TechCentreCommandSet";
                structureType2.MaxHealth = 1000m;
                structureType2.DefaultRenderableObjectName = "TechCentre";
                structureType2.IconRenderableObjectName = "BuildTechCentreCommandButton";
                // The tech centres are 192 by 192, between the 256 of the headquarters and the 128
                // of the doom towers. The other towers are 64.
                structureType2.Size = new Vector2(192f, 192f);
                structureType2.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.75f, 0f, 1f),
                    EndColour = new Color(0f, 1f, 0f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 1f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType2.Name = "TechCentre";
                // BuildTime 10 here, against 25 for Cine_TechCentre.
                structureType2.BuildTime = 10f;
                structureType2.Cost = 1000m;
                array[1] = structureType2;

                // Slot 2 is the basic laser tower. Its WeaponType is configured completely,
                // including both FX lists, the shield-bypass upgrade and the six-level cumulative
                // upgrade, before it is assigned to Weapon.
                StructureType structureType3 = new StructureType();
                structureType3.IsHeadquarters = false;
                structureType3.BuildRadius = 1000f;
                WeaponType weaponType = new WeaponType();
                weaponType.Range = 200f;
                // Laser weapons here use a PrimaryDamageRadius of 0. Only the rail weapons (75)
                // and the doom weapons (150) set a non-zero radius.
                weaponType.PrimaryDamage = 50m;
                weaponType.PrimaryDamageRadius = 0f;
                weaponType.FireDelay = 1f;
                weaponType.FireOffset = new Vector2(0f, 0f);
                weaponType.IsLaser = true;
                // LaserFinalColour keeps the RGB of LaserColour (1, 0.2, 0.1) and drops alpha from
                // 1 to 0. The prism and doom weapons instead go from Color.White to Color.Black.
                weaponType.LaserColour = new Color(1f, 0.2f, 0.1f, 1f);
                weaponType.LaserFinalColour = new Color(1f, 0.2f, 0.1f, 0f);
                // CanLink is false for every laser weapon except the two prism weapons. The doom
                // weapons never set it.
                weaponType.CanLink = false;
                weaponType.LaserLifetime = 0.2f;
                weaponType.LaserRenderableObjectName = "Laser";
                weaponType.LaserThickness = 7f;
                // FireFXList and DetonateFXList are separate FXList instances, each with its own
                // new List<string>, so editing one entry's lists cannot change another's. The fire
                // list holds only RedSparks; the detonate list adds RedLaserFlare and
                // RedLaserDistort after it.
                FXList fXList = new FXList();
                fXList.SoundNameList = new List<string> { "LaserTowerFire" };
                fXList.ParticleEmitterNameList = new List<string> { "RedSparks" };
                weaponType.FireFXList = fXList;
                FXList fXList2 = new FXList();
                fXList2.SoundNameList = new List<string> { "LaserTowerFire" };
                fXList2.ParticleEmitterNameList = new List<string> { "RedSparks", "RedLaserFlare", "RedLaserDistort" };
                weaponType.DetonateFXList = fXList2;
                // The upgrade name PhaseShifters with a decimal ShieldBypassFrac of 0.25 is set on
                // all four laser-tower weapons (slots 2, 3, 10 and 11). Each has its own object,
                // so changing the fraction here leaves the others at 0.25.
                weaponType.ShieldBypassUpgrade = new ShieldBypassUpgrade
                {
                    UpgradeName = "PhaseShifters",
                    ShieldBypassFrac = 0.25m
                };
                // Each CumulativeWeaponUpgrade pairs six upgrade names, Upgrade0Name to
                // Upgrade5Name, with renderable names UpgradeLevel1 to UpgradeLevel6, so index n
                // carries names ending in n+1. Only the five playable weapon structures (slots 2,
                // 3, 4, 5 and 7) get one; their cinematic copies don't.
                CumulativeWeaponUpgrade cumulativeWeaponUpgrade = new CumulativeWeaponUpgrade();
                cumulativeWeaponUpgrade.Upgrade0Name = "LaserTower1Upgrade";
                cumulativeWeaponUpgrade.Upgrade0RenderableObjectName = "UpgradeLevel1";
                cumulativeWeaponUpgrade.Upgrade1Name = "LaserTower2Upgrade";
                cumulativeWeaponUpgrade.Upgrade1RenderableObjectName = "UpgradeLevel2";
                cumulativeWeaponUpgrade.Upgrade2Name = "LaserTower3Upgrade";
                cumulativeWeaponUpgrade.Upgrade2RenderableObjectName = "UpgradeLevel3";
                cumulativeWeaponUpgrade.Upgrade3Name = "LaserTower4Upgrade";
                cumulativeWeaponUpgrade.Upgrade3RenderableObjectName = "UpgradeLevel4";
                cumulativeWeaponUpgrade.Upgrade4Name = "LaserTower5Upgrade";
                cumulativeWeaponUpgrade.Upgrade4RenderableObjectName = "UpgradeLevel5";
                cumulativeWeaponUpgrade.Upgrade5Name = "LaserTower6Upgrade";
                cumulativeWeaponUpgrade.Upgrade5RenderableObjectName = "UpgradeLevel6";
                // All five cumulative upgrades use a DamageMultiplier of 1.5 (decimal).
                // RangeMultiplier is a float of 1.05 for every tower except the doom tower, which
                // uses 1.
                cumulativeWeaponUpgrade.DamageMultiplier = 1.5m;
                cumulativeWeaponUpgrade.RangeMultiplier = 1.05f;
                // DisplayColour and Offset vary by tower. This one is red (1, 0, 0) at (-20, -20),
                // the advanced laser (1, 0.1, 0.1), the rail tower (1, 0.9, 0) at (20, -20), the
                // prism tower (0.2, 0, 1) at (-20, -20), and the 128-sized doom tower white at
                // (-50, -50).
                cumulativeWeaponUpgrade.DisplayColour = new Color(1f, 0f, 0f, 1f);
                cumulativeWeaponUpgrade.Offset = new Vector2(-20f, -20f);
                weaponType.CumulativeWeaponUpgrade = cumulativeWeaponUpgrade;
                structureType3.Weapon = weaponType;
                // Each playable weapon tower has its own command set name. The playable EMP tower
                // and all six cinematic towers (slots 10–15) share TowerCommandSet instead.
                structureType3.CommandSetName = "LaserTowerCommandSet";
                structureType3.MaxHealth = 1000m;
                structureType3.DefaultRenderableObjectName = "LaserTower";
                structureType3.IconRenderableObjectName = "BuildLaserTowerCommandButton";
                structureType3.Size = new Vector2(64f, 64f);
                // The start colour (1, 0.25, 0.25) blends toward pure red. BlendTime 0.5 and
                // BlendDelay 2 are the values shared by all four weapon-tower animations.
                structureType3.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 0.25f, 0.25f, 1f),
                    EndColour = new Color(1f, 0f, 0f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType3.Name = "LaserTower";
                // At BuildTime 2.5 and Cost 100, this is the cheapest tower. Cine_LaserTower keeps
                // the cost and drops BuildTime to 1.
                structureType3.BuildTime = 2.5f;
                structureType3.Cost = 100m;
                array[2] = structureType3;

                // Slot 3, the advanced laser tower, follows the basic laser layout with larger
                // numbers: range 300 against 200, damage 300 against 50, FireDelay 2 against 1,
                // LaserLifetime 0.25 against 0.2 and thickness 10 against 7.
                StructureType structureType4 = new StructureType();
                structureType4.IsHeadquarters = false;
                structureType4.BuildRadius = 1000f;
                WeaponType weaponType2 = new WeaponType();
                weaponType2.Range = 300f;
                weaponType2.PrimaryDamage = 300m;
                weaponType2.PrimaryDamageRadius = 0f;
                weaponType2.FireDelay = 2f;
                weaponType2.FireOffset = new Vector2(0f, 0f);
                weaponType2.IsLaser = true;
                // Beam colour (1, 0.4, 0.2) fades to the same RGB at alpha 0, the same pattern as
                // the basic laser.
                weaponType2.LaserColour = new Color(1f, 0.4f, 0.2f, 1f);
                weaponType2.LaserFinalColour = new Color(1f, 0.4f, 0.2f, 0f);
                weaponType2.CanLink = false;
                weaponType2.LaserLifetime = 0.25f;
                weaponType2.LaserRenderableObjectName = "Laser";
                weaponType2.LaserThickness = 10f;
                FXList fXList3 = new FXList();
                fXList3.SoundNameList = new List<string> { "AdvLaserTowerFire" };
                fXList3.ParticleEmitterNameList = new List<string> { "RedSparks" };
                weaponType2.FireFXList = fXList3;
                FXList fXList4 = new FXList();
                fXList4.SoundNameList = new List<string> { "AdvLaserTowerFire" };
                // The detonate list holds four emitter names. The copy in slot 11 lists the same
                // four with the first two swapped.
                fXList4.ParticleEmitterNameList = new List<string> { "AdvRedLaserDistort", "AdvRedLaserFlare", "RedSparks", "RedLaserDebris" };
                weaponType2.DetonateFXList = fXList4;
                weaponType2.ShieldBypassUpgrade = new ShieldBypassUpgrade
                {
                    UpgradeName = "PhaseShifters",
                    ShieldBypassFrac = 0.25m
                };
                // Upgrade names follow an AdvLaserTowerNUpgrade pattern, distinct from the basic
                // tower's LaserTowerNUpgrade names. The renderable names UpgradeLevel1 to
                // UpgradeLevel6 are shared by every tower.
                CumulativeWeaponUpgrade cumulativeWeaponUpgrade2 = new CumulativeWeaponUpgrade();
                cumulativeWeaponUpgrade2.Upgrade0Name = "AdvLaserTower1Upgrade";
                cumulativeWeaponUpgrade2.Upgrade0RenderableObjectName = "UpgradeLevel1";
                cumulativeWeaponUpgrade2.Upgrade1Name = "AdvLaserTower2Upgrade";
                cumulativeWeaponUpgrade2.Upgrade1RenderableObjectName = "UpgradeLevel2";
                cumulativeWeaponUpgrade2.Upgrade2Name = "AdvLaserTower3Upgrade";
                cumulativeWeaponUpgrade2.Upgrade2RenderableObjectName = "UpgradeLevel3";
                cumulativeWeaponUpgrade2.Upgrade3Name = "AdvLaserTower4Upgrade";
                cumulativeWeaponUpgrade2.Upgrade3RenderableObjectName = "UpgradeLevel4";
                cumulativeWeaponUpgrade2.Upgrade4Name = "AdvLaserTower5Upgrade";
                cumulativeWeaponUpgrade2.Upgrade4RenderableObjectName = "UpgradeLevel5";
                cumulativeWeaponUpgrade2.Upgrade5Name = "AdvLaserTower6Upgrade";
                cumulativeWeaponUpgrade2.Upgrade5RenderableObjectName = "UpgradeLevel6";
                cumulativeWeaponUpgrade2.DamageMultiplier = 1.5m;
                cumulativeWeaponUpgrade2.RangeMultiplier = 1.05f;
                cumulativeWeaponUpgrade2.DisplayColour = new Color(1f, 0.1f, 0.1f, 1f);
                cumulativeWeaponUpgrade2.Offset = new Vector2(-20f, -20f);
                weaponType2.CumulativeWeaponUpgrade = cumulativeWeaponUpgrade2;
                structureType4.Weapon = weaponType2;
                // Only this entry and slot 11 (AdvancedLasers), and the two doom towers
                // (DoomTower), set RequiredUpgradeName.
                structureType4.RequiredUpgradeName = "AdvancedLasers";
                structureType4.CommandSetName = "AdvLaserTowerCommandSet";
                structureType4.MaxHealth = 1000m;
                structureType4.DefaultRenderableObjectName = "AdvancedLaserTower";
                structureType4.IconRenderableObjectName = "BuildAdvancedLaserTowerCommandButton";
                structureType4.Size = new Vector2(64f, 64f);
                structureType4.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 0.4f, 0.4f, 1f),
                    EndColour = new Color(1f, 0.15f, 0.15f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType4.Name = "AdvancedLaserTower";
                // BuildTime 5 and Cost 500, five times the basic laser tower's cost.
                structureType4.BuildTime = 5f;
                structureType4.Cost = 500m;
                array[3] = structureType4;

                // Slot 4, the rail tower, is the only playable weapon with IsLaser false.
                // LaserColour is set to fully transparent black, no other laser fields are set,
                // and a ProjectileType is attached instead.
                StructureType structureType5 = new StructureType();
                structureType5.IsHeadquarters = false;
                structureType5.BuildRadius = 1000f;
                WeaponType weaponType3 = new WeaponType();
                weaponType3.Range = 250f;
                weaponType3.PrimaryDamage = 24m;
                // A PrimaryDamageRadius of 75 with 24 damage. Its FireDelay of 0.75 is the
                // shortest in the table.
                weaponType3.PrimaryDamageRadius = 75f;
                weaponType3.FireDelay = 0.75f;
                weaponType3.FireOffset = new Vector2(0f, 0f);
                weaponType3.IsLaser = false;
                weaponType3.LaserColour = new Color(0f, 0f, 0f, 0f);
                // The fire list has a sound but no emitters, and the detonate list below has
                // emitters but no sound. Both are given new empty lists rather than left unset, so
                // every FXList in this method holds two non-null lists.
                FXList fXList5 = new FXList();
                fXList5.SoundNameList = new List<string> { "RailTowerFire" };
                fXList5.ParticleEmitterNameList = new List<string>();
                weaponType3.FireFXList = fXList5;
                FXList fXList6 = new FXList();
                fXList6.SoundNameList = new List<string>();
                fXList6.ParticleEmitterNameList = new List<string> { "RailgunHitExplosion", "RailgunHitExplosionDisplacement" };
                weaponType3.DetonateFXList = fXList6;
                // Projectile values are Speed 1000, TurnRate 1000, Acceleration 99999,
                // CloseEnoughDist 0 and Tracking true, with PersistentParticleEmitterSpawnDelay 0.
                // Cine_RailTower carries an identical ProjectileType.
                weaponType3.Projectile = new ProjectileType
                {
                    RenderableObjectName = "RailgunProjectile",
                    Speed = 1000f,
                    TurnRate = 1000f,
                    Acceleration = 99999f,
                    CloseEnoughDist = 0f,
                    Tracking = true,
                    PersistentParticleEmitterName = "WhiteRailgunSparks",
                    PersistentParticleEmitterSpawnDelay = 0f
                };
                // HERounds is the UpgradeName of both DamageUpgrade (PrimaryDamage 30 against the
                // base 24) and DamageRadiusUpgrade (PrimaryDamageRadius 100 against 75). The two
                // objects are linked only by this shared string.
                weaponType3.DamageUpgrade = new DamageUpgrade
                {
                    UpgradeName = "HERounds",
                    PrimaryDamage = 30m
                };
                weaponType3.DamageRadiusUpgrade = new DamageRadiusUpgrade
                {
                    UpgradeName = "HERounds",
                    PrimaryDamageRadius = 100f
                };
                // Names follow a RailTowerNUpgrade pattern, separate from the laser towers' names.
                CumulativeWeaponUpgrade cumulativeWeaponUpgrade3 = new CumulativeWeaponUpgrade();
                cumulativeWeaponUpgrade3.Upgrade0Name = "RailTower1Upgrade";
                cumulativeWeaponUpgrade3.Upgrade0RenderableObjectName = "UpgradeLevel1";
                cumulativeWeaponUpgrade3.Upgrade1Name = "RailTower2Upgrade";
                cumulativeWeaponUpgrade3.Upgrade1RenderableObjectName = "UpgradeLevel2";
                cumulativeWeaponUpgrade3.Upgrade2Name = "RailTower3Upgrade";
                cumulativeWeaponUpgrade3.Upgrade2RenderableObjectName = "UpgradeLevel3";
                cumulativeWeaponUpgrade3.Upgrade3Name = "RailTower4Upgrade";
                cumulativeWeaponUpgrade3.Upgrade3RenderableObjectName = "UpgradeLevel4";
                cumulativeWeaponUpgrade3.Upgrade4Name = "RailTower5Upgrade";
                cumulativeWeaponUpgrade3.Upgrade4RenderableObjectName = "UpgradeLevel5";
                cumulativeWeaponUpgrade3.Upgrade5Name = "RailTower6Upgrade";
                cumulativeWeaponUpgrade3.Upgrade5RenderableObjectName = "UpgradeLevel6";
                cumulativeWeaponUpgrade3.DamageMultiplier = 1.5m;
                cumulativeWeaponUpgrade3.RangeMultiplier = 1.05f;
                // The yellow DisplayColour (1, 0.9, 0) equals this tower's animation EndColour.
                // The Offset of (20, -20) flips the x sign of the (-20, -20) used by the laser and
                // prism towers.
                cumulativeWeaponUpgrade3.DisplayColour = new Color(1f, 0.9f, 0f, 1f);
                cumulativeWeaponUpgrade3.Offset = new Vector2(20f, -20f);
                weaponType3.CumulativeWeaponUpgrade = cumulativeWeaponUpgrade3;
                structureType5.Weapon = weaponType3;
                structureType5.CommandSetName = "RailTowerCommandSet";
                structureType5.MaxHealth = 1000m;
                structureType5.DefaultRenderableObjectName = "RailTower";
                structureType5.IconRenderableObjectName = "BuildRailTowerCommandButton";
                structureType5.Size = new Vector2(64f, 64f);
                structureType5.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 1f, 0.4f, 1f),
                    EndColour = new Color(1f, 0.9f, 0f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType5.Name = "RailTower";
                // BuildTime 3.5 and Cost 200. Cine_RailTower keeps the cost but uses BuildTime 10.
                structureType5.BuildTime = 3.5f;
                structureType5.Cost = 200m;
                array[4] = structureType5;

                // Slot 5, the prism tower, is the only playable weapon with CanLink true. It adds
                // MaxBounce 4, BounceRadius 180 and a float BounceMultiplier of 1.25. Its
                // PrimaryDamage of 90 compares with 75 in Cine_PrismTower.
                StructureType structureType6 = new StructureType();
                structureType6.IsHeadquarters = false;
                structureType6.BuildRadius = 1000f;
                WeaponType weaponType4 = new WeaponType();
                weaponType4.Range = 250f;
                weaponType4.PrimaryDamage = 90m;
                weaponType4.PrimaryDamageRadius = 0f;
                weaponType4.FireDelay = 1.5f;
                weaponType4.FireOffset = new Vector2(0f, 0f);
                weaponType4.IsLaser = true;
                // White-to-black beam colours are shared only with the doom weapons. The red
                // lasers fade alpha instead.
                weaponType4.LaserColour = Color.White;
                weaponType4.LaserFinalColour = Color.Black;
                weaponType4.CanLink = true;
                weaponType4.MaxBounce = 4;
                weaponType4.BounceRadius = 180f;
                weaponType4.BounceMultiplier = 1.25f;
                weaponType4.LaserLifetime = 0.5f;
                // The PrismLaser renderable is used only by the two prism weapons. Its thickness
                // of 15 is the widest outside the doom weapons' 64.
                weaponType4.LaserRenderableObjectName = "PrismLaser";
                weaponType4.LaserThickness = 15f;
                FXList fXList7 = new FXList();
                fXList7.SoundNameList = new List<string> { "PrismTowerFire" };
                fXList7.ParticleEmitterNameList = new List<string> { "BlueSparks", "PrismFireFlare" };
                weaponType4.FireFXList = fXList7;
                FXList fXList8 = new FXList();
                fXList8.SoundNameList = new List<string> { "PrismTowerFire" };
                // The name BlueSparks appears twice, so this list holds five entries for four
                // distinct names. Slot 13 repeats the same list.
                fXList8.ParticleEmitterNameList = new List<string> { "BlueSparks", "BlueSparks", "BlueLaserFlare", "BlueLaserFlare2", "BlueLaserDistort" };
                weaponType4.DetonateFXList = fXList8;
                // Under the name BeamRefocusers this carries a BounceMultiplier of 1.35 beside the
                // base 1.25, 0.1 higher. It is the prism tower's only single-name upgrade apart
                // from the cumulative one.
                weaponType4.BounceMultiplierUpgrade = new BounceMultiplierUpgrade
                {
                    UpgradeName = "BeamRefocusers",
                    BounceMultiplier = 1.35f
                };
                CumulativeWeaponUpgrade cumulativeWeaponUpgrade4 = new CumulativeWeaponUpgrade();
                cumulativeWeaponUpgrade4.Upgrade0Name = "PrismTower1Upgrade";
                cumulativeWeaponUpgrade4.Upgrade0RenderableObjectName = "UpgradeLevel1";
                cumulativeWeaponUpgrade4.Upgrade1Name = "PrismTower2Upgrade";
                cumulativeWeaponUpgrade4.Upgrade1RenderableObjectName = "UpgradeLevel2";
                cumulativeWeaponUpgrade4.Upgrade2Name = "PrismTower3Upgrade";
                cumulativeWeaponUpgrade4.Upgrade2RenderableObjectName = "UpgradeLevel3";
                cumulativeWeaponUpgrade4.Upgrade3Name = "PrismTower4Upgrade";
                cumulativeWeaponUpgrade4.Upgrade3RenderableObjectName = "UpgradeLevel4";
                cumulativeWeaponUpgrade4.Upgrade4Name = "PrismTower5Upgrade";
                cumulativeWeaponUpgrade4.Upgrade4RenderableObjectName = "UpgradeLevel5";
                cumulativeWeaponUpgrade4.Upgrade5Name = "PrismTower6Upgrade";
                cumulativeWeaponUpgrade4.Upgrade5RenderableObjectName = "UpgradeLevel6";
                cumulativeWeaponUpgrade4.DamageMultiplier = 1.5m;
                cumulativeWeaponUpgrade4.RangeMultiplier = 1.05f;
                cumulativeWeaponUpgrade4.DisplayColour = new Color(0.2f, 0f, 1f, 1f);
                cumulativeWeaponUpgrade4.Offset = new Vector2(-20f, -20f);
                weaponType4.CumulativeWeaponUpgrade = cumulativeWeaponUpgrade4;
                structureType6.Weapon = weaponType4;
                structureType6.CommandSetName = "PrismTowerCommandSet";
                structureType6.MaxHealth = 1000m;
                structureType6.DefaultRenderableObjectName = "PrismTower";
                structureType6.IconRenderableObjectName = "BuildPrismTowerCommandButton";
                structureType6.Size = new Vector2(64f, 64f);
                structureType6.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0.35f, 0.5f, 1f, 1f),
                    EndColour = new Color(0f, 0.2f, 1f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType6.Name = "PrismTower";
                structureType6.BuildTime = 5f;
                // BuildTime 5 and Cost 250.
                structureType6.Cost = 250m;
                array[5] = structureType6;

                // Slot 6, the EMP tower, has no Weapon. Instead IsEMP is true, with EMPRadius 150
                // and EMPSlowFactor 0.5. This entry and slot 14 are the only structures with a
                // structure-level persistent emitter, EMPFieldRings, with a spawn delay of 2.
                StructureType structureType7 = new StructureType();
                structureType7.IsHeadquarters = false;
                structureType7.BuildRadius = 1000f;
                structureType7.PersistentParticleEmitterName = "EMPFieldRings";
                structureType7.PersistentParticleEmitterSpawnDelay = 2f;
                structureType7.IsEMP = true;
                structureType7.EMPRadius = 150f;
                structureType7.EMPSlowFactor = 0.5f;
                // EMPRadiusUpgrade (radius 180 beside the base 150) and
                // PersistentParticleEmitterUpgrade (EMPFieldRingsUpgraded beside EMPFieldRings)
                // both use the name FieldIntensifiers, and slot 14 repeats both.
                structureType7.EMPRadiusUpgrade = new EMPRadiusUpgrade
                {
                    UpgradeName = "FieldIntensifiers",
                    EMPRadius = 180f
                };
                structureType7.PersistentParticleEmitterUpgrade = new PersistentParticleEmitterUpgrade
                {
                    UpgradeName = "FieldIntensifiers",
                    PersistentParticleEmitterName = "EMPFieldRingsUpgraded"
                };
                structureType7.CommandSetName = "TowerCommandSet";
                structureType7.MaxHealth = 1000m;
                structureType7.DefaultRenderableObjectName = "EMPTower";
                structureType7.IconRenderableObjectName = "BuildEMPTowerCommandButton";
                structureType7.Size = new Vector2(64f, 64f);
                // The start colour (0, 0.5625, 0.75) is exactly 0.75 times the end colour (0,
                // 0.75, 1) in every channel: 0.75 × 0.75 = 0.5625 and 0.75 × 1 = 0.75. That is the
                // same ratio the headquarters and tech centre use on green.
                structureType7.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.5625f, 0.75f, 1f),
                    EndColour = new Color(0f, 0.75f, 1f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 0.5f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType7.Name = "EMPTower";
                // BuildTime 3 and Cost 300.
                structureType7.BuildTime = 3f;
                structureType7.Cost = 300m;
                array[6] = structureType7;

                // Slot 7, the doom tower, is the only playable weapon with secondary damage: 1000
                // within 300, beside primary 2500 within 150. It is also the only one with
                // MustCharge. Its range of 999999 is far beyond every other range here, the
                // largest of which is 300.
                StructureType structureType8 = new StructureType();
                structureType8.IsHeadquarters = false;
                structureType8.BuildRadius = 1000f;
                WeaponType weaponType5 = new WeaponType();
                weaponType5.Range = 999999f;
                weaponType5.PrimaryDamage = 2500m;
                weaponType5.PrimaryDamageRadius = 150f;
                weaponType5.SecondaryDamage = 1000m;
                weaponType5.SecondaryDamageRadius = 300f;
                // FireDelay 10 and, below, ChargeTime 5. CanLink is never set on this weapon, so
                // it keeps the value WeaponType starts with.
                weaponType5.FireDelay = 10f;
                weaponType5.FireOffset = new Vector2(0f, 0f);
                weaponType5.IsLaser = true;
                weaponType5.LaserColour = Color.White;
                weaponType5.LaserFinalColour = Color.Black;
                weaponType5.LaserLifetime = 0.25f;
                weaponType5.LaserRenderableObjectName = "Laser";
                // LaserThickness 64, against 15 for the prism beam. This entry reuses the shared
                // Laser renderable, while Cine_DoomTower uses DoomLaser.
                weaponType5.LaserThickness = 64f;
                FXList fXList9 = new FXList();
                fXList9.SoundNameList = new List<string> { "DoomFire" };
                fXList9.ParticleEmitterNameList = new List<string> { "DoomFireFlare" };
                weaponType5.FireFXList = fXList9;
                FXList fXList10 = new FXList();
                fXList10.SoundNameList = new List<string> { "DoomFire" };
                fXList10.ParticleEmitterNameList = new List<string> { "DoomLightningSparks", "DoomLightningDebris", "DoomDistort1", "DoomDistort2", "DoomFlare" };
                weaponType5.DetonateFXList = fXList10;
                // MustCharge comes with a third FXList, ChargeFXList, set only here and on the
                // cinematic doom tower. It holds the DoomCharge sound and two emitters.
                weaponType5.MustCharge = true;
                weaponType5.ChargeTime = 5f;
                FXList fXList11 = new FXList();
                fXList11.SoundNameList = new List<string> { "DoomCharge" };
                fXList11.ParticleEmitterNameList = new List<string> { "DoomLightningFireRings", "DoomChargeDistort" };
                weaponType5.ChargeFXList = fXList11;
                CumulativeWeaponUpgrade cumulativeWeaponUpgrade5 = new CumulativeWeaponUpgrade();
                cumulativeWeaponUpgrade5.Upgrade0Name = "DoomTower1Upgrade";
                cumulativeWeaponUpgrade5.Upgrade0RenderableObjectName = "UpgradeLevel1";
                cumulativeWeaponUpgrade5.Upgrade1Name = "DoomTower2Upgrade";
                cumulativeWeaponUpgrade5.Upgrade1RenderableObjectName = "UpgradeLevel2";
                cumulativeWeaponUpgrade5.Upgrade2Name = "DoomTower3Upgrade";
                cumulativeWeaponUpgrade5.Upgrade2RenderableObjectName = "UpgradeLevel3";
                cumulativeWeaponUpgrade5.Upgrade3Name = "DoomTower4Upgrade";
                cumulativeWeaponUpgrade5.Upgrade3RenderableObjectName = "UpgradeLevel4";
                cumulativeWeaponUpgrade5.Upgrade4Name = "DoomTower5Upgrade";
                cumulativeWeaponUpgrade5.Upgrade4RenderableObjectName = "UpgradeLevel5";
                cumulativeWeaponUpgrade5.Upgrade5Name = "DoomTower6Upgrade";
                cumulativeWeaponUpgrade5.Upgrade5RenderableObjectName = "UpgradeLevel6";
                cumulativeWeaponUpgrade5.DamageMultiplier = 1.5m;
                // This is the only cumulative upgrade with a RangeMultiplier of 1 instead of 1.05.
                cumulativeWeaponUpgrade5.RangeMultiplier = 1f;
                cumulativeWeaponUpgrade5.DisplayColour = new Color(1f, 1f, 1f, 1f);
                // Offset (-50, -50) is larger than the ±20 offsets of the 64-sized towers,
                // alongside this tower's Size of 128.
                cumulativeWeaponUpgrade5.Offset = new Vector2(-50f, -50f);
                weaponType5.CumulativeWeaponUpgrade = cumulativeWeaponUpgrade5;
                structureType8.Weapon = weaponType5;
                // RequiredUpgradeName is DoomTower, the same string as this entry's Name. They are
                // separate properties, so renaming one does not rename the other.
                structureType8.RequiredUpgradeName = "DoomTower";
                structureType8.CommandSetName = "DoomTowerCommandSet";
                structureType8.MaxHealth = 1000m;
                structureType8.DefaultRenderableObjectName = "DoomTower";
                structureType8.IconRenderableObjectName = "BuildDoomTowerCommandButton";
                structureType8.Size = new Vector2(128f, 128f);
                structureType8.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0.75f, 0.75f, 0.75f, 1f),
                    EndColour = new Color(1f, 1f, 1f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 0.5f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType8.Name = "DoomTower";
                // BuildTime 45 is the longest of the playable entries. Cost 5000 equals the
                // headquarters'.
                structureType8.BuildTime = 45f;
                structureType8.Cost = 5000m;
                array[7] = structureType8;

                // Slot 8 starts the cinematic block (slots 8–15), where every Name has the Cine_
                // prefix and no entry sets IconRenderableObjectName.
                StructureType structureType9 = new StructureType();
                // The cinematic headquarters shield differs from the playable one. MaxHealth is
                // 1000 instead of 500, RechargeRate is 10 instead of 0.1, and RadiusMult is
                // 1.05 instead of 2.
                structureType9.ShieldUpgrade = new ShieldUpgrade
                {
                    UpgradeName = "HeadquartersShield",
                    MaxHealth = 1000m,
                    RechargeRate = 10m,
                    DamageWaitTime = 5f,
                    RadiusMult = 1.05f,
                    Colour = new Color(0f, 0.75f, 1f, 1f),
                    HitColour = new Color(0.5f, 1f, 1f, 1f),
                    HitColourFadeTime = 1f
                };
                structureType9.IsHeadquarters = true;
                structureType9.BuildRadius = 1000f;
                structureType9.CommandSetName = "HumanHeadquartersCommandSet";
                // MaxHealth 4000, double the playable headquarters' 2000. There is no
                // HealthUpgrade.
                structureType9.MaxHealth = 4000m;
                structureType9.DefaultRenderableObjectName = "HumanHeadquarters";
                structureType9.Size = new Vector2(256f, 256f);
                structureType9.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.75f, 0f, 1f),
                    EndColour = new Color(0f, 1f, 0f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 1f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType9.Name = "Cine_HumanHeadquarters";
                structureType9.BuildTime = 1f;
                structureType9.Cost = 5000m;
                array[8] = structureType9;

                // Cine_TechCentre sets neither IsTechCentre nor BuildLimit, and its BuildTime is
                // 25 rather than 10. Its other values match slot 1.
                StructureType structureType10 = new StructureType();
                structureType10.IsHeadquarters = false;
                structureType10.BuildRadius = 1000f;
                structureType10.CommandSetName = "TechCentreCommandSet";
                structureType10.MaxHealth = 1000m;
                structureType10.DefaultRenderableObjectName = "TechCentre";
                structureType10.Size = new Vector2(192f, 192f);
                structureType10.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.75f, 0f, 1f),
                    EndColour = new Color(0f, 1f, 0f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 1f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType10.Name = "Cine_TechCentre";
                structureType10.BuildTime = 25f;
                structureType10.Cost = 1000m;
                array[9] = structureType10;

                // Cine_LaserTower copies slot 2's weapon, including the PhaseShifters bypass. It
                // has no CumulativeWeaponUpgrade, uses TowerCommandSet and builds in 1 instead of
                // 2.5.
                StructureType structureType11 = new StructureType();
                structureType11.IsHeadquarters = false;
                structureType11.BuildRadius = 1000f;
                WeaponType weaponType6 = new WeaponType();
                weaponType6.Range = 200f;
                weaponType6.PrimaryDamage = 50m;
                weaponType6.PrimaryDamageRadius = 0f;
                weaponType6.FireDelay = 1f;
                weaponType6.FireOffset = new Vector2(0f, 0f);
                weaponType6.IsLaser = true;
                weaponType6.LaserColour = new Color(1f, 0.2f, 0.1f, 1f);
                weaponType6.LaserFinalColour = new Color(1f, 0.2f, 0.1f, 0f);
                weaponType6.CanLink = false;
                weaponType6.LaserLifetime = 0.2f;
                weaponType6.LaserRenderableObjectName = "Laser";
                weaponType6.LaserThickness = 7f;
                FXList fXList12 = new FXList();
                fXList12.SoundNameList = new List<string> { "LaserTowerFire" };
                fXList12.ParticleEmitterNameList = new List<string> { "RedSparks" };
                weaponType6.FireFXList = fXList12;
                FXList fXList13 = new FXList();
                fXList13.SoundNameList = new List<string> { "LaserTowerFire" };
                fXList13.ParticleEmitterNameList = new List<string> { "RedSparks", "RedLaserFlare", "RedLaserDistort" };
                weaponType6.DetonateFXList = fXList13;
                weaponType6.ShieldBypassUpgrade = new ShieldBypassUpgrade
                {
                    UpgradeName = "PhaseShifters",
                    ShieldBypassFrac = 0.25m
                };
                structureType11.Weapon = weaponType6;
                structureType11.CommandSetName = "TowerCommandSet";
                structureType11.MaxHealth = 1000m;
                structureType11.DefaultRenderableObjectName = "LaserTower";
                structureType11.Size = new Vector2(64f, 64f);
                structureType11.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 0.25f, 0.25f, 1f),
                    EndColour = new Color(1f, 0f, 0f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType11.Name = "Cine_LaserTower";
                structureType11.BuildTime = 1f;
                structureType11.Cost = 100m;
                array[10] = structureType11;

                // This matches slot 3 except for the missing cumulative upgrade, the shared
                // TowerCommandSet, BuildTime 1 instead of 5, and the order of the first two
                // detonate emitters.
                StructureType structureType12 = new StructureType();
                structureType12.IsHeadquarters = false;
                structureType12.BuildRadius = 1000f;
                WeaponType weaponType7 = new WeaponType();
                weaponType7.Range = 300f;
                weaponType7.PrimaryDamage = 300m;
                weaponType7.PrimaryDamageRadius = 0f;
                weaponType7.FireDelay = 2f;
                weaponType7.FireOffset = new Vector2(0f, 0f);
                weaponType7.IsLaser = true;
                weaponType7.LaserColour = new Color(1f, 0.4f, 0.2f, 1f);
                weaponType7.LaserFinalColour = new Color(1f, 0.4f, 0.2f, 0f);
                weaponType7.CanLink = false;
                weaponType7.LaserLifetime = 0.25f;
                weaponType7.LaserRenderableObjectName = "Laser";
                weaponType7.LaserThickness = 10f;
                FXList fXList14 = new FXList();
                fXList14.SoundNameList = new List<string> { "AdvLaserTowerFire" };
                fXList14.ParticleEmitterNameList = new List<string> { "RedSparks" };
                weaponType7.FireFXList = fXList14;
                FXList fXList15 = new FXList();
                fXList15.SoundNameList = new List<string> { "AdvLaserTowerFire" };
                fXList15.ParticleEmitterNameList = new List<string> { "AdvRedLaserFlare", "AdvRedLaserDistort", "RedSparks", "RedLaserDebris" };
                weaponType7.DetonateFXList = fXList15;
                weaponType7.ShieldBypassUpgrade = new ShieldBypassUpgrade
                {
                    UpgradeName = "PhaseShifters",
                    ShieldBypassFrac = 0.25m
                };
                structureType12.Weapon = weaponType7;
                structureType12.RequiredUpgradeName = "AdvancedLasers";
                structureType12.CommandSetName = "TowerCommandSet";
                structureType12.MaxHealth = 1000m;
                structureType12.DefaultRenderableObjectName = "AdvancedLaserTower";
                structureType12.Size = new Vector2(64f, 64f);
                structureType12.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 0.4f, 0.4f, 1f),
                    EndColour = new Color(1f, 0.15f, 0.15f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType12.Name = "Cine_AdvancedLaserTower";
                structureType12.BuildTime = 1f;
                structureType12.Cost = 500m;
                array[11] = structureType12;

                // Cine_RailTower has PrimaryDamage 30 rather than 24, and its DamageUpgrade
                // carries 37.5 rather than 30. Each is 1.25 times slot 4's value: 24 × 1.25 = 30
                // and 30 × 1.25 = 37.5. BuildTime is 10 against 3.5.
                StructureType structureType13 = new StructureType();
                structureType13.IsHeadquarters = false;
                structureType13.BuildRadius = 1000f;
                WeaponType weaponType8 = new WeaponType();
                weaponType8.Range = 250f;
                weaponType8.PrimaryDamage = 30m;
                weaponType8.PrimaryDamageRadius = 75f;
                weaponType8.FireDelay = 0.75f;
                weaponType8.FireOffset = new Vector2(0f, 0f);
                weaponType8.IsLaser = false;
                weaponType8.LaserColour = new Color(0f, 0f, 0f, 0f);
                FXList fXList16 = new FXList();
                fXList16.SoundNameList = new List<string> { "RailTowerFire" };
                fXList16.ParticleEmitterNameList = new List<string>();
                weaponType8.FireFXList = fXList16;
                FXList fXList17 = new FXList();
                fXList17.SoundNameList = new List<string>();
                fXList17.ParticleEmitterNameList = new List<string> { "RailgunHitExplosion", "RailgunHitExplosionDisplacement" };
                weaponType8.DetonateFXList = fXList17;
                weaponType8.Projectile = new ProjectileType
                {
                    RenderableObjectName = "RailgunProjectile",
                    Speed = 1000f,
                    TurnRate = 1000f,
                    Acceleration = 99999f,
                    CloseEnoughDist = 0f,
                    Tracking = true,
                    PersistentParticleEmitterName = "WhiteRailgunSparks",
                    PersistentParticleEmitterSpawnDelay = 0f
                };
                // These upgrades also carry SecondaryDamage 15 and SecondaryDamageRadius 150,
                // although this base weapon sets no secondary values and slot 4's upgrades carry
                // none.
                weaponType8.DamageUpgrade = new DamageUpgrade
                {
                    UpgradeName = "HERounds",
                    PrimaryDamage = 37.5m,
                    SecondaryDamage = 15m
                };
                weaponType8.DamageRadiusUpgrade = new DamageRadiusUpgrade
                {
                    UpgradeName = "HERounds",
                    PrimaryDamageRadius = 100f,
                    SecondaryDamageRadius = 150f
                };
                structureType13.Weapon = weaponType8;
                structureType13.CommandSetName = "TowerCommandSet";
                structureType13.MaxHealth = 1000m;
                structureType13.DefaultRenderableObjectName = "RailTower";
                structureType13.Size = new Vector2(64f, 64f);
                structureType13.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(1f, 1f, 0.4f, 1f),
                    EndColour = new Color(1f, 0.9f, 0f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType13.Name = "Cine_RailTower";
                structureType13.BuildTime = 10f;
                structureType13.Cost = 200m;
                array[12] = structureType13;

                // Cine_PrismTower has PrimaryDamage 75 against 90, no cumulative upgrade and
                // BuildTime 1 against 5. The bounce settings and the BeamRefocusers upgrade are
                // identical to slot 5.
                StructureType structureType14 = new StructureType();
                structureType14.IsHeadquarters = false;
                structureType14.BuildRadius = 1000f;
                WeaponType weaponType9 = new WeaponType();
                weaponType9.Range = 250f;
                weaponType9.PrimaryDamage = 75m;
                weaponType9.PrimaryDamageRadius = 0f;
                weaponType9.FireDelay = 1.5f;
                weaponType9.FireOffset = new Vector2(0f, 0f);
                weaponType9.IsLaser = true;
                weaponType9.LaserColour = Color.White;
                weaponType9.LaserFinalColour = Color.Black;
                weaponType9.CanLink = true;
                weaponType9.MaxBounce = 4;
                weaponType9.BounceRadius = 180f;
                weaponType9.BounceMultiplier = 1.25f;
                weaponType9.LaserLifetime = 0.5f;
                weaponType9.LaserRenderableObjectName = "PrismLaser";
                weaponType9.LaserThickness = 15f;
                FXList fXList18 = new FXList();
                fXList18.SoundNameList = new List<string> { "PrismTowerFire" };
                fXList18.ParticleEmitterNameList = new List<string> { "BlueSparks", "PrismFireFlare" };
                weaponType9.FireFXList = fXList18;
                FXList fXList19 = new FXList();
                fXList19.SoundNameList = new List<string> { "PrismTowerFire" };
                fXList19.ParticleEmitterNameList = new List<string> { "BlueSparks", "BlueSparks", "BlueLaserFlare", "BlueLaserFlare2", "BlueLaserDistort" };
                weaponType9.DetonateFXList = fXList19;
                weaponType9.BounceMultiplierUpgrade = new BounceMultiplierUpgrade
                {
                    UpgradeName = "BeamRefocusers",
                    BounceMultiplier = 1.35f
                };
                structureType14.Weapon = weaponType9;
                structureType14.CommandSetName = "TowerCommandSet";
                structureType14.MaxHealth = 1000m;
                structureType14.DefaultRenderableObjectName = "PrismTower";
                structureType14.Size = new Vector2(64f, 64f);
                structureType14.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0.35f, 0.5f, 1f, 1f),
                    EndColour = new Color(0f, 0.2f, 1f, 1f),
                    BlendType = BlendType.Additive,
                    BlendTime = 0.5f,
                    BlendDelay = 2f,
                    AnimationCycleType = ColourAnimationCycleType.Half,
                    Sweep = true
                };
                structureType14.Name = "Cine_PrismTower";
                structureType14.BuildTime = 1f;
                structureType14.Cost = 250m;
                array[13] = structureType14;

                // This is identical to slot 6 except for the Cine_ name, BuildTime 1 instead of 3,
                // and the missing icon.
                StructureType structureType15 = new StructureType();
                structureType15.IsHeadquarters = false;
                structureType15.BuildRadius = 1000f;
                structureType15.PersistentParticleEmitterName = "EMPFieldRings";
                structureType15.PersistentParticleEmitterSpawnDelay = 2f;
                structureType15.IsEMP = true;
                structureType15.EMPRadius = 150f;
                structureType15.EMPSlowFactor = 0.5f;
                structureType15.EMPRadiusUpgrade = new EMPRadiusUpgrade
                {
                    UpgradeName = "FieldIntensifiers",
                    EMPRadius = 180f
                };
                structureType15.PersistentParticleEmitterUpgrade = new PersistentParticleEmitterUpgrade
                {
                    UpgradeName = "FieldIntensifiers",
                    PersistentParticleEmitterName = "EMPFieldRingsUpgraded"
                };
                structureType15.CommandSetName = "TowerCommandSet";
                structureType15.MaxHealth = 1000m;
                structureType15.DefaultRenderableObjectName = "EMPTower";
                structureType15.Size = new Vector2(64f, 64f);
                structureType15.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0f, 0.5625f, 0.75f, 1f),
                    EndColour = new Color(0f, 0.75f, 1f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 0.5f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType15.Name = "Cine_EMPTower";
                structureType15.BuildTime = 1f;
                structureType15.Cost = 300m;
                array[14] = structureType15;

                // Cine_DoomTower has PrimaryDamage 1500 against 2500, no cumulative upgrade and
                // the shared TowerCommandSet. Range, radii, FireDelay, ChargeTime, charge effects,
                // BuildTime 45 and Cost 5000 match slot 7.
                StructureType structureType16 = new StructureType();
                structureType16.IsHeadquarters = false;
                structureType16.BuildRadius = 1000f;
                WeaponType weaponType10 = new WeaponType();
                weaponType10.Range = 999999f;
                weaponType10.PrimaryDamage = 1500m;
                weaponType10.PrimaryDamageRadius = 150f;
                // SecondaryDamage is 500, whereas the playable doom tower uses 1000.
                weaponType10.SecondaryDamage = 500m;
                weaponType10.SecondaryDamageRadius = 300f;
                weaponType10.FireDelay = 10f;
                weaponType10.FireOffset = new Vector2(0f, 0f);
                weaponType10.IsLaser = true;
                weaponType10.LaserColour = Color.White;
                weaponType10.LaserFinalColour = Color.Black;
                weaponType10.LaserLifetime = 0.25f;
                // Only this entry uses the DoomLaser renderable. Slot 7 uses the Laser renderable
                // shared with the red laser towers.
                weaponType10.LaserRenderableObjectName = "DoomLaser";
                weaponType10.LaserThickness = 64f;
                FXList fXList20 = new FXList();
                fXList20.SoundNameList = new List<string> { "DoomFire" };
                fXList20.ParticleEmitterNameList = new List<string> { "DoomFireFlare" };
                weaponType10.FireFXList = fXList20;
                FXList fXList21 = new FXList();
                fXList21.SoundNameList = new List<string> { "DoomFire" };
                fXList21.ParticleEmitterNameList = new List<string> { "DoomLightningSparks", "DoomLightningDebris", "DoomDistort1", "DoomDistort2", "DoomFlare" };
                weaponType10.DetonateFXList = fXList21;
                weaponType10.MustCharge = true;
                weaponType10.ChargeTime = 5f;
                FXList fXList22 = new FXList();
                fXList22.SoundNameList = new List<string> { "DoomCharge" };
                fXList22.ParticleEmitterNameList = new List<string> { "DoomLightningFireRings", "DoomChargeDistort" };
                weaponType10.ChargeFXList = fXList22;
                structureType16.Weapon = weaponType10;
                structureType16.RequiredUpgradeName = "DoomTower";
                structureType16.CommandSetName = "TowerCommandSet";
                structureType16.MaxHealth = 1000m;
                structureType16.DefaultRenderableObjectName = "DoomTower";
                structureType16.Size = new Vector2(128f, 128f);
                structureType16.Animation = new AnimationSettings
                {
                    RotateAnimate = false,
                    ColourAnimate = true,
                    StartColour = new Color(0.75f, 0.75f, 0.75f, 1f),
                    EndColour = new Color(1f, 1f, 1f, 1f),
                    BlendType = BlendType.Multiplicative,
                    BlendTime = 0.5f,
                    AnimationCycleType = ColourAnimationCycleType.Full
                };
                structureType16.Name = "Cine_DoomTower";
                structureType16.BuildTime = 45f;
                structureType16.Cost = 5000m;
                array[15] = structureType16;
                // structureTypes is written once, after all sixteen slots are filled, so code
                // reading it never sees a partly built table from this method. If any step above
                // throws, structureTypes keeps its previous value.
                structureTypes = array;
            }
        }
    }
}
