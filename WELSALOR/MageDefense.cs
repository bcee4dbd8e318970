/*
 * Times a defense that follows its player. Initialize starts the countdown and plays its cue. Each
 * UpdateDefense moves the hit area with the player, shows the player's current frame, and ends the
 * run once the accumulated time reaches Duration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
	class MageDefense : Defense
	{
		public MageDefense() : base()
		{
			Duration = 2100;
			TimeLeft = 0;
			Active = false;
			DefenseArea = new Rectangle(-100, -100, 46, 97);
			DefenseOffset = new Vector2(72, 82);
			DisplayRect = new Rectangle(0, 0, 186, 195);
			OpacityColor = Color.Black;
		}

		public override void Initialize()
		{
			TimeLeft = Duration;
			AudioManager.PlayCue("MageDefense");
		}

		/// <param name="player"></param>
		/// <param name="elapsed"></param>
		/// <param name="offset"></param>
		public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
		{
			// The hit area sits at the player position plus DefenseOffset plus the map offset; a
			// player at (300, 200) with a zero offset puts its corner at (372, 282).
			defenseArea.X = (int)(player.PlayerAnimation.PlayerPosition.X + DefenseOffset.X + offset.X);
			defenseArea.Y = (int)(player.PlayerAnimation.PlayerPosition.Y + DefenseOffset.Y + offset.Y);

			DisplayRect = player.PlayerAnimation.DisplayRect;
			DefenseTexture = player.PlayerAnimation.CurrentFrame;
			TotalDurationElapsed += elapsed;
            TimeLeft -= elapsed;
			if (TotalDurationElapsed >= Duration)
			{
				player.PlayerControl.LeftTriggerPressed();
				TotalDurationElapsed = 0;
				TimeLeft = 0;
			}
			Position = player.PlayerAnimation.PlayerPosition;
			base.UpdateDefense(player, elapsed, offset);
		}
	}
}
