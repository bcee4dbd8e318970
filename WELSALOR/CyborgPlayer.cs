/*
 * Builds a cyborg fighter. The constructor wires up its animation, controller, status bar,
 * collision shapes, projectile manager and defense, and LoadContent then fills in its stats from
 * content. The animation and the controller each get a back-reference to this player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using welsalor_data;

namespace welsalor
{
    public class CyborgPlayer : Player
    {
        public CyborgPlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
        {
            IsAI = isAI;
            PlayerAnimation = new CyborgPlayerAnimation(GameProperties.getPlayerStartDir(playerNumber));
            PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(playerNumber);
            PlayerNumber = playerNumber;
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = GameHelper.getColorString(team);

            // Only a human controller is given a gamepad index; the AI controller gets none.
            if (isAI == false)
            {
                PlayerControl = new CyborgPlayerControlHuman();
                PlayerControl.ControllingPlayer = playerIndex;

            }
            else
            {
                PlayerControl = new CyborgPlayerControlAI();

            }

            PlayerControl.Player = this;
            PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Cyborg, team);
            Type = WELSALORCharacterType.Cyborg;
            Team = team;

            CollisionManager = new CollisionManager(this);
            // The hit box is 30 wide and 70 tall, with offset (130, 160).
            CollisionManager.HitArea = new Rectangle(0, 0, 30, 70);
            CollisionManager.HitAreaOffset = new Vector2(130f, 160f);

            // All eight body target slots share one rectangle. The punch and kick regions below
            // differ for each slot from 0 to 7, and every kick region keeps the same 28 by 53
            // size, changing only its position.
            for (int c = 0; c < 8; c++)
            {
                CollisionManager.BodyTargetRegion[c] = new Rectangle(115, 150, 60, 100);
            }
            CollisionManager.PunchRegion[0] = new Rectangle(150, 150, 58, 125);
            CollisionManager.PunchRegion[1] = new Rectangle(195, 110, 48, 128);
            CollisionManager.PunchRegion[2] = new Rectangle(173, 115, 92, 70);
            CollisionManager.PunchRegion[3] = new Rectangle(136, 91, 96, 55);
            CollisionManager.PunchRegion[4] = new Rectangle(95, 115, 55, 70);
            CollisionManager.PunchRegion[5] = new Rectangle(65, 140, 87, 37);
            CollisionManager.PunchRegion[6] = new Rectangle(35, 167, 110, 38);
            CollisionManager.PunchRegion[7] = new Rectangle(67, 203, 80, 40);

            CollisionManager.KickRegion[0] = new Rectangle(121, 215, 28, 53);
            CollisionManager.KickRegion[1] = new Rectangle(153, 221, 28, 53);
            CollisionManager.KickRegion[2] = new Rectangle(170, 201, 28, 53);
            CollisionManager.KickRegion[3] = new Rectangle(170, 174, 28, 53);
            CollisionManager.KickRegion[4] = new Rectangle(151, 120, 28, 53);
            CollisionManager.KickRegion[5] = new Rectangle(98, 131, 28, 53);
            CollisionManager.KickRegion[6] = new Rectangle(102, 161, 28, 53);
            CollisionManager.KickRegion[7] = new Rectangle(106, 202, 28, 53);

            ProjectileManager = new ProjectileManager();
            Defense = new CyborgDefense();
        }

        /// <summary>
        /// Leaves every member at its default; none of the wiring above happens.
        /// </summary>
        public CyborgPlayer()
        {
        }

        public override void LoadContent(ContentManager c)
        {
            PlayerData = c.Load<PlayerData>("Character\\Cyborg\\CyborgData").Clone() as PlayerData;

            // MaxHealth and MaxMana are taken from the freshly loaded values, so they record the
            // starting amounts before play lowers Health or Mana.
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;

        }
    }
}
