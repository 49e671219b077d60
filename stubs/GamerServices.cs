// Stand-in for the Xbox 360 gamer services (XNA's Microsoft.Xna.Framework.GamerServices): sign-in,
// the Guide, trial mode and the marketplace. A sign-in and billing service, so it answers unpaid:
// no gamer is signed in, the game runs in trial mode and the marketplace never completes a
// purchase. Only a test's own call may switch trial mode off.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NextWar.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        public static bool IsTrialMode { get; private set; } = true;

        /// <summary>
        /// The Guide overlay is never shown here.
        /// </summary>
        public static bool IsVisible { get; private set; }

        /// <summary>
        /// There is no marketplace: nothing is bought and trial mode stays on.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// For tests only.
        /// </summary>
        internal static void SetTrialModeForTest(bool trialMode)
        {
            IsTrialMode = trialMode;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; internal set; }
        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    /// <summary>
    /// The gamers signed in on each pad: none, as no profile exists on this machine.
    /// </summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; internal set; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; internal set; }
    }
}
