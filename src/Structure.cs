/*
 * Models a placed building that is first paid for and raised tick by tick, then produces units and
 * upgrades from its queues and, if its type has a weapon, shoots the nearest unit in range with
 * lasers or projectiles. Update is the per-tick driver: after animating, a building under
 * construction only advances construction and returns, so shields, upgrade latches, emitters and
 * weapons run only once it is finished. Linking laser towers chain through other towers of the
 * same type, calling their Bounce to borrow their charge, so towers share timing through CanBounce
 * and lastFiredWeaponTime. Draw renders whatever state Update leaves.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
    public class Structure : IBuildable, IWorldEntity
    {
        /// <summary>
        /// Shared services from the constructor, passed on to the command set, shield, projectiles
        /// and spawned units.
        /// </summary>
        private Renderer renderer;
        private SoundManager soundManager;
        private InputManager inputManager;

        private StructureType type;
        /// <summary>
        /// Write through the Health property so the value stays clamped to [0, MaxHealth].
        /// </summary>
        private decimal health;
        private float completeFrac;
        /// <summary>
        /// Credits taken from the player while building. Stop refunds this amount, and setting
        /// CompleteFrac overwrites it with Cost times the fraction.
        /// </summary>
        private decimal constructionCreditsDrawn;
        /// <summary>
        /// Health gained during construction, capped at MaxHealth. On completion the gap MaxHealth
        /// - healthBuilt is added, which tops the building up to full.
        /// </summary>
        private decimal healthBuilt;
        /// <summary>
        /// Current weapon target. It is kept between ticks and only re-chosen when it is null, dead
        /// or out of range.
        /// </summary>
        private Unit target;
        /// <summary>
        /// Tick of the last shot. Bounce and construction completion also rewrite it, and it drives
        /// both the fire delay and the charge FX timing.
        /// </summary>
        private int lastFiredWeaponTime;
        /// <summary>
        /// Stays null until the type's shield upgrade is owned, and is created once in Update.
        /// </summary>
        private Shield shield;
        /// <summary>
        /// Latched once in Update when the mission-wide upgrade is first seen, and never cleared
        /// here.
        /// </summary>
        private bool hasEMPRadiusUpgrade;
        private bool hasPersistentParticleEmitterUpgrade;
        private bool hasHealthUpgrade;
        private AnimationManager animationManager;

        /// <summary>
        /// Starts at 0, so the first emitter spawns as soon as TickCount - 0 reaches the spawn
        /// interval.
        /// </summary>
        private int timeOfLastPersistentParticleEmitterSpawn;


        public StructureType Type { get { return this.type; } }

        public BuildableType BuildableType { get { return this.type; } }
        public RenderableObject DefaultRenderableObject { get; set; }
        public CommandSet commandSet { get; set; }
        /// <summary>
        /// While building, every structure shows the shared construction command set, and its own
        /// set only after construction ends. The setter always writes the structure's own set, even
        /// during construction.
        /// </summary>
        public CommandSet CommandSet
        {
            get
            {
                if(this.IsConstructing)
                {
                    return Game.GameData.ConstructionCommandSet;
                }
                else
                {
                    return this.commandSet;
                }
            }
            set { this.commandSet = value; }
        }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        /// <summary>
        /// Clamping means overkill damage leaves exactly 0 and overheal stops at MaxHealth. For
        /// example, setting 650 with MaxHealth 600 stores 600.
        /// </summary>
        public decimal Health { get { return this.health; } set { this.health = GameMath.Clamp(value, 0.0m, this.type.MaxHealth); } }
        /// <summary>
        /// Decimal division, cast to float for display. For example, 150 health out of 600 gives
        /// 0.25.
        /// </summary>
        public float HealthFrac { get { return (float)(this.health / this.type.MaxHealth); } }
        public bool IsSelected { get; set; }
        public bool IsConstructing { get; set; }
        public float CompleteFrac
        {
            get { return this.completeFrac; }
            // Setting the fraction also rewrites constructionCreditsDrawn. Any code that updates
            // credits drawn must do so before assigning CompleteFrac, or its change is lost.
            set
            {
                this.completeFrac = value;
                this.constructionCreditsDrawn = this.Type.Cost * (decimal)this.completeFrac;
            }
        }
        /// <summary>
        /// Marks whether this tower can serve as a chain link. It only becomes true in Update's
        /// firing step, which a building under construction never reaches, so unfinished towers are
        /// never linked. Bounce and the linking shot set it back to false.
        /// </summary>
        public bool CanBounce { get; set; }
        /// <summary>
        /// Upgrades owned by this structure alone. HasUpgrade and the cumulative weapon multipliers
        /// read this list, whereas completed research goes to the mission-wide list.
        /// </summary>
        public List<UpgradeType> UpgradeList { get; set; }


        /// <summary>
        /// Only the first unit entry not on hold progresses each tick. The upgrade queue only ever
        /// progresses entry 0.
        /// </summary>
        public List<BuildQueueEntry<UnitType>> UnitBuildQueue { get; set; }
        public List<BuildQueueEntry<UpgradeType>> UpgradeBuildQueue { get; set; }

        /// <summary>
        /// A value type, so each field is set on a local copy and the finished copy is added to
        /// laserList. Changing an element read from the list would not change the stored laser.
        /// </summary>
        private struct Laser
        {
            public RenderableObject RenderableObject { get; set; }
            public Vector2 Scale { get; set; }
            public Vector2 Position { get; set; }
            public float Rotation { get; set; }
            public int CreationTime { get; set; }
        }
        /// <summary>
        /// Live laser beams. They are drawn each frame and removed by Update once their age reaches
        /// the weapon's laser lifetime.
        /// </summary>
        private List<Structure.Laser> laserList = new List<Structure.Laser>();


        /// <summary>
        /// Starts the structure in the constructing state with its own copy of the type's command
        /// set and empty queues. It builds an animation manager only when the type has an
        /// animation.
        /// </summary>
        public Structure(Renderer renderer, SoundManager soundManager, InputManager inputManager, StructureType type, Vector2 position, float rotation)
        {
            this.renderer = renderer;
            this.soundManager = soundManager;
            this.inputManager = inputManager;

            this.type = type;
            this.DefaultRenderableObject = type.DefaultRenderableObject;
            this.CommandSet = new CommandSet(this.renderer, this.soundManager, this.inputManager, type.CommandSet);
            this.Position = position;
            // Health starts at 1 rather than 0, so IsDead is false from the first tick.
            // Construction then raises it.
            this.Health = 1.0m;
            this.IsConstructing = true;

            this.UnitBuildQueue = new List<BuildQueueEntry<UnitType>>();
            this.UpgradeBuildQueue = new List<BuildQueueEntry<UpgradeType>>();
            this.UpgradeList = new List<UpgradeType>();
            if(type.Animation != null)
            {
                this.animationManager = new AnimationManager(type.Animation);
            }
        }


        private RenderableObject GetRenderableObject()
        {
            return this.DefaultRenderableObject;
        }

        /// <summary>
        /// Called on a tower that a linking neighbour chains through. It returns how charged this
        /// tower was, from 0 to 1, and restarts its fire timer, so the borrowed charge is used up.
        /// For example, 60 ticks after firing with a 120-tick delay it returns 0.5, and after 200
        /// ticks it is clamped to 1.
        /// </summary>
        public decimal Bounce()
        {
            // Clearing CanBounce also makes this tower skip its next ready firing tick, because
            // Update spends that tick setting CanBounce back to true.
            this.CanBounce = false; // Don't let buildings be bounced off of multiple times

            decimal factor = ((decimal)Game.TicksSince(this.lastFiredWeaponTime)) / (decimal)GameMath.ToTicks(this.Type.Weapon.FireDelay);
            this.lastFiredWeaponTime = Game.TickCount;

            factor = GameMath.Clamp(factor, 0.0m, 1.0m);
            return factor;
        }

        /// <summary>
        /// Cancels a building still under construction: zero health marks it dead, and all credits
        /// drawn so far go back to the human player. A finished building is left untouched.
        /// </summary>
        public void Stop()
        {
            if(this.IsConstructing)
            {
                this.Health = 0.0m;
                Game.MissionState.HumanPlayer.Credits += this.constructionCreditsDrawn;
            }
        }

        /// <summary>
        /// Both the anchor and the building are converted to screen space, so the box test and the
        /// size scaled by 1/zoom are measured in pixels.
        /// </summary>
        public bool InSelectionBox(Vector2 selectionBoxAnchor)
        {
            selectionBoxAnchor = GameMath.ToScreenSpace(selectionBoxAnchor, this.renderer.Camera);
            Vector2 worldScreenPos = GameMath.ToScreenSpace(this.Position, this.renderer.Camera);

            return GameMath.InSelectionBox(this.inputManager.CursorPos, selectionBoxAnchor, worldScreenPos, this.type.Size / this.renderer.Camera.Zoom);
        }


        /// <summary>
        /// Stretches the laser renderable along the segment from start to end. Fire particles
        /// appear at start for every segment, but sounds and detonate effects only play for the
        /// final beam into the target.
        /// </summary>
        private void CreateLaser(Vector2 start, Vector2 end, bool isFinal, int bounceCount)
        {
            // The sprite is centred on the segment's midpoint and rotated to the segment's angle.
            // For example, start (0,0) and end (10,0) give position (5,0), rotation 0 and length
            // 10.
            Vector2 position = (end + start) / 2.0f;

            Structure.Laser laser = new Structure.Laser();
            laser.RenderableObject = this.Type.Weapon.LaserRenderableObject;
            laser.CreationTime = Game.TickCount;
            laser.Position = position;
            laser.Rotation = GameMath.ToDegrees((float)System.Math.Atan2(end.Y - start.Y, end.X - start.X));
            laser.Scale = new Vector2((end - start).Length(), this.Type.Weapon.LaserThickness);
            this.laserList.Add(laser);

            // Laser FX for weapon
            if (this.Type.Weapon.FireFXList != null)
            {
                // This runs for every segment, including links between towers, so a chained shot
                // spawns fire particles at each link.
                foreach (ParticleEmitterType particleEmitterType in this.Type.Weapon.FireFXList.ParticleEmitterList)
                {
                    Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, start));
                }

                if(isFinal)
                {
                    foreach(SoundType soundType in this.Type.Weapon.FireFXList.SoundList)
                    {
                        this.soundManager.PlaySound(soundType, start);
                    }
                }
            }

            // Laser FX for any bounces
            if (this.Type.Weapon.DetonateFXList != null)
            {
                if(isFinal)
                {
                    foreach (ParticleEmitterType particleEmitterType in this.Type.Weapon.DetonateFXList.ParticleEmitterList)
                    {
                        Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, end));
                    }

                    foreach (SoundType soundType in this.Type.Weapon.DetonateFXList.SoundList)
                    {
                        this.soundManager.PlaySound(soundType, end);
                    }
                }
            }
        }


        /// <summary>
        /// Multiplies in DamageMultiplier once for each of the six upgrade slots this structure
        /// holds. For example, with slots 0 and 1 owned and a multiplier of 1.1, the result is
        /// 1.21. A slot whose upgrade appears twice counts twice. Type.Weapon must not be null.
        /// </summary>
        public decimal CalculateCumulativeDamageMultiplier()
        {
            CumulativeWeaponUpgrade cumulativeWeaponUpgrade = this.Type.Weapon.CumulativeWeaponUpgrade;
            if (cumulativeWeaponUpgrade == null)
            {
                return 1.0m;
            }

            decimal fac = 1.0m;
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade0))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade1))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade2))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade3))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade4))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade5))
            {
                fac = fac * cumulativeWeaponUpgrade.DamageMultiplier;
            }

            return fac;
        }


        /// <summary>
        /// The same per-slot compounding as the damage multiplier, but with RangeMultiplier. For
        /// example, three owned slots at 1.1 give about 1.331. Callers must ensure Type.Weapon is
        /// not null.
        /// </summary>
        public float CalculateCumulativeRangeMultiplier()
        {
            CumulativeWeaponUpgrade cumulativeWeaponUpgrade = this.Type.Weapon.CumulativeWeaponUpgrade;
            if (cumulativeWeaponUpgrade == null)
            {
                return 1.0f;
            }

            float fac = 1.0f;
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade0))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade1))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade2))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade3))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade4))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }
            if (this.HasUpgrade(cumulativeWeaponUpgrade.Upgrade5))
            {
                fac = fac * cumulativeWeaponUpgrade.RangeMultiplier;
            }

            return fac;
        }


        /// <summary>
        /// Runs once per tick. The modifier scales every credit draw and build rate. While
        /// constructing, the method returns inside the construction block, so nothing after it runs
        /// until the building is complete.
        /// </summary>
        public void Update(decimal creditDrawRateModifier)
        {
            if(this.animationManager != null)
            {
                this.animationManager.Update(this.Position);
            }

            if (this.IsConstructing)
            {
                // Cost per tick from CalculateCreditDraw, scaled by the modifier. For example,
                // Cost 100, BuildTime 10 and FrameRate 60 give round(100/600, 3) = 0.167.
                decimal creditDrawRate = this.CalculateCreditDraw() * creditDrawRateModifier;
                decimal costRemaining = this.type.Cost - this.constructionCreditsDrawn;

                // Finishes as soon as the remaining cost is within 0.1 of one tick's draw. With a
                // draw of 0.167 that happens once less than 0.267 remains, which stops the
                // three-decimal rounding from leaving a sliver that never completes.
                if (costRemaining - creditDrawRate < 0.1m)
                {
                    // Setting this first makes constructionCreditsDrawn equal the full Cost. The
                    // last remainder is then charged here without the affordability check used
                    // below.
                    this.CompleteFrac = 1.0f;
                    Game.SpendCredits(costRemaining);
                    this.IsConstructing = false;
                    this.Health = this.Health + (this.type.MaxHealth - this.healthBuilt);

                    Game.MissionState.TowersBuilt += 1;

                    // If this weapon must charge then set the fire time to the point where it has 'just' finished charging 
                    // rather than the default, which will allow it to fire instantly
                    if (this.Type.Weapon != null && this.Type.Weapon.MustCharge)
                    {
                        // +1 because of floating point rounding issues
                        this.lastFiredWeaponTime = Game.TickCount - GameMath.ToTicks(this.Type.Weapon.ChargeTime) + 1;
                    }

                    return;
                }

                // If the player cannot afford this tick's draw, construction stalls for the tick:
                // no credits, progress or health change.
                if (Game.MissionState.HumanPlayer.Credits >= creditDrawRate)
                {
                    Game.SpendCredits(creditDrawRate);

                    this.constructionCreditsDrawn = this.constructionCreditsDrawn + creditDrawRate;

                    // Build-time factor for health gain. In campaign missions a friendly Vega
                    // removes 0.2 and a friendly Sol removes 0.1, so the lowest value is 0.7.
                    decimal timeRequired = 1.0m;
                    if (Game.MissionState.IsCampaignMission)
                    {
                        if (Game.CampaignState.StarSystemState[(int)StarSystem.Vega].IsFriendly)
                        {
                            timeRequired -= 0.2m;
                        }

                        if (Game.CampaignState.StarSystemState[(int)StarSystem.Sol].IsFriendly)
                        {
                            timeRequired -= 0.1m;
                        }
                    }

                    // Fraction of full health gained per tick. With BuildTime 10, FrameRate 60 and
                    // factor 1 this is 1/600, while a factor of 0.7 gives 1/420. At that faster
                    // rate health outpaces credit-based completion.
                    decimal thisTickMax = 1.0m / (((decimal)this.type.BuildTime) * timeRequired * Game.FrameRate);
                    // Completion follows credits drawn, not time. Through the CompleteFrac setter
                    // this also rewrites constructionCreditsDrawn via a float round trip.
                    this.CompleteFrac = (float)(this.constructionCreditsDrawn / this.Type.Cost);

                    // For example, MaxHealth 600 at 1/600 per tick with modifier 1 gives 1 health
                    // per tick.
                    decimal healthGain = thisTickMax * creditDrawRateModifier * this.type.MaxHealth;
                    this.Health = this.Health + healthGain;
                    // Capped like Health, so a faster build in a campaign still finishes at full health.
                    this.healthBuilt = Math.Min(this.healthBuilt + healthGain, this.type.MaxHealth);
                }

                return;
            }
            else
            {
                // Find skips held entries, so a held unit at the head does not block the entries
                // behind it. Each unit spawns at the structure's position with rotation 0.
                BuildQueueEntry<UnitType> entry = this.UnitBuildQueue.Find(b => !b.OnHold);
                if (entry != null)
                {
                    entry.Update(creditDrawRateModifier);
                    if (entry.CompleteFrac >= 1.0f)
                    {
                        Game.SpawnUnit(this.renderer, this.soundManager, this.inputManager, entry.Type, this.Position, 0.0f);

                        this.UnitBuildQueue.Remove(entry);
                    }
                }

                // Unlike the unit queue, only entry 0 is considered here.
                if (this.UpgradeBuildQueue.Count != 0)
                {
                    // If the top entry is holding then ignore this
                    BuildQueueEntry<UpgradeType> upgradeEntry = this.UpgradeBuildQueue[0];
                    if (!upgradeEntry.OnHold)
                    {
                        upgradeEntry.Update(creditDrawRateModifier);
                        if (upgradeEntry.CompleteFrac >= 1.0f)
                        {
                            // Completed research goes on the mission-wide list that
                            // Game.HasUpgrade checks, not on this structure's UpgradeList.
                            Game.MissionState.UpgradeList.Add(upgradeEntry.Type);

                            Game.DisplayMessage("Research complete: " + upgradeEntry.Type.DisplayName);

                            this.UpgradeBuildQueue.Remove(upgradeEntry);

                            // Now try to find an entry that is not on hold, and move it to the top of the list
                            if (this.UpgradeBuildQueue.Count != 0)
                            {
                                // Moves the first non-held entry to the front, because only index
                                // 0 progresses. If every entry is held, the order is left as it
                                // is.
                                int i = this.UpgradeBuildQueue.FindIndex(b => !b.OnHold);
                                if (i != -1)
                                {
                                    BuildQueueEntry<UpgradeType> entry2 = this.UpgradeBuildQueue[i];
                                    this.UpgradeBuildQueue.RemoveAt(i);
                                    UpgradeBuildQueue.Insert(0, entry2);
                                }
                            }
                        }
                    }
                }
            }

            // The shield is created once on the tick its upgrade is first owned. After that it is
            // updated every tick and never removed here.
            if (this.shield == null)
            {
                if (this.Type.ShieldUpgrade != null)
                {
                    if (this.Type.ShieldUpgrade.Upgrade != null && Game.HasUpgrade(this.Type.ShieldUpgrade.Upgrade))
                    {
                        this.shield = new Shield(this.renderer, (ShieldType)this.Type.ShieldUpgrade, this);
                    }
                }
            }
            else
            {
                this.shield.Update();
            }

            // Each upgrade flag is latched once, so its mission-wide lookup stops after the
            // upgrade is found.
            if (!this.hasEMPRadiusUpgrade && this.Type.EMPRadiusUpgrade != null)
            {
                if (Game.HasUpgrade(this.Type.EMPRadiusUpgrade.Upgrade))
                {
                    this.hasEMPRadiusUpgrade = true;
                }
            }

            if (!this.hasPersistentParticleEmitterUpgrade && this.Type.PersistentParticleEmitterUpgrade != null)
            {
                if (Game.HasUpgrade(this.Type.PersistentParticleEmitterUpgrade.Upgrade))
                {
                    this.hasPersistentParticleEmitterUpgrade = true;
                }
            }

            if (!this.hasHealthUpgrade && this.Type.HealthUpgrade != null)
            {
                if (Game.HasUpgrade(this.Type.HealthUpgrade.Upgrade))
                {
                    this.hasHealthUpgrade = true;
                    // A full heal happens only once, on the tick the health upgrade is first
                    // detected.
                    this.Health = this.Type.MaxHealth;
                }
            }
            
            // Spawn particle emitters
            if (this.Type.PersistentParticleEmitter != null)
            {
                // Spawn delay in seconds converted to ticks. For example, 0.5 s at 60 frames per
                // second gives 30 ticks.
                int interval = (int)System.Math.Round(this.Type.PersistentParticleEmitterSpawnDelay * Game.FrameRate);

                if((Game.TickCount - timeOfLastPersistentParticleEmitterSpawn) >= interval)
                {
                    this.timeOfLastPersistentParticleEmitterSpawn = Game.TickCount;

                    Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(this.Type.PersistentParticleEmitter, this.Position));
                }
            }

            if (this.Type.Weapon != null)
            {
                int laserLifetime = (int)System.Math.Round(this.Type.Weapon.LaserLifetime * Game.FrameRate);
                // Prunes expired beams before firing, so a beam lives for laserLifetime ticks
                // after creation.
                this.laserList.RemoveAll(l => Game.TickCount - l.CreationTime >= laserLifetime);

                int fireDelay = (int)System.Math.Round(this.Type.Weapon.FireDelay * Game.FrameRate);
                // If the tower is ready but has no target, lastFiredWeaponTime stays unchanged.
                // tryFire then stays true and the tower fires on the first tick a target appears.
                bool tryFire = (Game.TickCount - this.lastFiredWeaponTime >= fireDelay);
                float range = this.Type.Weapon.Range * this.CalculateCumulativeRangeMultiplier();
                decimal damageMod = this.CalculateCumulativeDamageMultiplier();

                int unitCount = Game.MissionState.UnitList.Count;
                if(unitCount != 0)
                {
                    // Squared distances avoid a square root. When the unit list is empty the old
                    // target is kept, but firing below also requires a non-zero unit count.
                    if(this.target == null || this.target.IsDead() || Vector2.DistanceSquared(this.target.Position, this.Position) > (range * range))
                    {
                        // Linear scan for the nearest unit, which is then kept only if it is
                        // within range.
                        Unit closestUnit = Game.MissionState.UnitList[0];
                        float savedDist = Vector2.DistanceSquared(closestUnit.Position, this.Position);
                        for(int i = 1; i < unitCount; i++)
                        {
                            Unit unit = Game.MissionState.UnitList[i];

                            float dist = Vector2.DistanceSquared(unit.Position, this.Position);
                            if(dist < savedDist)
                            {
                                closestUnit = unit;
                                savedDist = dist;
                            }
                        }

                        // It's outside of range so don't fire at it
                        if(savedDist > (range * range))
                        {
                            this.target = null;
                        }
                        else
                        {
                            this.target = closestUnit;
                        }
                    }
                }

                // Start fire
                if(this.target != null && this.Type.Weapon.MustCharge)
                {
                    // Equality means the charge effects play on exactly one tick per cycle,
                    // fireDelay - chargeTicks ticks after the last shot. If there is no target on
                    // that tick, they are skipped for the cycle.
                    if (Game.TicksSince(this.lastFiredWeaponTime) == fireDelay - GameMath.ToTicks(this.Type.Weapon.ChargeTime))
                    {
                        if (this.Type.Weapon.ChargeFXList != null)
                        {
                            foreach (ParticleEmitterType particleEmitterType in this.Type.Weapon.ChargeFXList.ParticleEmitterList)
                            {
                                Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, this.Position));
                            }

                            foreach (SoundType soundType in this.Type.Weapon.ChargeFXList.SoundList)
                            {
                                this.soundManager.PlaySound(soundType, this.Position);
                            }
                        }
                    }
                }

                // Fire
                if (tryFire)
                {
                    // The first ready tick after this tower was used as a link, fired a chain, or
                    // was built only re-enables linking. The actual shot comes on a later tick.
                    if(!this.CanBounce)
                    {
                        this.CanBounce = true;
                    }
                    else
                    {

                        if (unitCount != 0 && this.target != null)
                        {
                            this.lastFiredWeaponTime = Game.TickCount;
                            // The laser beam and fire particles start at the weapon offset. The
                            // projectile is created at Position.
                            Vector2 fireStart = this.Position + this.Type.Weapon.FireOffset;

                            if (this.Type.Weapon.IsLaser)
                            {
                                if (!this.Type.Weapon.CanLink)
                                {
                                    this.CreateLaser(fireStart, this.target.Position, true, 0);
                                    Game.DoDamageToUnits(this.target, this.Type.Weapon, this.target.Position, damageMod);
                                }
                                else
                                {
                                    // The chain starts with this tower's own upgraded damage and
                                    // then walks tower to tower. Damage carried so far is scaled
                                    // by BounceMultiplier at each hop, and each link adds its base
                                    // damage times its charge factor and its own multiplier.
                                    int bounceCount = 0;

                                    decimal primaryDamage = this.Type.Weapon.PrimaryDamage * damageMod;
                                    decimal secondaryDamage = this.Type.Weapon.SecondaryDamage * damageMod;

                                    // Find first structure in range and fire at it
                                    Structure currentStructure = this;
                                    // Stops this tower from being picked as a link in its own
                                    // chain. Each link's Bounce also clears CanBounce, so no tower
                                    // is visited twice.
                                    this.CanBounce = false;

                                    for (int i = 0; i < this.Type.Weapon.MaxBounce; i++)
                                    {
                                        Structure closestStructure = null;
                                        foreach (Structure structure in Game.MissionState.StructureList)
                                        {
                                            // Candidates must be the same structure type, not the
                                            // current tower, and still able to bounce. The nearest
                                            // to the current tower wins.
                                            if (structure.Type == currentStructure.Type && structure != currentStructure && structure.CanBounce)
                                            {
                                                if (closestStructure == null)
                                                {
                                                    closestStructure = structure;
                                                }
                                                else if (Vector2.DistanceSquared(structure.Position, currentStructure.Position) < Vector2.DistanceSquared(closestStructure.Position, currentStructure.Position))
                                                {
                                                    closestStructure = structure;
                                                }
                                            }
                                        }

                                        // Break cycle of no structures are within range
                                        if (closestStructure == null || closestStructure.Position.DistanceSquared(currentStructure.Position) > (this.Type.Weapon.BounceRadius * this.Type.Weapon.BounceRadius))
                                        {
                                            break;
                                        }

                                        // For example, primary damage 10, BounceMultiplier 0.9,
                                        // and links with factor 1 and multiplier 1: one link gives
                                        // 10 × 0.9 + 10 = 19, and a second gives 19 × 0.9 + 10 =
                                        // 27.1.
                                        bounceCount++;

                                        // Create a laser between structures
                                        this.CreateLaser(closestStructure.Position + this.Type.Weapon.FireOffset, currentStructure.Position + this.Type.Weapon.FireOffset, false, bounceCount);

                                        // Apply bounce factors

                                        decimal factor = closestStructure.Bounce();
                                        // The next search is measured from this link, so the chain
                                        // extends outward and the bounce radius applies per hop.
                                        currentStructure = closestStructure;
                                        primaryDamage = primaryDamage * (decimal)this.Type.Weapon.BounceMultiplier;
                                        secondaryDamage = secondaryDamage * (decimal)this.Type.Weapon.BounceMultiplier;
                                        primaryDamage += this.Type.Weapon.PrimaryDamage * factor * closestStructure.CalculateCumulativeDamageMultiplier();
                                        secondaryDamage += this.Type.Weapon.SecondaryDamage * factor * closestStructure.CalculateCumulativeDamageMultiplier();
                                    }

                                    // The final beam still leaves from the firing tower. Only the
                                    // link beams run between the chained towers.
                                    this.CreateLaser(fireStart, this.target.Position, true, bounceCount);
                                    // A multiplier of 1.0 is passed because upgrade multipliers,
                                    // the firing tower's included, are already built into the
                                    // chained damage.
                                    Game.DoDamageToUnits(this.target, this.Type.Weapon, primaryDamage, secondaryDamage, this.target.Position, 1.0m);
                                }
                            }
                            else
                            {
                                //Weapon fires projectile
                                Projectile projectile = new Projectile(this, this.renderer, this.soundManager, this.Type.Weapon, this.Position, this.target, this.target.Position.Distance(this.Position), this.Type.Weapon.DetonateFXList);
                                // Fire effects for projectiles are handled here because
                                // CreateLaser is not used for them. Particles appear at the fire
                                // offset, while sounds play at Position.
                                Game.MissionState.ProjectileList.Add(projectile);

                                // Projectile FX for weapon
                                if (this.Type.Weapon.FireFXList != null)
                                {
                                    foreach (ParticleEmitterType particleEmitterType in this.Type.Weapon.FireFXList.ParticleEmitterList)
                                    {
                                        Game.MissionState.ParticleEmitterList.Add(new ParticleEmitter(particleEmitterType, fireStart));
                                    }

                                    foreach (SoundType soundType in this.Type.Weapon.FireFXList.SoundList)
                                    {
                                        this.soundManager.PlaySound(soundType, this.Position);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shrinks on-screen text as zoom grows: 1 / (zoom × 8)^0.75. For example, zoom 0.125 gives
        /// 1, and zoom 1 gives about 0.21.
        /// </summary>
        private float GetZoomScaleFactor()
        {
            return 1.0f / (float)System.Math.Pow(this.renderer.Camera.Zoom * 8.0f, 0.75);
        }

        public void Draw()
        {
            RenderableObject renderableObject = this.GetRenderableObject();

            float rotation = this.Rotation;
            if(this.animationManager != null)
            {
                // The animation's rotation and colour are added on top, and the overlay and rings
                // below reuse this combined rotation.
                rotation += animationManager.CurrentRotation;

                this.renderer.DrawBuffered(renderableObject, 1.0f, rotation, this.Position, Game.StructureZOffset + 1, this.animationManager.CurrentColour, false);
            }
            else
            {
                this.renderer.DrawBuffered(renderableObject, 1.0f, rotation, this.Position, Game.StructureZOffset + 1, false);
            }


            if (this.Type.Weapon != null && this.Type.Weapon.CumulativeWeaponUpgrade != null)
            {
                CumulativeWeaponUpgrade data = this.Type.Weapon.CumulativeWeaponUpgrade;
                // Only the highest owned tier is drawn, checked from Upgrade5 down, so each lower
                // tier's graphic is replaced rather than stacked.
                if (this.HasUpgrade(data.Upgrade5))
                {
                    this.renderer.DrawBuffered(data.Upgrade5RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
                else if (this.HasUpgrade(data.Upgrade4))
                {
                    this.renderer.DrawBuffered(data.Upgrade4RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
                else if (this.HasUpgrade(data.Upgrade3))
                {
                    this.renderer.DrawBuffered(data.Upgrade3RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
                else if (this.HasUpgrade(data.Upgrade2))
                {
                    this.renderer.DrawBuffered(data.Upgrade2RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
                else if (this.HasUpgrade(data.Upgrade1))
                {
                    this.renderer.DrawBuffered(data.Upgrade1RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
                else if (this.HasUpgrade(data.Upgrade0))
                {
                    this.renderer.DrawBuffered(data.Upgrade0RenderableObject, 1.0f, rotation, this.Position + data.Offset, Game.StructureZOffset, data.DisplayColour, false);
                }
            }

            if (this.IsSelected)
            {
                // A translucent green ring with alpha 192, scaled from the sprite's bounding
                // circle.
                float selectionRadius = renderableObject.BoundingCircleRadius * Game.GameData.SelectionRadiusMultiplier;
                this.renderer.DrawBuffered(Game.GameData.SelectedRenderableObject, selectionRadius, 0.0f, this.Position, Game.StructureZOffset + 1, new Color((byte)0, (byte)255, (byte)0, (byte)192), false);

                if (this.Type.Weapon != null && this.Type.Weapon.Range < 99999.0f) // A range of 99999 is a flag for not having a range
                {
                    // The range ring includes the cumulative range multiplier, so it matches the
                    // distance used for targeting.
                    float renderableRadius = this.Type.Weapon.Range * CalculateCumulativeRangeMultiplier();
                    this.renderer.DrawBuffered(Game.GameData.SelectedRenderableObject, renderableRadius, 0.0f, this.Position, Game.GameWorldUIZOffset, new Color((byte)255, (byte)0, (byte)0, (byte)255), false);
                }

                if(this.Type.IsEMP)
                {
                    // Uses the upgraded radius once the EMP radius upgrade has been latched.
                    this.renderer.DrawBuffered(Game.GameData.SelectedRenderableObject, GetEMPRadius(), 0.0f, this.Position, Game.GameWorldUIZOffset, new Color((byte)0, (byte)192, (byte)255, (byte)255), false);
                }
            }

            if (this.IsConstructing)
            {
                // Draw percentage completion from 0 -> 100%

                int percent = (int)(this.CompleteFrac * 100);
                // The percentage is truncated, so 0.999 shows 99%.
                string text = "Building:\n" + percent.ToString() + "%";

                float zFactor = this.GetZoomScaleFactor();
                // Calculate font index from zoom level
                string[] fonts = Game.GameData.ConstructionTextFonts;
                // Picks a font from the zoom: floor of log base 1.5 of 1/zFactor, clamped to the
                // font array. For example, zFactor 0.21 gives log1.5(4.76) ≈ 3.85, which is index
                // 3.
                int index = GameMath.Clamp((int)(System.Math.Log(1.0f / zFactor) / System.Math.Log(1.5)), 0, fonts.Length - 1);

                Vector2 positionScreenSpace = GameMath.ToScreenSpace(this.Position, this.renderer.Camera);

                // With the largest font chosen, the text is drawn once, unscaled, at a whole-pixel
                // position.
                if (index >= fonts.Length - 1)
                {
                    this.renderer.DrawTextBuffered(fonts[index], text, new Vector2((int)positionScreenSpace.X, (int)positionScreenSpace.Y), Game.GameData.ConstructionTextColour, HTextAlignment.Centre, VTextAlignment.Centre, Game.GameWorldUIZOffset, true);
                }
                else
                {
                    // Draw both at once
                    float lerp = (float)(System.Math.Log(1.0f / zFactor) / System.Math.Log(1.5)) - index;
                    // Cross-fades two adjacent font sizes. In the 3.85 example, fonts[3] is drawn
                    // at alpha 0.15 and fonts[4] fully opaque over it.
                    Color lerpColor = new Color(Game.GameData.ConstructionTextColour, 1.0f - lerp);
                    // Rescales so each font is drawn at the size the continuous zoom implies. For
                    // example, 0.21 × 1.5³ ≈ 0.71 for fonts[3] and 0.71 × 1.5 ≈ 1.06 for fonts[4].
                    zFactor = zFactor * (float)System.Math.Pow(1.5, index);

                    this.renderer.DrawTextBuffered(fonts[index], text, new Vector2(zFactor), positionScreenSpace, lerpColor, HTextAlignment.Centre, VTextAlignment.Centre, Game.GameWorldUIZOffset, true);
                    this.renderer.DrawTextBuffered(fonts[index + 1], text, new Vector2(zFactor * 1.5f), positionScreenSpace, Game.GameData.ConstructionTextColour, HTextAlignment.Centre, VTextAlignment.Centre, Game.GameWorldUIZOffset, true);
                }
            }

            // Only CreateLaser fills this list, and it runs only for towers with a weapon, so
            // Type.Weapon is set whenever this loop body runs.
            foreach (Structure.Laser laser in this.laserList)
            {
                int time = Game.TicksSince(laser.CreationTime);
                // Colour fades from the start colour to the final colour across the beam's
                // lifetime.
                Color colour = GameMath.Lerp(this.Type.Weapon.LaserColour, this.Type.Weapon.LaserFinalColour, (float)time / (float)GameMath.ToTicks(this.Type.Weapon.LaserLifetime));

                this.renderer.DrawBuffered(laser.RenderableObject, laser.Scale, laser.Rotation, laser.Position, Game.StructureZOffset, colour, false);
            }

            if(this.shield != null)
            {
                this.shield.Draw();
            }
        }

        /// <summary>
        /// While constructing, this is the cost per tick rounded to three places. Otherwise it sums
        /// the draw rate that every queue entry reports, held or not.
        /// </summary>
        public decimal CalculateCreditDraw()
        {
            if (this.IsConstructing == true)
            {
                return System.Math.Round(this.type.Cost / (decimal)(this.type.BuildTime * Game.FrameRate), 3);
            }
            else
            {
                decimal creditDrawRate = 0m;
                foreach (BuildQueueEntry<UnitType> entry in this.UnitBuildQueue)
                {
                    creditDrawRate += entry.CreditDrawRate;
                }

                foreach (BuildQueueEntry<UpgradeType> entry in this.UpgradeBuildQueue)
                {
                    creditDrawRate += entry.CreditDrawRate;
                }

                return creditDrawRate;
            }
        }


        public bool IsDead()
        {
            // Because the setter clamps to 0, this is true exactly when health has reached 0.
            return this.Health <= 0.0m;
        }


        public bool IsMouseHover()
        {
            RenderableObject renderableObject = this.GetRenderableObject();

            Vector2 position = Vector2.Zero;
            // The structure's origin is taken through world, view-projection and viewport
            // transforms to get its screen position.
            position = GameMath.WorldTransform(position, 1.0f, this.Rotation, this.Position);
            position = this.renderer.Camera.TransformViewProjection(position);
            position = GameMath.ViewportTransform(position);

            // The bounding radius is divided by zoom, so the hover test is done in screen pixels.
            return GameMath.PointInBoundingCircle(this.inputManager.CursorPos, position, renderableObject.BoundingCircleRadius / this.renderer.Camera.Zoom);
        }

        /// <summary>
        /// Damage reduced by shieldBypassFrac is sent to the shield, and health loses whatever
        /// amount Shield.Damage returns. The bypass share always hits health directly. For example,
        /// 100 damage with a bypass of 0.25 sends 75 to the shield and takes 25 straight from
        /// health.
        /// </summary>
        public void Damage(decimal damage, decimal shieldBypassFrac)
        {
            if(this.shield == null)
            {
                // No shield to absorb damage so just damage the ship
                this.Health = this.Health - damage;
            }
            else
            {
                // Only the fraction of the damage not absorbed by the shield damages the ship
                this.Health = this.Health - this.shield.Damage( damage * (1.0m - shieldBypassFrac) );
                this.Health = this.Health - (damage * shieldBypassFrac);
            }
        }

        /// <summary>
        /// The upgraded radius replaces the base radius rather than adding to it.
        /// </summary>
        private float GetEMPRadius()
        {
            if(this.hasEMPRadiusUpgrade)
            {
                return this.Type.EMPRadiusUpgrade.EMPRadius;
            }
            else
            {
                return this.Type.EMPRadius;
            }
        }

        public bool InEMPRadius(Vector2 position)
        {
            // Unfinished buildings and non-EMP types never affect positions.
            if (!this.Type.IsEMP || this.IsConstructing)
            {
                return false;
            }
            
            float radius = this.GetEMPRadius();
            // Compares squared distances, and a point exactly on the radius counts as inside.
            if (Vector2.DistanceSquared(this.Position, position) <= (radius * radius))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// A linear search of this structure's own UpgradeList using == comparison. It does not
        /// check mission-wide research.
        /// </summary>
        public bool HasUpgrade(UpgradeType t)
        {
            foreach (UpgradeType u in this.UpgradeList)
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
