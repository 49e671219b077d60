/*
 * Plain settable holder for an upgrade type, its name and a decimal shield-bypass fraction.
 */
namespace NextWar
{
	public class ShieldBypassUpgrade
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
		public decimal ShieldBypassFrac
		{
			get;
			set;
		}
	}
}
