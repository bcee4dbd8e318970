/*
 * Cloak defense that draws a copy of the owner's current sprite and fades both the copy and the
 * owner toward low opacity. It keeps its hit area on the owner. Once its duration has passed it
 * calls the owner's PlayerControl.LeftTriggerPressed. The base heal and damage timers run on every
 * update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    class ElfDefense:Defense
    {
        Random random;
        public Vector2 cloneOffset = new Vector2(0,0);
        /// <summary>
        /// Half a pixel, added to the player's X to place the clone.
        /// </summary>
        float xMax = 50f/100.0f;
        byte minOpacity = 45;
        byte opacInc = 5;

        public ElfDefense()
        {
            random = new Random();
            cloneOffset.X = xMax;
            this.Duration = 2500;
            this.TimeLeft = 0;
            // Starts off-screen; UpdateDefense moves it onto the player on every call.
            this.DefenseArea = new Rectangle(-100, -100, 57, 125);
            this.DefenseOffset = new Vector2(97, 103);
            this.DisplayRect = new Rectangle(0,0,250,250);
            this.Active = false;
        }
        /// <summary>
        /// Call when the cloak starts: refills TimeLeft and plays the cloak sound.
        /// </summary>
        public override void Initialize()
        {
            TimeLeft = Duration;
            AudioManager.PlayCue("ElfCloak");
        }
        public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
        {
            this.DefenseTexture = player.PlayerAnimation.CurrentFrame;
            this.DisplayRect = player.PlayerAnimation.DisplayRect;

            this.Position = player.PlayerAnimation.PlayerPosition + this.cloneOffset;

            TotalDurationElapsed += elapsed;
            TimeLeft -= elapsed;
            // Each call lowers both alphas by 5 while the clone's alpha is above 45. From 255 it
            // reaches 45 after 42 calls and stops there.
            if (OpacityColor.A > minOpacity)
            {
                this.setOpacityColor((byte)(OpacityColor.A - opacInc));
                player.PlayerAnimation.setOpacityColor((byte)(player.PlayerAnimation.OpacityColor.A - opacInc));
            }
            defenseArea.X = (int)(player.PlayerAnimation.PlayerPosition.X + DefenseOffset.X + offset.X);
            defenseArea.Y = (int)(player.PlayerAnimation.PlayerPosition.Y + DefenseOffset.Y + offset.Y);
            // TotalDurationElapsed, not TimeLeft, ends the cloak, and both are reset afterwards.
            if (TotalDurationElapsed >= Duration)
            {
                player.PlayerControl.LeftTriggerPressed();
                TotalDurationElapsed = 0;
                TimeLeft = 0;
            }

            base.UpdateDefense(player, elapsed, offset);

        }
    }
}
