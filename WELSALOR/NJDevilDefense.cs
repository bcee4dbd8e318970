/*
 * A timed defense that lifts its sprite above the player on animated wings for 3200 ms, then
 * lowers it in the last 200 ms. When the duration runs out, it calls the player's left-trigger
 * handler and resets its timers and lift.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class NJDevilDefense : Defense
    {
        /// <summary>
        /// The highest lift is two tiles plus 15 pixels, reached at 1.2 pixels per update.
        /// </summary>
        private float maxLift = GraphicsData.TileSize * 2 + 15;

        public float liftCount = 0;
        private float liftInc = 1.2f;

        private int frameCount = 0;
        private int frames = 0;

        //Constructor method
        public NJDevilDefense()
        {
            Duration = 3200;
            TimeLeft = 0;
            Active = false;

            DefenseArea = new Rectangle(0, 0, 260, 260);


            DisplayRect = new Rectangle(0, 0, 260, 260);
            Position = new Vector2(0, 0);


        }

        #region Initialize Method
        /// <summary>
        /// Sets all the variables for this instance of NJDevilDefense
        /// </summary>
        public override void Initialize()
        {
            //Time left is equal to the total duration on intitial call
            TimeLeft = Duration;
            AudioManager.PlayCue("NJDevilDefense");
        }
        #endregion

        /// <summary>
        /// The animation loop runs 33 updates: frameCount 0–7 shows cell 0, 8–15 cell 1, 16–23 cell
        /// 2 and 24–32 cell 1 again. The column is chosen by frame and the row by facing, in
        /// 260-pixel cells. In the last 200 ms the lift drops 7 pixels per update while it is above
        /// 7, after that update's 1.2-pixel rise.
        /// </summary>
        public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
        {

            // Follows the player's tint, but with GameProperties.MaxColorAlpha as the alpha.
            OpacityColor = new Color(player.PlayerAnimation.OpacityColor.R,
                                     player.PlayerAnimation.OpacityColor.G,
                                     player.PlayerAnimation.OpacityColor.B,
                                     GameProperties.MaxColorAlpha);

            //Update the total time elpased and time left 
            TotalDurationElapsed += elapsed;
            TimeLeft -= elapsed;

            //Player sits on top of some wings
            position.X = player.PlayerAnimation.PlayerPosition.X;
            // The defense sprite's Y is the player's Y minus liftCount.
            position.Y = player.PlayerAnimation.PlayerPosition.Y - liftCount;

            //Lerp the lifting of the player
            if (liftCount < maxLift)
            {
                liftCount += liftInc;
            }
            if (frameCount > 32)
                frameCount = 0;

            if (frameCount < 8)
                frames = 0;
            else
                if (frameCount < 16)
                    frames = 1;
                else
                    if (frameCount < 24)
                        frames = 2;
                    else
                        frames = 1;
            frameCount++;

            if (TimeLeft < 200)
            {
                if (liftCount > 7)
                    liftCount -= 7;
            }
                
            DisplayRect.X = DisplayRect.Width * frames;
            DisplayRect.Y = DisplayRect.Height * (int)player.PlayerAnimation.CurrentDirection;
            
            // At the end of the duration the player's left-trigger handler is called, and the
            // timers and lift are reset to zero.
            if (TotalDurationElapsed >= Duration)
            {
                player.PlayerControl.LeftTriggerPressed();
                TotalDurationElapsed = 0;
                TimeLeft = 0;
                liftCount = 0;
            }
                base.UpdateDefense(player, elapsed, offset);

            
        }


    }
}
