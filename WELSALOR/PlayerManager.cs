/*
 * Builds a player of the chosen character type and keeps the players in one list, in the order
 * they were added.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace welsalor
{
    public class PlayerManager
    {
        List<Player> players;

        public PlayerManager()
        {
            players = new List<Player>();

        }

        /// <summary>
        /// Returns the manager's own list, so callers that add or remove entries change this roster
        /// directly.
        /// </summary>
        public List<Player> Players
        {
            get { return players; }
        }

        /// <summary>
        /// Each case passes the same four arguments to a different player constructor. Any type
        /// value with no matching case, such as an int cast beyond the enum's members, falls back
        /// to an Alien player.
        /// </summary>
        public void createAddPlayer(WELSALORCharacterType charType, 
            PlayerIndex index, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
        {
            switch (charType)
            {
                case WELSALORCharacterType.Alien:
                    players.Add(new AlienPlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.Cyborg:
                    players.Add(new CyborgPlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.Elf:
                    players.Add(new ElfPlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.Mage:
                    players.Add(new MagePlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.Ninja:
                    players.Add(new NinjaPlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.NJDevil:
                    players.Add(new NJDevilPlayer(index, playerNumber, team, isAI));
                    break;
                case WELSALORCharacterType.Monkey:
                    players.Add(new MonkeyPlayer(index, playerNumber, team, isAI));
                    break;
                default:
                    players.Add(new AlienPlayer(index, playerNumber, team, isAI));
                    break;
            }
        }
    }
}
