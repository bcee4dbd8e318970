/*
 * Builds a Mage character and wires its parts together. The full constructor creates the
 * animation, control, status bar, collision geometry, projectile manager and defense, and points
 * the animation and the control back at this player so their code can reach the rest of it. The
 * isAI flag decides between a human or an AI control object, and only the human one gets a
 * controller index. LoadContent runs separately and sets the character's stats and the MaxHealth
 * and MaxMana values from loaded content, while the parameterless constructor leaves everything to
 * the base class.
 */
namespace welsalor
{
	using System;
	using System.Linq;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using welsalor_data;

	/// <summary>
	/// Class representing data and functionality related to the actual Mage player
	/// in the game.
	/// </summary>
	public class MagePlayer : Player
	{
		public MagePlayer(PlayerIndex playerIndex, WELSALORPlayerNumber playerNumber,
						  WELSALORTeam team, Boolean isAI) : base()
		{
			IsAI = isAI;
			// The facing direction and start position both come from the player number, so each
			// player slot starts in its own place.
			PlayerAnimation = new MagePlayerAnimation(GameProperties.getPlayerStartDir(playerNumber));
			PlayerAnimation.PlayerPosition = GameProperties.getPlayerStartPos(playerNumber);
			
			PlayerNumber = playerNumber;
			// The animation reads team, collision and control data through this back reference, so
			// it must be set before the animation's content is loaded.
			PlayerAnimation.PlayerRef = this;
			PlayerAnimation.TeamColor = GameHelper.getColorString(team);

			if (!isAI)
			{
				PlayerControl = new MagePlayerControlHuman();
				// Only a human control gets a controller index; the AI control is left without
				// one.
				PlayerControl.ControllingPlayer = playerIndex;
			}
			else
			{
				PlayerControl = new MagePlayerControlAI();
			}
			// Gives the control object access to this player's animation, collision manager and
			// data when it carries out moves.
			PlayerControl.Player = this;

			PlayerStatus = new PlayerStatusBar(playerNumber, WELSALORCharacterType.Mage, team);
			Type = WELSALORCharacterType.Mage;
			Team = team;
			CollisionManager = new CollisionManager(this);
			// The hit area is a 25 by 70 box, shifted by (80, 90) within the sprite frame.
			CollisionManager.HitArea = new Rectangle(0, 0, 25, 70);
			CollisionManager.HitAreaOffset = new Vector2(80, 90);

			// All eight indices get the same body rectangle, so the target region is identical
			// whichever index is used.
			for (int i = 0; i < 8; i++)
			{
				CollisionManager.BodyTargetRegion[i] = new Rectangle(70, 75, 45, 90);
			}

			// Punch and kick regions hold eight 45 by 45 boxes, one per index, placed around the
			// body; most kick boxes sit farther out than the punch box with the same index, for
			// example index 0 at (82,128) for a punch and (90,147) for a kick.
			CollisionManager.PunchRegion[0] = new Rectangle(82, 128, 45, 45);
			CollisionManager.PunchRegion[1] = new Rectangle(115, 128, 45, 45);
			CollisionManager.PunchRegion[2] = new Rectangle(116, 94, 45, 45);
			CollisionManager.PunchRegion[3] = new Rectangle(111, 59, 45, 45);
			CollisionManager.PunchRegion[4] = new Rectangle(73, 55, 45, 45);
			CollisionManager.PunchRegion[5] = new Rectangle(46, 61, 45, 45);
			CollisionManager.PunchRegion[6] = new Rectangle(37, 89, 45, 45);
			CollisionManager.PunchRegion[7] = new Rectangle(47, 128, 45, 45);
			CollisionManager.KickRegion[0] = new Rectangle(90, 147, 45, 45);
			CollisionManager.KickRegion[1] = new Rectangle(128, 134, 45, 45);
			CollisionManager.KickRegion[2] = new Rectangle(140, 97, 45, 45);
			CollisionManager.KickRegion[3] = new Rectangle(110, 48, 45, 45);
			CollisionManager.KickRegion[4] = new Rectangle(72, 21, 45, 45);
			CollisionManager.KickRegion[5] = new Rectangle(21, 49, 45, 45);
			CollisionManager.KickRegion[6] = new Rectangle(7, 91, 45, 45);
			CollisionManager.KickRegion[7] = new Rectangle(29, 136, 45, 45);

			ProjectileManager = new ProjectileManager();
			Defense = new MageDefense();
		}

        /// <summary>
        /// Sets nothing beyond the base constructor, so animation, control, collision and defense
        /// are not created here.
        /// </summary>
        public MagePlayer()
            : base()
        {

        }
		#region Content Manager
		/// <summary>
		/// Loads the character data from the disk.
		/// </summary>
		/// <param name="c">The ContentManager used to load the data.</param>
		public override void LoadContent(ContentManager c)
		{
			// The ContentManager hands back one cached instance per asset name, so the clone gives
			// this player its own data to change, such as spent mana, without touching other
			// players that load the same asset.
			PlayerData = c.Load<PlayerData>("Character\\Mage\\MageData").Clone() as PlayerData;
			// The maximums are taken from the freshly loaded starting values before any mana is
			// spent.
			MaxHealth = PlayerData.Health;
			MaxMana = PlayerData.Mana;
		}
		#endregion
	}
}
