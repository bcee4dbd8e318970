/*
 * Sets up the alien fighter. The constructor places its animation at the start position and
 * direction for its player number and gives it human control bound to playerIndex, or AI control.
 * It also fills the collision manager with a hit area and eight body, punch and kick regions.
 * LoadContent must follow before play, since it copies the alien's data and sets MaxHealth and
 * MaxMana from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using welsalor_data;

namespace welsalor
{
    /// <summary>
    /// The alien character.
    /// </summary>
    public class AlienPlayer : Player
    {
        public AlienPlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
        {
            IsAI = isAI;
            PlayerAnimation = new AlienPlayerAnimation(GameProperties.getPlayerStartDir(playerNumber));
            PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(playerNumber);
            PlayerNumber = playerNumber;
            PlayerAnimation.PlayerRef = this;
            PlayerAnimation.TeamColor = GameHelper.getColorString(team);

            // Only the human control is bound to a controller; with isAI set, playerIndex is not
            // read.
            if (isAI == false)
            {
                PlayerControl = new AlienPlayerControlHuman();
                PlayerControl.ControllingPlayer = playerIndex;
            }
            else
            {
                PlayerControl = new AlienPlayerControlAI();
            }

            // Both branches create the control without its player, so this one assignment links it
            // back for either kind.
            PlayerControl.Player = this;
            PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Alien, team);
            Type = WELSALORCharacterType.Alien;
            Team = team;

            CollisionManager = new CollisionManager(this);
            CollisionManager.HitArea = new Rectangle(0, 0, 20, 50);
            CollisionManager.HitAreaOffset = new Vector2(65f, 85f);

            // All eight body target regions are the same rectangle, while the punch and kick
            // regions below change with the index and go round the body.
            for (int c = 0; c < 8; c++)
            {
                CollisionManager.BodyTargetRegion[c] = new Rectangle(50, 40, 45, 95);
            }
            CollisionManager.PunchRegion[0] = new Rectangle(50, 100, 45, 45);
            CollisionManager.PunchRegion[1] = new Rectangle(85, 90, 45, 45);
            CollisionManager.PunchRegion[2] = new Rectangle(95, 60, 45, 45);
            CollisionManager.PunchRegion[3] = new Rectangle(85, 25, 45, 45);
            CollisionManager.PunchRegion[4] = new Rectangle(50, 10, 45, 45);
            CollisionManager.PunchRegion[5] = new Rectangle(10, 25, 45, 45);
            CollisionManager.PunchRegion[6] = new Rectangle(0, 60, 45, 45);
            CollisionManager.PunchRegion[7] = new Rectangle(10, 90, 45, 45);

            // Each kick region lies a little further out than the punch of the same index, e.g.
            // index 2 at X 100 against the punch's 95, index 6 at X -5 against 0.
            CollisionManager.KickRegion[0] = new Rectangle(50, 115, 45, 45);
            CollisionManager.KickRegion[1] = new Rectangle(90, 105, 45, 45);
            CollisionManager.KickRegion[2] = new Rectangle(100, 80, 45, 45);
            CollisionManager.KickRegion[3] = new Rectangle(90, 40, 45, 45);
            CollisionManager.KickRegion[4] = new Rectangle(50, 25, 45, 45);
            CollisionManager.KickRegion[5] = new Rectangle(5, 40, 45, 45);
            CollisionManager.KickRegion[6] = new Rectangle(-5, 80, 45, 45);
            CollisionManager.KickRegion[7] = new Rectangle(5, 105, 45, 45);

            ProjectileManager = new ProjectileManager();
            Defense = new AlienDefense();
        }

        /// <summary>
        /// Sets nothing, so a player built this way has no animation, control or collision manager
        /// until they are assigned.
        /// </summary>
        public AlienPlayer()
        {
        }

        public override void LoadContent(ContentManager c)
        {
            // ContentManager returns the same cached object for every load of an asset, so working
            // on the clone leaves the cached alien data as loaded.
            PlayerData = c.Load<PlayerData>("Character\\Alien\\AlienData").Clone() as PlayerData;

            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
