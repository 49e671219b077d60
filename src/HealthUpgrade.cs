/*
 * Holds an upgrade, its name and a maximum health value, loaded from Xml.
 */
namespace NextWar
{
    public class HealthUpgrade
    {
        // Xml Serialisable
        public UpgradeType Upgrade { get; set; }

        public string UpgradeName { get; set; }

        public decimal MaxHealth { get; set; }
    }
}
