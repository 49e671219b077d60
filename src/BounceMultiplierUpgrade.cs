/*
 * Plain settable holder for an upgrade type, a name and a float bounce multiplier.
 */
namespace NextWar
{
	public class BounceMultiplierUpgrade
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
		public float BounceMultiplier
		{
			get;
			set;
		}
	}
}
