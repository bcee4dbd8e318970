using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    /// <summary>
    /// The monkey character.
    /// </summary>
    public class MonkeyPlayer : Player
    {
        /// <summary>
        /// Use this constructor when creating the player
        /// through the Main Menu for the first time, and
        /// only when the character hasn't been unlocked.
        /// </summary>
        /// <param name="playerIndex">Player Index</param>
        /// <param name="playerNumber">Player Number</param>
        /// <param name="team">Team color</param>
        /// <param name="isAI">Whether or not the player will
        /// be controlled via artificial intelligence.</param>
        public MonkeyPlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber, WELSALORTeam team, bool isAI)
		{
            IsAI = isAI;

            // Set up player attributes
            this.PlayerAnimation = new MonkeyPlayerAnimation(
                GameProperties.getPlayerStartDir(playerNumber));
            // The animation is built first because the next lines fill in its position, owner and
            // team colour.
            this.PlayerAnimation.PlayerPosition =
                GameProperties.getPlayerStartPos(playerNumber);
            this.PlayerNumber = playerNumber;
            // Animation LoadContent reads PlayerRef.CollisionManager, so the collision manager
            // must also exist before that load runs.
            this.PlayerAnimation.PlayerRef = this;
            // Appended to every character texture name in MonkeyPlayerAnimation.LoadContent, so it
            // must be set before content loads.
            this.PlayerAnimation.TeamColor = GameHelper.getColorString(team);
            if (!isAI)
            {
                // Only the human control gets a PlayerIndex; the AI control is left without one.
                this.PlayerControl = new MonkeyPlayerControlHuman();
                this.PlayerControl.ControllingPlayer = playerIndex;
            }
            else
            {
                this.PlayerControl = new MonkeyPlayerControlAI();
            }
            // Back-link used by every control method through Player.
            this.PlayerControl.Player = this;
            this.PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Monkey, team);
            this.Type = WELSALORCharacterType.Monkey;
            this.Team = team;
            this.CollisionManager = new CollisionManager(this);

            // Set up hit area
            this.CollisionManager.HitArea = new Rectangle(0, 0, 25, 25);
            // The 25x25 hit box sits at (85, 125) inside the 200x200 frame.
            this.CollisionManager.HitAreaOffset = new Vector2(85, 125);

            // Set up collision regions.
            // Set up body target region
            for (int i = 0; i < 8; i++)
            {
                // The body box is the same for all eight indices. Only the kick and punch boxes
                // shift with the index.
                this.CollisionManager.BodyTargetRegion[i] =
                    new Rectangle(73, 105, 40, 65);
            }
            // Set up kick target region
            this.CollisionManager.KickRegion[0] =
                new Rectangle(81, 148, 45, 45);
            this.CollisionManager.KickRegion[1] =
                new Rectangle(131, 147, 45, 45);
            this.CollisionManager.KickRegion[2] =
                new Rectangle(132, 128, 45, 45);
            this.CollisionManager.KickRegion[3] =
                new Rectangle(104, 112, 45, 45);
            this.CollisionManager.KickRegion[4] =
                new Rectangle(77, 111, 45, 45);
            this.CollisionManager.KickRegion[5] =
                new Rectangle(59, 108, 45, 45);
            this.CollisionManager.KickRegion[6] =
                new Rectangle(28, 121, 45, 45);
            this.CollisionManager.KickRegion[7] =
                new Rectangle(29, 148, 45, 45);
            // Set up punch target region
            this.CollisionManager.PunchRegion[0] =
                new Rectangle(69, 150, 65, 45);
            this.CollisionManager.PunchRegion[1] =
                new Rectangle(105, 140, 65, 45);
            this.CollisionManager.PunchRegion[2] =
                new Rectangle(111, 141, 65, 45);
            this.CollisionManager.PunchRegion[3] =
                new Rectangle(120, 115, 65, 45);
            this.CollisionManager.PunchRegion[4] =
                new Rectangle(69, 90, 65, 45);
            this.CollisionManager.PunchRegion[5] =
                new Rectangle(27, 92, 65, 45);
            this.CollisionManager.PunchRegion[6] =
                new Rectangle(14, 122, 65, 45);
            this.CollisionManager.PunchRegion[7] =
                new Rectangle(20, 133, 65, 45);

            this.ProjectileManager = new ProjectileManager();
            // Must stay a MonkeyDefense. MonkeyPlayerControl.LeftTriggerPressed casts
            // Player.Defense to that type.
            this.Defense = new MonkeyDefense();
		}

        /// <summary>
        /// Use this constructor if you're planning on using the Load
        /// function to enter the game with all settings loaded with the
        /// player.
        /// </summary>
        public MonkeyPlayer()
        { }

        /// <summary>
        /// Loads the content for the player.
        /// </summary>
        /// <param name="c">The Content Manager to use for loading.</param>
        public override void LoadContent(ContentManager c)
        {
            // ContentManager returns one shared instance per asset. Cloning keeps this player's
            // mana and health changes out of that instance.
            PlayerData = c.Load<welsalor_data.PlayerData>("Character\\Monkey\\MonkeyData").Clone() as welsalor_data.PlayerData;

            // Taken from the fresh copy before any mana is spent, so these hold the starting
            // values.
            MaxHealth = PlayerData.Health;
            MaxMana = PlayerData.Mana;
        }
    }
}
