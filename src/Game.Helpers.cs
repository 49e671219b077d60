/*
 * Game-wide helpers for the partial Game class. They work out frame timing from recorded frame
 * start times and tick counts, hold the loader's particle emitter table, and apply area damage
 * across MissionState.UnitList. They also score a mission and check bonuses, spend credits, and
 * store Options and up to ten save slots as XML in a storage container named "NextWar". Apart from
 * GetFramerate and GetFrametime, every helper is static and works on shared static state such as
 * MissionState, Options and storageDeviceManager. The file helpers return early or give empty
 * results when storageDeviceManager.Device is null. The save and load helpers can borrow a
 * container that is already open and dispose only the containers they open themselves, which lets
 * GetSavedGames read every slot through one container.
 */
#region Using Statements

using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace NextWar
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The time length of an update with 60 updates per second
        /// </summary>
        public static readonly TimeSpan TickLength = new TimeSpan(166666);

        /// <summary>
        /// Loads all assets
        /// </summary>
        private partial class Loader
        {
            /// <summary>
            /// Parent game object
            /// </summary>
            private Game parent;

            /// <summary>
            /// Whether the loading routine is executing
            /// </summary>
            private bool busy = false;

            /// <summary>
            /// Definitions to be loaded
            /// </summary>
            private SoundDefinition[] soundDefinitions;
            private RenderableDefinition[] renderableDefinitions;
            private MapDefinition[] mapDefinitions;
            private ParticleType[] particleTypes;
            /// <summary>
            /// Filled by InitParticleEmitterTypes; each emitter links to its particle type only
            /// through the ParticleTypeName string.
            /// </summary>
            private ParticleEmitterType[] particleEmitterTypes;
            private StructureType[] structureTypes;
            private UnitType[] unitTypes;
            private CommandButtonDefinition[] commandButtonDefinitions;
            private CommandSetDefinition[] commandSetDefinitions;
            private UpgradeType[] upgradeTypes;
            /// <summary>
            /// A single GameData object, unlike the definition arrays around it.
            /// </summary>
            private GameData gameData;
            private ButtonDefinition[] buttonDefinitions;
            
            // Menu definitions
            private MainMenuDefinition mainMenuDefinition;
            /// <summary>
            /// The main and in-game menus each have a second, trial definition held beside the
            /// normal one.
            /// </summary>
            private MainMenuDefinition mainMenuTrialDefinition;
            private InGameMenuDefinition inGameMenuDefinition;
            private InGameMenuDefinition inGameMenuTrialDefinition;
            private SkirmishScreenDefinition skirmishScreenDefinition;
            private GalaxyMapDefinition galaxyMapDefinition;
            private OptionsScreenDefinition optionsScreenDefinition;
            private LoadScreenDefinition loadScreenDefinition;
            private SaveScreenDefinition saveScreenDefinition;
            private CommandMenuDefinition commandMenuDefinition;
            private ScoreScreenDefinition scoreScreenDefinition;
            private CreditsScreenDefinition creditsScreenDefinition;
            private ConfirmDialogDefinition confirmDialogDefinition;
            private MessageBoxDefinition messageBoxDefinition;
            private ContinueDialogDefinition continueDialogDefinition;

            /// <summary>
            /// Particle emitter types to load
            /// </summary>
            private void InitParticleEmitterTypes()
            {
                // Assigning a new array replaces any earlier table, so calling this twice gives
                // the same set of entries, not duplicates. Where a Min equals its Max the value is
                // in effect fixed. Only TestParticleEmitter1 (0) and DoomLightningFireRings (0.075
                // to 0.3) use an EmitDelay other than 100. Only DoomDistort1 and DoomDistort2 have
                // a non-zero InitialEmitDelay (0.2). Some particle types are shared:
                // RedLaserFlareParticle by RedLaserFlare and AdvRedLaserFlare,
                // RedLaserDistortParticle by RedLaserDistort and AdvRedLaserDistort.
                particleEmitterTypes = new ParticleEmitterType[] 
                {
                    new ParticleEmitterType { Name = "TestParticleEmitter1", ParticleTypeName = "TestParticle1",
                                                LifetimeMin = 10, LifetimeMax = 10, 
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 0, EmitDelayMax = 0,
                                                EmitSizeMin = 10, EmitSizeMax = 10} ,
                    new ParticleEmitterType { Name = "RedSparks", ParticleTypeName = "RedSparkParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 3, EmitSizeMax = 10} ,
                    new ParticleEmitterType { Name = "RedLaserFlare", ParticleTypeName = "RedLaserFlareParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "AdvRedLaserFlare", ParticleTypeName = "RedLaserFlareParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "RedLaserDistort", ParticleTypeName = "RedLaserDistortParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "AdvRedLaserDistort", ParticleTypeName = "RedLaserDistortParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "RedLaserDebris", ParticleTypeName = "RedLaserDebrisParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 2, EmitSizeMax = 6} ,
                    
                    new ParticleEmitterType { Name = "BlueSparks", ParticleTypeName = "BlueSparkParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 3, EmitSizeMax = 5} ,
                    new ParticleEmitterType { Name = "BlueLaserFlare", ParticleTypeName = "BlueLaserFlareParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "BlueLaserFlare2", ParticleTypeName = "BlueLaserFlareParticle2",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "PrismFireFlare", ParticleTypeName = "BlueLaserFireFlareParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "BlueLaserDistort", ParticleTypeName = "BlueLaserDistort",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 2} ,
                    
                    new ParticleEmitterType { Name = "RailgunHitExplosion", ParticleTypeName = "ExplosionParticle1",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 3} ,
                    new ParticleEmitterType { Name = "RailgunHitExplosionDisplacement", ParticleTypeName = "ExplosionDistort",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 3} ,
                    new ParticleEmitterType { Name = "WhiteRailgunSparks", ParticleTypeName = "WhiteSparkParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 3} ,
                    new ParticleEmitterType { Name = "EMPFieldRings", ParticleTypeName = "EMPFieldRingsParticle",
                                                LifetimeMin = 0.1f, LifetimeMax = 0.1f,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "EMPFieldRingsUpgraded", ParticleTypeName = "EMPFieldRingsUpgradedParticle",
                                                LifetimeMin = 0.1f, LifetimeMax = 0.1f,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomLightningFireRings", ParticleTypeName = "DoomLightningFireRingsParticle",
                                                LifetimeMin = 3, LifetimeMax = 3,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 0.075f, EmitDelayMax = 0.3f,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomLightningSparks", ParticleTypeName = "DoomLightningSparksParticle",
                                                LifetimeMin = 0.1f, LifetimeMax = 0.1f,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 2, EmitSizeMax = 5} ,
                    new ParticleEmitterType { Name = "DoomChargeDistort", ParticleTypeName = "DoomChargeDistort",
                                                LifetimeMin = 0.1f, LifetimeMax = 0.1f,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomChargeDistortInv", ParticleTypeName = "DoomChargeDistortInv",
                                                LifetimeMin = 0.1f, LifetimeMax = 0.1f,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomDistort1", ParticleTypeName = "DoomDistortParticle1",
                                                LifetimeMin = 0.3f, LifetimeMax = 0.3f,
                                                InitialEmitDelayMin = 0.2f, InitialEmitDelayMax = 0.2f,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomDistort2", ParticleTypeName = "DoomDistortParticle2",
                                                LifetimeMin = 0.3f, LifetimeMax = 0.3f,
                                                InitialEmitDelayMin = 0.2f, InitialEmitDelayMax = 0.2f,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomFlare", ParticleTypeName = "DoomFlare",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomFireFlare", ParticleTypeName = "DoomFireFlare",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "DoomLightningDebris", ParticleTypeName = "DoomLightningDebrisParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 2, EmitSizeMax = 3} ,
                    new ParticleEmitterType { Name = "SpinnerDeathRing", ParticleTypeName = "SpinnerDeathRingParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1} ,
                    new ParticleEmitterType { Name = "EnemyDeathDebris", ParticleTypeName = "EnemyDeathDebrisParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 3, EmitSizeMax = 8} ,
                    new ParticleEmitterType { Name = "EnemyDeathDistortRing", ParticleTypeName = "EnemyDeathDistortRingParticle",
                                                LifetimeMin = 1, LifetimeMax = 1,
                                                InitialEmitDelayMin = 0, InitialEmitDelayMax = 0,
                                                EmitDelayMin = 100, EmitDelayMax = 100,
                                                EmitSizeMin = 1, EmitSizeMax = 1}
                };
            }
        }

        /// <summary>
        /// Returns average framerate during last update of Game
        /// </summary>
        /// <returns>Average framerate in frames per second</returns>
        public float GetFramerate()
		{
            // Copies frameStartTimes into an array so the oldest and newest entries can be indexed
            // directly. At least one recorded time is needed, or the indexing below throws.
            DateTime[] frm = frameStartTimes.ToArray();
            
            // Time span in seconds from the oldest to the newest recorded frame start.
            double timeDifference = (frm[frm.Length - 1] - frm[0]).TotalSeconds;
            // Splits the span into AverageFrameRate - 1 intervals. For example, with
            // AverageFrameRate 60 and a span of 0.983 s, each interval is about 0.01666 s.
            timeDifference /= AverageFrameRate - 1;
            // A zero or negative interval, as with a single sample or identical timestamps,
            // returns 999 instead of dividing by zero.
            if (timeDifference <= 0) return 999;
            // Inverts the seconds per frame. Continuing the example, 1 / 0.01666 gives about 60
            // frames per second.
            return (float)(1 / timeDifference);
		}

        /// <summary>
        /// Returns average frametime during last update of Game
        /// </summary>
        /// <returns>Average frametime in seconds per frame</returns>
        public float GetFrametime()
		{
            // Same snapshot as GetFramerate, so the two methods agree when called in the same
            // frame.
            DateTime[] frm = frameStartTimes.ToArray();

            double timeDifference = (frm[frm.Length - 1] - frm[0]).TotalSeconds;
            // Divides by AverageFrameRate - 1 as GetFramerate does. With AverageFrameRate 60 and a
            // 0.983 s span this gives about 0.01666 s per frame.
            timeDifference /= AverageFrameRate - 1;
            // There is no guard here, unlike GetFramerate: one sample gives 0 rather than a
            // sentinel value.
            return (float)(timeDifference);
        }

        /// <summary>
        /// Gets the elapsed tick time since the specified tick.
        /// </summary>
        /// <param name="tick">Tick count</param>
        /// <returns>Tick offset</returns>
        public static int TicksSince(int tick)
        {
            // Plain subtraction of tick counts. With TickCount 300 and tick 240 the result is 60,
            // which is one second at TickLength (166666 units of 100 ns each, about 16.67 ms).
            return Game.TickCount - tick;
        }

        
        /// <summary>
        /// This is the approximate centre of the Renderer.CameraPosition 100% zoom screen
        /// </summary>
        public static readonly Vector2 ScreenCentre = new Vector2(WindowWidth / 2, WindowHeight / 2);

        /// <summary>
        /// If true, some cinematic smoothing effects are applied. Do not use!
        /// </summary>
        public static bool Cinematic = false;

        /// <summary>
        /// Run the game in 30 FPS video recording mode
        /// </summary>
        public static bool Record = false;

        /// <summary>
        /// Set the renderer in a debug mode
        /// </summary>
        public static bool DebugRenderer = false;

        /// <summary>
        /// Draw the path arrows
        /// </summary>
        public static bool DrawPathArrows = true;

        /// <summary>
        /// Reserved for drawing the health bar of the supplied unit/structure; draws nothing
        /// </summary>
        /// <param name="renderer"></param>
        /// <param name="obj">Buildable Unit or Structure</param>
        public static void DrawHealthBar(Renderer renderer, IBuildable obj, Shield shield)
        {
        }

        /// <summary>
        /// Spawns a unit on the map
        /// </summary>
        /// <param name="renderer">Renderer object</param>
        /// <param name="soundManager">SoundManager object</param>
        /// <param name="type">Unit being spawned</param>
        /// <param name="position">Location of spawn</param>
        /// <param name="rotation">Rotation of unit on spawn</param>
        public static void SpawnUnit(Renderer renderer, SoundManager soundManager, InputManager inputManager,
                                     UnitType type, Vector2 position, float rotation)
        {
            // The damage multiplier is fixed at 1.0.
            MissionState.UnitList.Add(new Unit(renderer, soundManager, inputManager, type, position, rotation, 1.0m));
        }

        /// <summary>
        /// Damages units in a standard way for a unit that has just died
        /// </summary>
        /// <param name="target"></param>
        /// <param name="weapon"></param>
        /// <param name="pointOfImpact"></param>
        public static void DoDamageToUnits(Unit target, WeaponType weapon, Vector2 pointOfImpact)
        {
            // Forwards to the overload that takes a damage multiplier, with a multiplier of 1.0 so
            // the weapon's own PrimaryDamage and SecondaryDamage apply unchanged.
            DoDamageToUnits(target, weapon, pointOfImpact, 1.0m);
        }

        /// <summary>
        /// Damages units in a area-of-effect manner
        /// </summary>
        /// <param name="target">Unit that is immediately attacked</param>
        /// <param name="weapon">Times the primary/secondary damage</param>
        /// <param name="pointOfImpact">Point of impact in absolute pixels</param>
        /// <param name="overridePrimaryDamage">Overridden base primary damage</param>
        /// <param name="overrideSecondaryDamage">Overridden base secondary damage</param>
        /// <param name="damageMultiplier">Multiplies all damage</param>
        public static void DoDamageToUnits(Unit target, WeaponType weapon, decimal overridePrimaryDamage,
                                                    decimal overrideSecondaryDamage, Vector2 pointOfImpact,
                                                    decimal damageMultiplier)
        {
            // A zero primary radius marks a direct hit. The named target takes primary damage
            // here, because the radius test in the loop below can never pass when the radius is
            // zero.
            if(weapon.PrimaryDamageRadius == 0.0f)
            {
                // Uses the caller's overridePrimaryDamage instead of weapon.PrimaryDamage; the
                // weapon supplies only the radii and ShieldBypassFrac.
                target.Damage(overridePrimaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
            }
            // Visits every unit in MissionState.UnitList, the target included. So a direct-hit
            // target that also lies inside SecondaryDamageRadius is damaged again by the secondary
            // branch.
            foreach(Unit unit in MissionState.UnitList)
            {
                // Distance in absolute pixels from each unit's Position to the impact point.
                float distance = Vector2.Distance(unit.Position, pointOfImpact);
                // The primary ring is tested first, and the else-if stops a unit from also taking
                // secondary damage. With a primary radius of 20 and a secondary radius of 50, a
                // unit 10 px away takes primary damage only, one 30 px away takes secondary damage
                // only, and one 60 px away takes none.
                if(distance < weapon.PrimaryDamageRadius)
                {
                    unit.Damage(overridePrimaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
                }
                else if(distance < weapon.SecondaryDamageRadius)
                {
                    // The bounds are strict: a unit exactly on SecondaryDamageRadius is not
                    // damaged.
                    unit.Damage(overrideSecondaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
                }
            }
        }

        /// <summary>
        /// Damages units in a area-of-effect manner
        /// </summary>
        /// <param name="target">Unit that is immediately attacked</param>
        /// <param name="weapon">Times the primary/secondary damage</param>
        /// <param name="pointOfImpact">Point of impact in absolute pixels</param>
        public static void DoDamageToUnits(Unit target, WeaponType weapon, Vector2 pointOfImpact, decimal damageMultiplier)
        {
            // Same direct-hit rule as the override overload: with a zero PrimaryDamageRadius the
            // target takes weapon.PrimaryDamage scaled by the multiplier.
            if (weapon.PrimaryDamageRadius == 0.0f)
            {
                target.Damage(weapon.PrimaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
            }
            // Every unit in MissionState.UnitList is checked, so the target can take secondary
            // damage again here. Damage values come from the weapon, scaled by damageMultiplier.
            // For example, PrimaryDamage 40 with multiplier 1.5 deals 60.
            foreach (Unit unit in MissionState.UnitList)
            {
                float distance = Vector2.Distance(unit.Position, pointOfImpact);
                // The primary radius is checked before the secondary one, so each unit takes one
                // of the two amounts or none.
                if (distance < weapon.PrimaryDamageRadius)
                {
                    unit.Damage(weapon.PrimaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
                }
                else if (distance < weapon.SecondaryDamageRadius)
                {
                    unit.Damage(weapon.SecondaryDamage * damageMultiplier, weapon.ShieldBypassFrac);
                }
            }
        }

        /// <summary>
        /// Reports whether an upgrade is in MissionState.UpgradeList. It returns false for an empty
        /// list and stops scanning at the first match.
        /// </summary>
        public static bool HasUpgrade(UpgradeType t)
        {
            foreach (UpgradeType u in Game.MissionState.UpgradeList)
            {
                // Compares the UpgradeType values with ==, whereas HasAllUpgrades matches upgrades
                // by Name.
                if (u == t) return true;
            }
            return false;
        }

        /// <summary>
        /// Displays an animated message
        /// </summary>
        /// <param name="msg">Message</param>
        public static void DisplayMessage(string msg)
        {
            // Overwrites any message still on show; only one message is held at a time.
            message = msg;
            // Resets messageAlpha, whose control points hold 1.0 from tick 0 to
            // GameMath.ToTicks(5.0f) and then lerp to 0 at GameMath.ToTicks(7.5f). A new message
            // therefore starts fully opaque even if the previous one was mid-fade.
            messageAlpha.Reset();
        }

        /// <summary>
        /// Animated message alpha
        /// </summary>
        private static AnimationFloat messageAlpha = new AnimationFloat(new ControlPoint<float>[]{
                                                        new ControlPoint<float>(1.0f, 0, TransitionType.None), 
                                                        new ControlPoint<float>(1.0f, GameMath.ToTicks(5.0f), TransitionType.Lerp),
                                                        new ControlPoint<float>(0, GameMath.ToTicks(7.5f), TransitionType.Lerp)});

        /// <summary>
        /// Calculates the score of the game
        /// </summary>
        /// <returns>Score</returns>
        public static decimal CalculateScore()
        {
            // Each tower still standing (built minus sold) is worth 2000. For example, 10 built
            // and 2 sold gives 16000.
            decimal creditPoints = (MissionState.TowersBuilt - MissionState.TowersSold) * 2000;
            // Adds the net credit balance. In the example, 5000 collected and 4000 spent brings
            // the total to 17000.
            creditPoints += MissionState.CreditsCollected - MissionState.CreditsSpent;
            // Adds 1000 per destroyed unit. In the example, 20 units brings it to 37000.
            creditPoints += MissionState.UnitsDestroyed * 1000;
            // Dividing by hours plus one avoids division by zero at the start and halves the score
            // after one hour. In the example, 0.5 hours divides by 1.5, giving about 24666.67.
            creditPoints /= (decimal)MissionState.TimeTaken.TotalHours + 1;
            return creditPoints;
        }

        /// <summary>
        /// Returns a boolean indicating whether/not the player has built all the towers
        /// </summary>
        /// <returns></returns>
        public static bool HasAllTowers()
        {
            // Every name in GameData.AllTowersBonusNames needs at least one matching structure. An
            // empty name list returns true.
            foreach (string towerName in GameData.AllTowersBonusNames)
            {
                bool hasTower = false;

                foreach (Structure s in MissionState.StructureList)
                {
                    // Structures still under construction do not count. Matching is by the exact
                    // Name of the structure's BuildableType.
                    if (s.IsConstructing == false && s.BuildableType.Name == towerName)
                    {
                        hasTower = true;
                        break;
                    }
                }

                // Returns as soon as one required tower is missing, without checking the remaining
                // names.
                if (hasTower == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a boolean indicating whether/not the player has all the upgrades
        /// </summary>
        /// <returns></returns>
        public static bool HasAllUpgrades()
        {
            // An empty name list returns true.
            foreach (string upgradeName in GameData.AllUpgradesBonusNames)
            {
                // Reset for each required name; becomes true when any upgrade in
                // MissionState.UpgradeList has that exact Name.
                bool hasUpgrade = false;

                foreach (UpgradeType u in MissionState.UpgradeList)
                {
                    if (u.Name == upgradeName)
                    {
                        hasUpgrade = true;
                        break;
                    }
                }

                // One missing upgrade name ends the check with false. Extra upgrades not named in
                // the bonus list have no effect.
                if (hasUpgrade == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Spends a number of credits, adding to the "credits spent" tracker
        /// </summary>
        /// <param name="credits">Amount to deduct from the player's bank account</param>
        public static void SpendCredits(decimal credits)
        {
            // The human player's Credits is lowered unconditionally. Nothing here checks the
            // balance, so any affordability check has to happen before the call.
            MissionState.HumanPlayer.Credits -= credits;
            // Adds to the running CreditsSpent total that CalculateScore subtracts from
            // CreditsCollected.
            MissionState.CreditsSpent += credits;
        }


#region File IO

        /// <summary>
        /// Loads the options from the "Options.dat" file
        /// </summary>
        public static void LoadOptions()
        {
            // With no storage device the current Options stay as they are and nothing is read.
            StorageDevice device = storageDeviceManager.Device;
            if (device == null) return;

            FileStream fileStream = null;
            StorageContainer container = null;
            try
            {
                // Opens the "NextWar" container; the finally block disposes it on every exit path,
                // including the early return below.
                container = device.OpenContainer("NextWar");
                string filename = Path.Combine(container.Path, "Options.dat");

                // A missing Options.dat is not an error: the method returns and Options keeps its
                // current values.
                if (!File.Exists(filename)) return;
                fileStream = File.Open(filename, FileMode.Open);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Options));
                // Replaces the whole Options object with the deserialized one instead of merging
                // fields into it.
                Options = (Options)xmlSerializer.Deserialize(fileStream);
            }
            catch (Exception)
            {
                // Exceptions from opening, reading or deserializing reach the caller, after the
                // finally block has released the container and stream.
                throw;
            }
            finally
            {
                if (container != null) container.Dispose();
                if (fileStream != null) fileStream.Dispose();
            }
        }

        /// <summary>
        /// Saves the options to the "Options.dat" file
        /// </summary>
        public static void SaveOptions()
        {
            // With no storage device the options are silently not saved.
            StorageDevice device = storageDeviceManager.Device;
            if (device == null) return;

            FileStream fileStream = null;
            StorageContainer container = null;
            try
            {
                container = device.OpenContainer("NextWar");
                string filename = Path.Combine(container.Path, "Options.dat");

                // FileMode.Create makes a new file or truncates an existing Options.dat, so the
                // old content is replaced completely.
                fileStream = File.Open(filename, FileMode.Create);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Options));
                // Serializes the static Game.Options with XmlSerializer, the same format
                // LoadOptions reads back.
                xmlSerializer.Serialize(fileStream, Game.Options);
            }
            catch (Exception)
            {
                // Write failures reach the caller, after the finally block has disposed the
                // container and stream.
                throw;
            }
            finally
            {
                if (container != null) container.Dispose();
                if (fileStream != null) fileStream.Dispose();
            }

        }

        /// <summary>
        /// Gets the saved game on the first storagedevice
        /// </summary>
        public static SaveGame[] GetSavedGames(InputManager inputManager)
        {
            // With no device the method still returns a ten-slot array, all null, so callers can
            // always index slots 0 to 9.
            StorageDevice device = storageDeviceManager.Device;
            if (device == null) return new SaveGame[10];

            StorageContainer container = null;
            try
            {
                // One container stays open for all ten reads. LoadFromFile receives it and, since
                // it did not open it, does not dispose it.
                container = device.OpenContainer("NextWar");
                // Slot i corresponds to the file "save" + i + ".sav"; a slot with no file stays
                // null.
                SaveGame[] saveGames = new SaveGame[10];

                // Only load ten files
                for (int i = 0; i < 10; i++)
                {
                    string filename = Path.Combine(container.Path, "save" + i + ".sav");
                    // LoadFromFile returns null on any read or deserialize failure, so a damaged
                    // file leaves its slot null, the same as a missing one.
                    if (File.Exists(filename)) saveGames[i] = LoadFromFile(inputManager, i, container);
                }
                
                return saveGames;
            }
            catch (Exception)
            {
                // Only failures outside LoadFromFile, such as opening the container, reach the
                // caller.
                throw;
            }
            finally
            {
                if (container != null) container.Dispose();
            }
        }

        /// <summary>
        /// Saves a game to file using XML serialisation
        /// </summary>
        public static bool SaveToFile(InputManager inputManager, SaveGame data, int index, StorageContainer container)
        {
            // container may be null, in which case this method opens and later disposes its own
            // container. A container passed in is left open for the caller.
            FileStream stream = null;
            StorageContainer cont = container;
            
            try
            {
                if (cont == null)
                {
                    StorageDevice device = storageDeviceManager.Device;
                    // With no device the save is reported as failed (false) instead of throwing.
                    if (device == null) return false;
                    cont = device.OpenContainer("NextWar");
                }

                // Slot index goes straight into the name "save" + index + ".sav". GetSavedGames
                // only reads indices 0 to 9.
                string filename = System.IO.Path.Combine(cont.Path, "save" + index + ".sav");
                // FileMode.Create overwrites any existing save in the same slot.
                stream = File.Open(filename, FileMode.Create);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SaveGame));
                xmlSerializer.Serialize(stream, data);

                // True only once serialization has finished without an exception.
                return true;
            }
            catch (Exception)
            {
                // Any failure while opening or writing is reported as false; the exception is not
                // passed on.
                return false;
            }
            finally
            {
                if (stream != null) stream.Close();
                // Disposes the container only when this method opened it: the caller passed null
                // and cont was assigned here.
                if (container == null && cont != null) cont.Dispose();
            }
        }
        
        /// <summary>
        /// Loads a game from file using XML serialisation
        /// </summary>
        public static SaveGame LoadFromFile(InputManager inputManager, int index, StorageContainer container)
        {
            // Follows the same container ownership rule as SaveToFile: a passed-in container stays
            // open, one opened here is disposed.
            FileStream stream = null;
            StorageContainer cont = container;

            try
            {
                if (cont == null)
                {
                    StorageDevice device = storageDeviceManager.Device;
                    // With no device the result is null, the same value used for a missing or
                    // unreadable slot.
                    if (device == null) return null;
                    cont = device.OpenContainer("NextWar");
                }

                string filename = System.IO.Path.Combine(cont.Path, "save" + index + ".sav");
                // FileMode.Open throws when the slot file is missing; the catch below turns that
                // into null.
                stream = File.Open(filename, FileMode.Open);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SaveGame));
                return (SaveGame)xmlSerializer.Deserialize(stream);
            }
            catch (Exception)
            {
                // All failures, including a missing file or XML that does not match SaveGame,
                // return null instead of throwing.
                return null;
            }
            finally
            {
                if (stream != null) stream.Close();
                // Closes the stream, then disposes the container only if it was opened by this
                // method.
                if (container == null && cont != null) cont.Dispose();
            }
        }
#endregion

#region Ease of Life
        /// <summary>
        /// Checks that a player is capable of buying the game
        /// </summary>
        /// <param name="player">Player index</param>
        /// <returns>Capability</returns>
        public static bool CanPlayerBuyGame(PlayerIndex player)
        {
            // Gamer.SignedInGamers is indexed by PlayerIndex and gives null when no gamer is
            // signed in on that index, which the next check handles.
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            // If the Gamer doesn't exist, return false
            if (gamer == null) return false;

            // If not signed in, return false
            if (!gamer.IsSignedInToLive) return false;
            
            // Return whether the gamer may purchase content
            return gamer.Privileges.AllowPurchaseContent;
        }
#endregion
    }
}
