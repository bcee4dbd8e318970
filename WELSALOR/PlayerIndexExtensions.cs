using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace welsalor
{
    /// <summary>
    /// What the profile signed in on a pad may do.
    /// </summary>
    public static class PlayerIndexExtensions
    {
        /// <summary>
        /// True when a profile that is not a guest is signed in on the pad.
        /// </summary>
        public static bool CanSaveOrLoadGame(this PlayerIndex player)
        {
            // The collection gives null for a pad with nobody signed in, so both methods test for
            // null first.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer != null && !gamer.IsGuest;
        }

        /// <summary>
        /// True when the profile on the pad may buy from the marketplace.
        /// </summary>
        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            // Guests are not excluded here; only the Live sign-in counts.
            return gamer != null && gamer.IsSignedInToLive;
        }
    }
}
