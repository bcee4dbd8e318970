using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    /// <summary>
    /// A map without animation; it only sets the info color and its music.
    /// Every BattleMapAnimation contains these functions:
    /// LoadContent(), DrawBackgroundAnimation(), DrawForegroundAnimation(), 
    /// UpdateMapAnimation() and PlayMapMusic().
    /// </summary>
    class ChessMapAnimation : BattleMapAnimation
    {
        #region LoadContent - Loads the graphics and other content for the animation

        /// <summary>
        /// LoadContent() is used to load the graphics and content for the animation.
        /// </summary>
        /// <param name="content"></param>
        public override void LoadContent(ContentManager content)
        {
            // Setting the info color is this map's only load step. No textures are loaded, which
            // is why both draw overrides and the update override are left empty.
            InfoDrawColor = Color.White;
        }

        #endregion

        #region DrawAnimation - Draws the animation to the screen

        /// <summary>
        /// DrawBackgroundAnimation() is used to draw the animation to the background of map.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// DrawForegroundAnimation() is used to draw the animation to the foreground of map.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
        {
        }

        #endregion

        #region UpdateMapAnimation - Updates all map sprites and values

        /// <summary>
        /// UpdateMapAnimation() is used to run the logic of the animation. This is where you would
        /// adjust varaibales and move sprites around.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="battleMapOffset"></param>
        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {
        }

        #endregion

        #region PlayMusic - Plays the music for the map

        /// <summary>
        /// PlayMusic() Overrides the base BattleMap music. Set the map music to 
        /// whatever music is defined in the XACT palette. 
        /// </summary>
        public override void PlayMapMusic()
        {
            // The cue name is passed to AudioManager unchanged, so it must match the music name
            // exactly; renaming the music means editing this string too.
            AudioManager.PlayMusic("ChessMusic");
        }
        #endregion
    }
}
