using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    /// <summary>
    /// An animated map. This one has a very simple animation fading a moon
    /// light in and out across the map. Every BattleMapAnimation contains these functions:
    /// LoadContent(), DrawBackgroundAnimation(), DrawForegroundAnimation(), 
    /// UpdateMapAnimation() and PlayMapMusic().
    /// </summary>
    class MoonMapAnimation : BattleMapAnimation
    {
        #region Animation Attributes

        Random random = new Random();

        Texture2D moonLight;					// Primary map sprite
        Color moonLightColor = Color.LightSteelBlue;				// Color of the primary animated sprite
        Rectangle moonLightSize = new Rectangle(0, 0, 1280, 720);		// Size of the primary animated sprite

        byte opacInc = 5;				// Amount to increment opacity per unit of time
        float opacity = 135;			// Holds the opacity value for the primary sprite
        byte maxOpacity = 135;			// Max value for opacity
        /// <summary>
        /// A step happens only when more than this many ms have passed, and ElapsedTime is then
        /// reset to 0, dropping the leftover. Each step therefore takes somewhat over 100 ms, and a
        /// full 52-step fade cycle takes over 5 seconds.
        /// </summary>
        float timePerChange = 100;		// Amount of ms between each opacity adjust
        float ElapsedTime = 0;			// Elapsed time since last opacity adjust

        bool wayDown = true;			// Whether or not we are going down in opacity

        #endregion

        #region LoadContent - Loads the graphics and other content for the animation

        /// <summary>
        /// LoadContent() is used to load the graphics and content for the animation.
        /// </summary>
        /// <param name="content"></param>
        public override void LoadContent(ContentManager content)
        {
            moonLight = content.Load<Texture2D>("Maps\\SlayerMapTextures\\MoonLight");
            // Matches the starting opacity of 135, so the first frames drawn agree with the value
            // the update loop steps from.
            moonLightColor.A = 135;													// Adjust the opacity
        }

        #endregion

        #region DrawAnimation - Draws the animation to the screen

        /// <summary>
        /// DrawBackgroundAnimation() is used to draw the animation to the background of map.
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
            // Draw the back ground
            spriteBatch.Draw(moonLight, moonLightSize, null, moonLightColor, 0f, Vector2.Zero, SpriteEffects.None, .999f);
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
            // Update the time elapsed to adjust the animation
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            // Check to see if time has elapsed to change the opacity
            if (ElapsedTime > timePerChange)
            {
                // Reset the elapsed time
                ElapsedTime = 0;

                // The bounds are checked before stepping. From 135 it counts down 135, 130, … 5,
                // turns at 5 (5 <= 5) and climbs back to 135, so alpha stays within 5..135 and
                // never reaches 0.
                if (opacity <= opacInc)
                {
                    wayDown = false;
                }
                else if (opacity >= maxOpacity)
                {
                    wayDown = true;
                }
                if (wayDown)
                    opacity -= opacInc;
                else
                    opacity += opacInc;
                // With these values opacity never leaves 5..135, so the byte cast cannot wrap.
                moonLightColor.A = (byte)opacity;
            }
        }

        #endregion

        #region PlayMusic - Plays the music for the map

        /// <summary>
        /// PlayMusic() Overrides the base BattleMap music. Set the map music to 
        /// whatever music is defined in the XACT palette. 
        /// </summary>
        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("MoonMusic");
        }
        #endregion
    }
}
