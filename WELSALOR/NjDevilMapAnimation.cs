using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class NjDevilMapAnimation : BattleMapAnimation
    {

        /// <summary>
        /// Only the vertical offset is set here. Loading, drawing and updating are all empty, so
        /// this map draws no animation of its own.
        /// </summary>
        public NjDevilMapAnimation()
        {
            YOffset = 760;
        }

        /// <summary>
        /// Loads the content for the map
        /// </summary>
        /// <param name="content">The reference to the content manager.</param>
        public override void LoadContent(ContentManager content)
        {
            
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
        }


        /// <summary>
        /// Handles updates to all the sprites in the map
        /// </summary>
        /// <param name="gameTime">The time elapsed since the last frame.</param>
        /// <param name="battleMapOffset">The current offset of the x and y axis</param>
        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {
        }

        public override void PlayMapMusic()
        {
            // This track name is also used by SnowMapAnimation.
            AudioManager.PlayMusic("NJDevilLevel");
        }
    }
}
