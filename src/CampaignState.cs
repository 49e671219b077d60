#region HeaderInfo
	/// <name>Next War</name>
	/// <date>4/2/2017</date>
	/// <summary>
	/// An XNA RTS game.
	/// </summary>
#endregion

namespace NextWar
{
    public class CampaignState
    {
		public StarSystemState[] StarSystemState { get; set; }
		/// <summary>
		/// Never set in the constructor, so a new campaign starts at sector 0.
		/// </summary>
		public int CurrentSector { get; set; }

		public CampaignState()
		{
			// One slot per StarSystem value below Count, indexed by casting the enum to int; a
			// slot not filled below stays null.
			StarSystemState = new StarSystemState[(int)StarSystem.Count];
			// Rigel7 is the only system that starts friendly; every other listed system gets a
			// default state.
			StarSystemState[(int)StarSystem.Rigel7] = new StarSystemState() {	IsFriendly = true		};
			StarSystemState[(int)StarSystem.Capella] = new StarSystemState();
			StarSystemState[(int)StarSystem.Arcturus] = new StarSystemState();
			StarSystemState[(int)StarSystem.EpsilonEridani] = new StarSystemState();
			StarSystemState[(int)StarSystem.AlphaCentauri] = new StarSystemState();
			StarSystemState[(int)StarSystem.Hyperion] = new StarSystemState();
			StarSystemState[(int)StarSystem.Procyon] = new StarSystemState();
			StarSystemState[(int)StarSystem.Sol] = new StarSystemState();
			StarSystemState[(int)StarSystem.TauCeti] = new StarSystemState();
			StarSystemState[(int)StarSystem.Vega] = new StarSystemState();
			StarSystemState[(int)StarSystem.Prometheus] = new StarSystemState();
		}
    }
}
