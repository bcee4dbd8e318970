using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The selector of the 7 slayer arenas. SlayerArena has the order of
    /// WELSALORCharacterType (Moon: the Alien's slayers, Chip: the Cyborg's, ...),
    /// so each arena is the opponent entry of its slayers' kind.
    /// </summary>
    class SlayerSelector : OpponentSelector
    {
        /// <summary>
        /// The constructor only forwards the position to OpponentSelector, and this class adds no
        /// members of its own.
        /// </summary>
        public SlayerSelector(Vector2 position)
            : base(position)
        {
        }
    }
}
