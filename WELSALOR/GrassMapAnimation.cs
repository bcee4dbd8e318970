/*
 * Adds a tinted moonlight overlay to the grass battle map and animates its colour in two
 * independent ways. UpdateMapAnimation runs a slow fade that steps one colour channel by 5 at a
 * time, and on a separate schedule a burst of random preset tints. Both write into
 * grassLightColor, which DrawBackgroundAnimation uses when stretching the texture over the screen.
 * Because the fade writes only the channel it is stepping, a preset tint keeps its other channels
 * until the fade reaches them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    class GrassMapAnimation : BattleMapAnimation
    {
        private Random random = new Random();
        Texture2D grassLight;
        /// <summary>
        /// Alpha stays 200: every preset uses it, and the fade never touches A.
        /// </summary>
        Color grassLightColor = new Color(255, 255, 255, 200);
        float colorChangeElapsed = 0;
        /// <summary>
        /// Milliseconds between tints within a burst.
        /// </summary>
        float timeBetweenColorChanges = 300;
        float waitBeforeColorElapsed = 0;
        /// <summary>
        /// The first burst waits 11 seconds (set in LoadContent); later ones wait 3000 to 10999 ms.
        /// </summary>
        float waitBeforeColorChange;
        /// <summary>
        /// Tints still to show in the current burst; zero means no burst is running.
        /// </summary>
        int colorChanges;
        Rectangle grassLightSize = GraphicsData.ScreenSize;

        /// <summary>
        /// Fade state. red, green and blue hold the fade's own channel values, and green alone
        /// decides whether the fade heads down or up between minColor and maxColor.
        /// </summary>
        byte opacInc = 5;
        byte maxColor = 255;
        byte minColor = 100;
        byte red = 255;
        byte green = 255;
        byte blue = 255;
        float timePerChange = 100;
        float ElapsedTime = 0;
        bool wayDown = true;

        public override void LoadContent(ContentManager content)
        {
            InfoDrawColor = Color.White;
            grassLight = content.Load<Texture2D>(@"Maps\SlayerMapTextures\MoonLight");
            waitBeforeColorChange = 1000 * 11;
            colorChanges = 0;
        }
        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
            // The texture is stretched over the full 1280 by 720 screen rectangle with the current
            // tint.
            spriteBatch.Draw(grassLight, grassLightSize, null, grassLightColor, 0f, Vector2.Zero, SpriteEffects.None, .999f);
        }

        public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
        {
            
        }

        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {

            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            colorChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
            waitBeforeColorElapsed += gameTime.ElapsedGameTime.Milliseconds;
            // A burst shows one tint per 300 ms gap until colorChanges reaches zero. Outside a
            // burst colorChangeElapsed keeps growing, so the first tint of the next burst appears
            // on the following frame.
            if (colorChangeElapsed > timeBetweenColorChanges && colorChanges > 0)
            {
                colorChanges--;
                switch (random.Next(0, 10))
                {
                    case (0):
                        grassLightColor = new Color(90, 200, 50, 200);
                        break;
                    case (1):
                        grassLightColor = new Color(230, 50, 50, 200);
                        break;
                    case (2):
                        grassLightColor = new Color(249, 73, 276, 200);
                        break;
                    case (3):
                        grassLightColor = new Color(253, 135, 202, 200);
                        break;
                    case (4):
                        grassLightColor = new Color(243, 255, 100, 200);
                        break;
                    case (5):
                        grassLightColor = new Color(255, 185, 40, 200);
                        break;
                    case (6):
                        grassLightColor = new Color(40, 240, 255, 200);
                        break;
                    case (7):
                        grassLightColor = new Color(1650, 40, 252, 200);
                        break;
                    case (8):
                        grassLightColor = new Color(155, 255, 40, 200);
                        break; 
                    case (9):
                        grassLightColor = new Color(80, 255, 40, 200);
                        break;
                    default:
                        break;
                }
                colorChangeElapsed = 0;
            }

            if (waitBeforeColorElapsed > waitBeforeColorChange)
            {
                // Starts a burst of 2 to 6 tints and schedules the next one.
                colorChanges = random.Next(2, 7);
                waitBeforeColorChange = random.Next(1000 * 3, 1000 * 11);
                waitBeforeColorElapsed = 0;
            }

            // Trace starting from all 255 and going down: blue falls from 255 to 95, stopping once
            // below 100; then red falls from 255 to 0; then green falls from 255 to 100. That is
            // about 116 steps of just over 100 ms each. At green 100 the direction flips, and
            // blue, red and green climb back to 255 in the same order.
            if (ElapsedTime > timePerChange)
            {
                ElapsedTime = 0;
                if (green <= minColor)
                {
                    wayDown = false;
                }
                else if (green >= maxColor)
                {
                    wayDown = true;
                }
                if (wayDown)
                {
                    if (blue >= minColor)
                    {
                        blue -= opacInc;
                        grassLightColor.B = blue;
                    }
                    else if (red >= opacInc)
                    {
                        red -= opacInc;
                        grassLightColor.R = red;
                    }
                    else if (green >= opacInc)
                    {
                        green -= opacInc;
                        grassLightColor.G = green;
                    }
                }
                else
                {
                    if (blue <= maxColor - opacInc)
                    {
                        blue += opacInc;
                        grassLightColor.B = blue;
                    }
                    else if (red <= maxColor - opacInc)
                    {
                        red += opacInc;
                        grassLightColor.R = red;
                    }
                    else if (green <= maxColor - opacInc)
                    {
                        green += opacInc;
                        grassLightColor.G = green;
                    }
                }
            }
        }

        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("GrassMusic");
        }
    }
}
