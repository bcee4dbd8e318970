/*
 * Builds a Ninja fighter on top of the Player base: the constructor attaches the animation, a
 * human or AI controller, the status bar, collision regions, a projectile manager and the defense,
 * each linked back to this player. LoadContent must run afterwards to load the stats from which
 * MaxHealth and MaxMana are taken.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using welsalor_data;

namespace welsalor
{
    public class NinjaPlayer : Player
    {
        // Constructor
        public NinjaPlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
            : base()
        {
            IsAI = isAI;
            // The animation is created before its position is set, because the next line writes
            // PlayerPosition on this same object.
            PlayerAnimation = new NinjaPlayerAnimation(GameProperties.getPlayerStartDir(playerNumber));
            PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(playerNumber);
            PlayerNumber = playerNumber;
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = GameHelper.getColorString(team);
            // Only a human controller is told which controller index to read; the AI branch never
            // uses playerIndex.
            if (!isAI)
            {
                PlayerControl = new NinjaPlayerControlHuman();
                PlayerControl.ControllingPlayer = playerIndex;
            }
            else
                PlayerControl = new NinjaPlayerControlAI();
            // The back-reference is set after the branch so that either kind of controller can
            // reach this player.
            PlayerControl.Player = this;
            PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Ninja, team);
            this.Type = WELSALORCharacterType.Ninja;
            Team = team;
            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 15, 60);
            CollisionManager.HitAreaOffset = new Vector2(120, 140);
            // All eight body target entries share one rectangle, so the area that can be hit is
            // the same at every index, unlike the punch and kick regions below.
            for (int i = 0; i < 8; i++)
            {
                CollisionManager.BodyTargetRegion[i] = new Rectangle(110, 120, 35, 95);
            }
            //Punch rectangles
            CollisionManager.PunchRegion[0] = new Rectangle(138, 173, 70, 45);
            // Each punch index has its own rectangle; indices 4 and 5 are taller than wide
            // (45x70), the rest wider than tall (70x45).
            CollisionManager.PunchRegion[1] = new Rectangle(156, 158, 70, 45);
            CollisionManager.PunchRegion[2] = new Rectangle(173, 127, 70, 45);
            CollisionManager.PunchRegion[3] = new Rectangle(168, 84, 70, 45);
            CollisionManager.PunchRegion[4] = new Rectangle(134, 48, 45, 70);
            CollisionManager.PunchRegion[5] = new Rectangle(55, 68, 45, 70);
            CollisionManager.PunchRegion[6] = new Rectangle(13, 101, 70, 45);
            CollisionManager.PunchRegion[7] = new Rectangle(21, 146, 70, 45);

            //Kick rectangles
            CollisionManager.KickRegion[0] = new Rectangle(121, 161, 45, 70);
            CollisionManager.KickRegion[1] = new Rectangle(165, 174, 70, 45);
            CollisionManager.KickRegion[2] = new Rectangle(166, 115, 70, 45);
            CollisionManager.KickRegion[3] = new Rectangle(132, 81, 45, 70);
            CollisionManager.KickRegion[4] = new Rectangle(83, 75, 45, 70);
            CollisionManager.KickRegion[5] = new Rectangle(18, 100, 70, 45);
            CollisionManager.KickRegion[6] = new Rectangle(14, 126, 70, 45);
            CollisionManager.KickRegion[7] = new Rectangle(70, 146, 45, 70);

            ProjectileManager = new ProjectileManager();

            Defense = new NinjaDefense();
        }

        /// <summary>
        /// The parameterless constructor leaves animation, control, collision and stats unset, so
        /// such an instance needs them assigned elsewhere before use.
        /// </summary>
        public NinjaPlayer()
            : base()
        {

        }
        // LoadContent
        public override void LoadContent(ContentManager c)
        {
            // ContentManager hands back the same cached object for repeated loads of one asset, so
            // this player works on the result of Clone rather than on the shared asset.
            PlayerData = c.Load<PlayerData>("Character\\Ninja\\NinjaData").Clone() as PlayerData;
            // The maximums are only valid after LoadContent has run.
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
