/*
 * Event argument types: one carries no data, the other carries a map type, a campaign flag and a
 * star system.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NextWar
{
	public class OptionsChangedEventArgs : EventArgs
	{
		public OptionsChangedEventArgs() { }
	}

	public class NewMissionEventArgs : EventArgs
	{
		public MapType MapType { get; set; }
		public bool IsCampaign { get; set; }

		public StarSystem SelectedSystem { get; set; }
	}
}
