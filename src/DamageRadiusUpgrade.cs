/*
 * Plain settable holder for an upgrade type, its name, and primary and secondary damage radii as
 * floats.
 */
namespace NextWar
{
	public class DamageRadiusUpgrade
	{
		public UpgradeType Upgrade
		{
			get;
			set;
		}
		public string UpgradeName
		{
			get;
			set;
		}
		public float PrimaryDamageRadius
		{
			get;
			set;
		}
		public float SecondaryDamageRadius
		{
			get;
			set;
		}
	}
}
