/*
 * Plain settable holder for an upgrade type, its name, and primary and secondary damage as
 * decimals.
 */
namespace NextWar
{
	public class DamageUpgrade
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
		public decimal PrimaryDamage
		{
			get;
			set;
		}
		public decimal SecondaryDamage
		{
			get;
			set;
		}
	}
}
