/*
 * Battle map animation for the cyborg level that only sets a dark slate gray info colour and
 * starts its music; the draw and update hooks are empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    class ChipMapAnimation : BattleMapAnimation
    {

        public override void LoadContent(ContentManager content)
        {
            InfoDrawColor = Color.DarkSlateGray;
        }
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
         
        }

        public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
        {
        }

        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {
         
        }

        /// <summary>
        /// The track is looked up by name through AudioManager.
        /// </summary>
        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("CyborgLevel");
        }
    }
}
