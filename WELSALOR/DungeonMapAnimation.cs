/*
 * A dungeon battle map with no animated layers: drawing and updating do nothing, LoadContent only
 * sets the info text colour, and PlayMapMusic starts the DungeonMusic track through AudioManager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace welsalor
{
    class DungeonMapAnimation : BattleMapAnimation
    {
        

        public override void LoadContent(ContentManager content)
        {
            // RGB 186, 255, 255, a pale cyan.
            InfoDrawColor = new Color(186, 255, 255);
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

        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("DungeonMusic");
        }
    }
}
