/*
 * Ties an upgrade to a particle emitter type; StructureType returns this emitter instead of its
 * own once Game.HasUpgrade reports the upgrade.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace NextWar
{
    public class PersistentParticleEmitterUpgrade
    {
        public UpgradeType Upgrade { get; set; }
        public string UpgradeName { get; set; }

        public ParticleEmitterType PersistentParticleEmitter { get; set; }
        public string PersistentParticleEmitterName { get; set; }
    }
}
