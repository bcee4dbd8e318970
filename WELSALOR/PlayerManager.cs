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

        public List<Player> Players
        {
            get { return players; }
        }

        public void createAddPlayer(WELSALORCharacterType charType, 
            PlayerIndex index, WELSALORPlayerNumber pn, WELSALORTeam team, bool psAI)
        {
            switch (charType)
            {
                case WELSALORCharacterType.Alien:
                    players.Add(new AlienPlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.Cyborg:
                    players.Add(new CyborgPlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.Elf:
                    players.Add(new ElfPlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.Mage:
                    players.Add(new MagePlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.Ninja:
                    players.Add(new NinjaPlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.NJDevil:
                    players.Add(new NJDevilPlayer(index, pn, team, psAI));
                    break;
                case WELSALORCharacterType.Monkey:
                    players.Add(new MonkeyPlayer(index, pn, team, psAI));
                    break;
                default:
                    players.Add(new AlienPlayer(index, pn, team, psAI));
                    break;
            }
        }
    }
}
