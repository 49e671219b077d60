/*
 * Describes a structure kind on top of BuildableType: build limit and radius, headquarters and
 * tech-centre roles, weapon, EMP settings, a required upgrade and optional upgrades. Most members
 * are plain settable properties; only TileSize and PersistentParticleEmitter compute their values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace NextWar
{
	public class StructureType : BuildableType
    {
        private ParticleEmitterType persistentParticleEmitter;

        public ShieldUpgrade ShieldUpgrade { get; set; }

        public int BuildLimit { get; set; }

        public bool IsHeadquarters { get; set; }
        public bool IsTechCentre { get; set; }

        public float BuildRadius { get; set; }
        /// <summary>
        /// Math.Round rounds halves to even, so a Size of 2.5 gives 2 tiles and 3.5 gives 4.
        /// </summary>
        public Point TileSize
        {
            get
            {
                return new Point((int)Math.Round(Size.X), (int)Math.Round(Size.Y));
            }
        }

        /// <summary>
        /// The setter stores only the base emitter; the getter returns the upgrade's emitter when
        /// one is set and Game.HasUpgrade confirms it, otherwise the base.
        /// </summary>
        public ParticleEmitterType PersistentParticleEmitter
        {
            set
            {
                persistentParticleEmitter = value;
            }

            get
            {
                if (PersistentParticleEmitterUpgrade != null && Game.HasUpgrade(PersistentParticleEmitterUpgrade.Upgrade))
                {
                    return PersistentParticleEmitterUpgrade.PersistentParticleEmitter;
                }

                return persistentParticleEmitter;
            }
        }

        public string PersistentParticleEmitterName { get; set; }

        public float PersistentParticleEmitterSpawnDelay { get; set; }

        public WeaponType Weapon { get; set; }

        public bool IsEMP { get; set; }
        public float EMPRadius { get; set; }
        public float EMPSlowFactor { get; set; }

        public UpgradeType RequiredUpgrade { get; set; }
        public string RequiredUpgradeName { get; set; }

        public EMPRadiusUpgrade EMPRadiusUpgrade { get; set; }

        public PersistentParticleEmitterUpgrade PersistentParticleEmitterUpgrade { get; set; }
    }
}
