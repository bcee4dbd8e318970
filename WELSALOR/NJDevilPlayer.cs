/*
 * Builds an NJDevil fighter. The constructor wires animation, control, status bar, collision
 * shapes, projectiles and defense to this player, and LoadContent later fills its stats from
 * content. Human players get a control bound to their pad index, AI players an AI control, and
 * both point back at this player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using welsalor_data;

namespace welsalor
{
    /// <summary>
    /// The NJDevil character.
    /// </summary>
    public class NJDevilPlayer : Player
    {
        public NJDevilPlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
        {
            IsAI = isAI;
            PlayerAnimation = new NJDevilPlayerAnimation(GameProperties.getPlayerStartDir(playerNumber));
            PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(playerNumber);
            PlayerNumber = playerNumber;
            // The animation and the control below get a reference back to this player, so their
            // updates can reach its collision, projectile and data members.
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = GameHelper.getColorString(team);

            if (isAI == false)
            {
                PlayerControl = new NJDevilPlayerControlHuman();
                PlayerControl.ControllingPlayer = playerIndex;
            }
            else
            {
                PlayerControl = new NJDevilPlayerControlAI();
            }

            PlayerControl.Player = this;
            PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.NJDevil, team);
            Type = WELSALORCharacterType.NJDevil;
            Team = team;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 25, 60);
            CollisionManager.HitAreaOffset = new Vector2(118f, 170f);

            // All eight body target rectangles are the same 45×110 box, so the area that can be
            // hit does not change with the region index.
            for (int c = 0; c < 8; c++)
            {
                CollisionManager.BodyTargetRegion[c] = new Rectangle(110, 110, 45, 110);
            }
            // The eight punch boxes ring the sprite: index 0 sits low and central at (108,190), 2
            // to the right at (165,140), 4 high at (108,85) and 6 to the left at (50,140), with
            // the odd indices on the diagonals between them.
            CollisionManager.PunchRegion[0] = new Rectangle(108, 190, 50, 50);
            CollisionManager.PunchRegion[1] = new Rectangle(150, 180, 50, 50);
            CollisionManager.PunchRegion[2] = new Rectangle(165, 140, 50, 50);
            CollisionManager.PunchRegion[3] = new Rectangle(150, 100, 50, 50);
            CollisionManager.PunchRegion[4] = new Rectangle(108, 85, 50, 50);
            CollisionManager.PunchRegion[5] = new Rectangle(65, 100, 50, 50);
            CollisionManager.PunchRegion[6] = new Rectangle(50, 140, 50, 50);
            CollisionManager.PunchRegion[7] = new Rectangle(65, 180, 50, 50);

            // Kick boxes follow the same ring with larger 55×55 squares set a little further out.
            CollisionManager.KickRegion[0] = new Rectangle(105, 195, 55, 55);
            CollisionManager.KickRegion[1] = new Rectangle(150, 185, 55, 55);
            CollisionManager.KickRegion[2] = new Rectangle(170, 140, 55, 55);
            CollisionManager.KickRegion[3] = new Rectangle(150, 95, 55, 55);
            CollisionManager.KickRegion[4] = new Rectangle(105, 80, 55, 55);
            CollisionManager.KickRegion[5] = new Rectangle(60, 95, 55, 55);
            CollisionManager.KickRegion[6] = new Rectangle(40, 140, 55, 55);
            CollisionManager.KickRegion[7] = new Rectangle(60, 185, 55, 55);

            ProjectileManager = new ProjectileManager();
            Defense = new NJDevilDefense();
        }

        public NJDevilPlayer()
        {
        }

        public override void LoadContent(ContentManager c)
        {
            // ContentManager caches loaded assets, so the data is cloned to keep this player's
            // runtime mana and health changes off the shared copy.
            PlayerData = c.Load<PlayerData>("Character\\NJDevil\\NJDevilData").Clone() as PlayerData;

            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
