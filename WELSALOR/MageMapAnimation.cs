/*
 * Battle map animation for the mage level that loads, updates and draws nothing; its only effect
 * is starting the "MageLevel" music through AudioManager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor{
    class MageMapAnimation:BattleMapAnimation{
        /*
         * Defines the images offset from the worldMap's top-left.
         */
        public MageMapAnimation():base(){
        YOffset = 774; //safety purpose
        }
        

        #region Default Abstract Map Functions
        /// <summary>
        /// These overrides are empty, so this map adds no content, per-frame updates or drawing of
        /// its own to the base class.
        /// </summary>
        public override void LoadContent(ContentManager content){
           
        }
        
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch){            
        }
        public override void DrawForegroundAnimation(SpriteBatch spriteBatch){
        }
        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset){
        }
        #endregion
    
        #region Music
        public override void PlayMapMusic() {
            AudioManager.PlayMusic("MageLevel");
        }
        #endregion
    }

}
