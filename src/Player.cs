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
    /// Holds the player's money and interest rate.
    /// </summary>
    public class Player
    {
		public decimal Credits { get; set; }
		public int Interest { get; set; }

		public Player()
		{
			// Credits is decimal, so sums of money keep exact cents.
			Credits = 0.0M;
			Interest = 3;
		}
    }
}
