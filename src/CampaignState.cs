#region HeaderInfo
	/// <name>Next War</name>
	/// <date>4/2/2017</date>
	/// <summary>
	/// An XNA RTS game.
	/// </summary>
#endregion

namespace NextWar
{
    /// <summary>
    /// Holds the state of the campaign's eleven star systems and which sector is current.
    /// </summary>
    public class CampaignState
    {
		public StarSystemState[] StarSystemState { get; set; }
		public int CurrentSector { get; set; }

		public CampaignState()
		{
			// Every slot from 0 to 10 is filled below, so no index in range is left null; only
			// system 0 starts friendly.
			StarSystemState = new StarSystemState[11];
			StarSystemState[0] = new StarSystemState() {	IsFriendly = true		};
			StarSystemState[1] = new StarSystemState();
			StarSystemState[2] = new StarSystemState();
			StarSystemState[7] = new StarSystemState();
			StarSystemState[8] = new StarSystemState();
			StarSystemState[4] = new StarSystemState();
			StarSystemState[6] = new StarSystemState();
			StarSystemState[9] = new StarSystemState();
			StarSystemState[5] = new StarSystemState();
			StarSystemState[3] = new StarSystemState();
			StarSystemState[10] = new StarSystemState();
		}
    }
}
