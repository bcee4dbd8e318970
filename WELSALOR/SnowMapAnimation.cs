using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class SnowMapAnimation : BattleMapAnimation
    {
        private Random random = new Random();

        private float snowFlakeInc = 1.2f;
        /// <summary>
        /// The count is static because the array field initializers below use it, and field
        /// initializers cannot read instance fields.
        /// </summary>
        private static int snowFlakeCount = 700;
        private Vector2[] snowFlakePosition = new Vector2[snowFlakeCount];
        private int[] snowFlakeEndPosition = new int[snowFlakeCount];
        private Texture2D snowFlake;

        /// <summary>
        /// Loads the snow flake texture and places the snow flakes
        /// </summary>
        /// <param name="content">The reference to the content manager.</param>
        public override void LoadContent(ContentManager content)
        {
            snowFlake = content.Load<Texture2D>("Maps\\SlayerMapTextures\\SnowFlake");
            InfoDrawColor = new Color(3, 3, 139);
            for (int i = 0; i < snowFlakeCount; i++)
            {
                // Random.Next excludes its upper bound, so X falls in 0..1994 and Y in 0..1194. A
                // flake that starts below its end point resets on the first update.
                snowFlakePosition[i] = new Vector2(random.Next(0, 1995), random.Next(0, 1195));
                // The end Y also sets the drawing scale: dividing by 1000 gives 0.15 to 1.194, so
                // flakes that fall further are drawn larger.
                snowFlakeEndPosition[i] = random.Next(150, 1195);
            }
            
        }

        /// <summary>
        /// Handles the drawing of the background of the spritebatch
        /// </summary>
        /// <param name="spriteBatch">The reference to the spritebatck.</param>
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Handles the drawing of the foreground of the spritebatch
        /// </summary>
        /// <param name="spriteBatch">The reference to the spritebatck.</param>
        public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
        {
            
            for (int i = 0; i < snowFlakeCount; i++) 
            spriteBatch.Draw(snowFlake, snowFlakePosition[i] + BattleMapOffset, null, Color.White, 0.0f, Vector2.Zero, snowFlakeEndPosition[i] / 1000.0f, SpriteEffects.None, 0.0f);
        }

        
        /// <summary>
        /// Handles updates to all the sprites in the map
        /// </summary>
        /// <param name="gameTime">The time elapsed since the last frame.</param>
        /// <param name="battleMapOffset">The current offset of the x and y axis</param>
        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {
            // The offset is stored here and used when drawing, so drawing reflects the most recent
            // update.
            this.BattleMapOffset = battleMapOffset;

            for (int i = 0; i < snowFlakeCount; i++)
            {
                // Flakes move a fixed 1.2 per update rather than by elapsed time, so fall speed
                // depends on how often updates run.
                snowFlakePosition[i].Y += snowFlakeInc;

                if (snowFlakePosition[i].Y > snowFlakeEndPosition[i])
                    snowFlakePosition[i].Y = random.Next(-25, 0);
            }
        }

        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("NJDevilLevel");
        }
    }
}
