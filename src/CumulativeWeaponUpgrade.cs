/*
 * Plain data holder with no logic. It groups six upgrade slots, numbered 0 to 5, and each slot has
 * the same four members: an UpgradeType, a name string, a RenderableObject and a second name
 * string. After the slots come a damage multiplier, a range multiplier, a display colour and a 2D
 * offset. Every member is a public auto-property with no initializer, so reference-typed members
 * stay null and numeric members stay zero until they are assigned.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace NextWar
{
	public class CumulativeWeaponUpgrade
	{
		/// <summary>
		/// First of six identical four-property groups; any code that handles them walks Upgrade0
		/// through Upgrade5 by name, since there is no array or index.
		/// </summary>
		public UpgradeType Upgrade0
		{
			get;
			set;
		}
		public string Upgrade0Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade0RenderableObject
		{
			get;
			set;
		}
		public string Upgrade0RenderableObjectName
		{
			get;
			set;
		}
		public UpgradeType Upgrade1
		{
			get;
			set;
		}
		public string Upgrade1Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade1RenderableObject
		{
			get;
			set;
		}
		public string Upgrade1RenderableObjectName
		{
			get;
			set;
		}
		public UpgradeType Upgrade2
		{
			get;
			set;
		}
		public string Upgrade2Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade2RenderableObject
		{
			get;
			set;
		}
		public string Upgrade2RenderableObjectName
		{
			get;
			set;
		}
		public UpgradeType Upgrade3
		{
			get;
			set;
		}
		public string Upgrade3Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade3RenderableObject
		{
			get;
			set;
		}
		public string Upgrade3RenderableObjectName
		{
			get;
			set;
		}
		public UpgradeType Upgrade4
		{
			get;
			set;
		}
		public string Upgrade4Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade4RenderableObject
		{
			get;
			set;
		}
		public string Upgrade4RenderableObjectName
		{
			get;
			set;
		}
		public UpgradeType Upgrade5
		{
			get;
			set;
		}
		public string Upgrade5Name
		{
			get;
			set;
		}
		public RenderableObject Upgrade5RenderableObject
		{
			get;
			set;
		}
		public string Upgrade5RenderableObjectName
		{
			get;
			set;
		}
		/// <summary>
		/// DamageMultiplier is decimal while RangeMultiplier is float, so arithmetic mixing the two
		/// needs an explicit cast.
		/// </summary>
		public decimal DamageMultiplier
		{
			get;
			set;
		}
		public float RangeMultiplier
		{
			get;
			set;
		}
		public Color DisplayColour
		{
			get;
			set;
		}
		public Vector2 Offset
		{
			get;
			set;
		}
	}
}
