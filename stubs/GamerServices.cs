// Stands in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE: the Guide overlay, the marketplace,
// the storage device selector and the sign-in service), which MonoGame does not have. Nothing here reaches
// a network: the marketplace answers trial (unpaid), and one local profile, named after this machine's user,
// is signed in on pad One.
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>
        /// No system overlay is ever shown.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The marketplace's answer: the game is not bought. Only tests set it.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>
        /// Opens nothing: there is no marketplace here.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Completes at once with the local storage device.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        /// <summary>
        /// The device the selector gave.
        /// </summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        /// <summary>
        /// The name of this machine's user.
        /// </summary>
        public string Gamertag
        {
            get { return Environment.UserName; }
        }
    }

    /// <summary>
    /// The local profile: not a guest, not signed in to Xbox LIVE.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        public bool IsGuest
        {
            get { return false; }
        }

        public bool IsSignedInToLive
        {
            get { return false; }
        }
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// The local profile on pad One; nobody (null) on the other pads.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? new SignedInGamer() : null; }
        }
    }
}
