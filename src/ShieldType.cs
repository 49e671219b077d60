/*
 * Shield parameters read by Shield: capacity, recharge, delay, size and colours; ShieldUpgrade
 * adds the upgrade carrying such a set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace NextWar
{
    public class ShieldType
    {
        public decimal MaxHealth { get; set; }
        /// <summary>
        /// Fraction of full capacity restored over 60 Update calls.
        /// </summary>
        public decimal RechargeRate { get; set; }
        public float DamageWaitTime { get; set; }
        public float RadiusMult { get; set; }
        public Color Colour { get; set; }
        public Color HitColour { get; set; }
        public float HitColourFadeTime { get; set; }
    }

    public class ShieldUpgrade : ShieldType
    {
        public UpgradeType Upgrade { get; set; }
        public string UpgradeName { get; set; }
    }
}
