/*
 * Holds an upgrade, as object and name, together with an EMP radius value tied to it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace NextWar
{
    public class EMPRadiusUpgrade
    {
        public UpgradeType Upgrade { get; set; }
        public string UpgradeName { get; set; }

        public float EMPRadius { get; set; }
    }
}
