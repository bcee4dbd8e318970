/*
 * Animates the Monkey battle map. LoadContent loads the backdrop, board and cloud textures and
 * scatters 22 clouds with random position, scale and speed. UpdateMapAnimation drifts the clouds
 * left and wraps them to the right, and DrawBackgroundAnimation draws backdrop, clouds and board
 * shifted by the battle map offset. The draw code reads only the stored offset, so
 * UpdateMapAnimation must refresh it before drawing.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace welsalor
{
    #region Monkey

    class MonkeyMapAnimation : BattleMapAnimation
    {
        #region Variables
        private Random random;

        private Texture2D mapTopTexture, mapRightTexture, mapLeftTexture;
        private Vector2 mapTopPos = new Vector2(0, 0);
        /// <summary>
        /// Screen positions before the map offset is added.
        /// </summary>
        private Vector2 mapRightPos = new Vector2(1692, 372);
        private Vector2 mapLeftPos = new Vector2(0, 372);

        // Board
        Texture2D chessBoard;
        Vector2 BoardPosition = new Vector2(0, 56);

        // Cloud
        Texture2D cloud;
        /// <summary>
        /// Only the first 22 slots of each cloud array are filled and used.
        /// </summary>
        Vector2[] cloudStartPositions = new Vector2[26];
        float[] cloudScale = new float[22];
        float[] cloudSpeed = new float[22];

        #endregion Variables

        #region Initialize

        /// <summary>
        /// Constructor, sets the battle map offset.
        /// </summary>
        /// <param name="battleMapOffset"></param>
        public MonkeyMapAnimation(Vector2 battleMapOffset)
        {
            random = new Random();
            // Fixed vertical offset for this map, stored in the base class.
            YOffset = 843;
            BattleMapOffset = battleMapOffset;

        }

        public override void LoadContent(ContentManager content)
        {
            mapTopTexture = content.Load<Texture2D>("Maps\\MapTextures\\Monkey\\MapTop");
            mapRightTexture = content.Load<Texture2D>("Maps\\MapTextures\\Monkey\\MapRight");
            mapLeftTexture = content.Load<Texture2D>("Maps\\MapTextures\\Monkey\\MapLeft");

            chessBoard = content.Load<Texture2D>("Maps\\MapTextures\\Monkey\\ChessBoard");
            cloud = content.Load<Texture2D>("Maps\\MapTextures\\Monkey\\Cloud");

            // Runs to index 21, matching the 22-entry scale and speed arrays.
            for (int i = 0; i < cloudStartPositions.Length - 4/*index of cloudStartPositions*/; i++)
            {
                // X runs from 200 to 2004 and Y from 230 to 799, before the map offset.
                cloudStartPositions[i] = new Vector2(random.Next(200, 2005), random.Next(230, 800));
                // Scale runs from 0.70 to 2.29 and speed from 1.20 to 2.39 pixels per update, both
                // taken from integer hundredths.
                cloudScale[i] = (random.Next(70, 230) / 100.0f);
                cloudSpeed[i] = (random.Next(120, 240) / 100.0f);
            }
        }

        public override void UnloadContent()
        {
            // Disposes each loaded texture; drawing must wait until LoadContent loads them again.
            mapTopTexture.Dispose();
            mapRightTexture.Dispose();
            mapLeftTexture.Dispose();

            chessBoard.Dispose();
            cloud.Dispose();
        }


        #endregion

        #region Methods

        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
        {
            // Draws Background Images
            spriteBatch.Draw(mapTopTexture, mapTopPos + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
            // Backdrop and clouds use layer depth 0.999 and the board uses 0.0. Depth changes draw
            // order only if the SpriteBatch was begun with a depth-sorting mode.
            spriteBatch.Draw(mapLeftTexture, mapLeftPos + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
            spriteBatch.Draw(mapRightTexture, mapRightPos + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
            
            for (int i = 0; i < 22; i++)
            {
                spriteBatch.Draw(cloud, cloudStartPositions[i] + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, cloudScale[i], SpriteEffects.None, 0.999f);
            }
            spriteBatch.Draw(chessBoard, BoardPosition + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Draws the foreground animation
        /// </summary>
        public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Updates the ForegroundAnimation if there is one
        /// </summary>
        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
        {
            BattleMapOffset = battleMapOffset;
            for (int i = 0; i < 22; i++)
            {
                // Moves each cloud by a fixed amount per call, not scaled by gameTime. A cloud
                // whose X drops below -320 jumps to 2005, just past the right end of the start
                // range, and keeps its Y, scale and speed.
                cloudStartPositions[i].X -= cloudSpeed[i];
                if (cloudStartPositions[i].X < -320)
                    cloudStartPositions[i].X = 2005;
            }
        }




        #endregion

        #region Miscellaneous
        /// <summary>
        /// Plays the battle music when the match starts if there is a song
        /// </summary>
        public override void PlayMapMusic()
        {
            // Starts the level's music track through AudioManager.
            AudioManager.PlayMusic("MonkeyLevel");
        }
        #endregion
    }

    #endregion
}
