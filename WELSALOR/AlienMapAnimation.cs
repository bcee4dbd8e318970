namespace welsalor {
    using System;
    using Microsoft.Xna.Framework;

    #if WINDOWS || LINUX
    #elif PSM
    using PSM_Utility;
    using PSM_Entity;
    #elif VITA

    using Vita_Utility;
    using Vita_Entity;

    #elif ANDROID
    using Android_Utility;
    using Android_Entity;
    #endif

    #if WINDOWS || LINUX || PSM
        using Microsoft.Xna.Framework.Content;
        using Microsoft.Xna.Framework.Graphics;
        using Microsoft.Xna.Framework.Input;
        using Microsoft.Xna.Framework.Audio;
    #elif ANDROID
        using Android.App;
        using Android.Content;
        using Android.Views;
        using Android.Widget;
        using Android.OS;
        using Microsoft.Xna.Framework.Content;
        using Microsoft.Xna.Framework.Graphics;
        using Microsoft.Xna.Framework.Input.Touch;
        using Microsoft.Xna.Framework.Audio;
    #elif VITA
        using Sce.PlayStation.Core;
        using Sce.PlayStation.Core.Audio;
        using Sce.PlayStation.Core.Environment;
        using Sce.PlayStation.Core.Graphics;
        using Sce.PlayStation.Core.Imaging;
        using Sce.PlayStation.Core.Input;
        using Sce.PlayStation.HighLevel.GameEngine2D;
        using Sce.PlayStation.HighLevel.GameEngine2D.Base;
    #endif

    class AlienMapAnimation : BattleMapAnimation {

        private Random randomEffect;

        private Texture2D blueLight1, blueLight2, controlPanel1, controlPanel2, controlPanel3;

        private Vector2 blueLight1Pos = new Vector2(1485, 179);
        private Vector2 blueLight2Pos = new Vector2(409, 464);

        private Rectangle controlPanel1Rect = new Rectangle(0, 0, 80, 66);
        private Vector2 controlPanel1Pos = new Vector2(472, 387);

        private Rectangle controlPanel2Rect = new Rectangle(0, 0, 52, 87);
        private Vector2 controlPanel2Pos = new Vector2(1825, 1040);

        private Rectangle controlPanel3Rect = new Rectangle(0, 0, 98, 87);
        private Vector2 controlPanel3Pos = new Vector2(1887, 940);

        private int cp1Frames = 3, cp2Frames = 3;

        private int cpFrameCount = 0, cp2FrameCount = 0;

        private int changeCount = 0;

        private byte alphaIncBlue = 20;
        
        private byte currentAlpha = 245;
        private Color blueColor = new Color(255, 255, 255, 255);
        private bool blueFadeDown = true;

        float ElapsedTime = 0;
        float timePerChange = 50;

        public AlienMapAnimation(Vector2 battleMapOffset) {
            YOffset = 843;
            BattleMapOffset = battleMapOffset;
            randomEffect = new Random();
        }

        public override void LoadContent(ContentManager content) {
            blueLight1 = content.Load<Texture2D>("Maps\\MapTextures\\Alien\\BlueLight1");
            blueLight2 = content.Load<Texture2D>("Maps\\MapTextures\\Alien\\BlueLight2");
            controlPanel1 = content.Load<Texture2D>("Maps\\MapTextures\\Alien\\ControlPanel1");
            controlPanel2 = content.Load<Texture2D>("Maps\\MapTextures\\Alien\\ControlPanel2");
            controlPanel3 = content.Load<Texture2D>("Maps\\MapTextures\\Alien\\ControlPanel3");
        }

        public override void DrawBackgroundAnimation(SpriteBatch spriteBatch) {
            spriteBatch.Draw(blueLight1, blueLight1Pos + BattleMapOffset, null, blueColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
            spriteBatch.Draw(blueLight2, blueLight2Pos + BattleMapOffset, null, blueColor, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
            spriteBatch.Draw(controlPanel1, controlPanel1Pos + BattleMapOffset, controlPanel1Rect, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.999f);
        }

        public override void DrawForegroundAnimation(SpriteBatch spriteBatch) {
            spriteBatch.Draw(controlPanel2, controlPanel2Pos + BattleMapOffset, controlPanel2Rect, OpacityColor, 0, Vector2.Zero, 1, 0, 0);
            spriteBatch.Draw(controlPanel3, controlPanel3Pos + BattleMapOffset, controlPanel3Rect, OpacityColor, 0, Vector2.Zero, 1, 0, 0);
        }

        public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset) {
            BattleMapOffset = battleMapOffset;

            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            if(ElapsedTime > timePerChange) {
                if (blueFadeDown) currentAlpha -= alphaIncBlue;
                else currentAlpha += alphaIncBlue;

                if (currentAlpha < 10) {
                    blueFadeDown = false;
                    currentAlpha = 10;
                } else if (currentAlpha > 245) {
                    blueFadeDown = true;
                    currentAlpha = 245;
                }

                if (changeCount % 5 == 0) {
                    cpFrameCount = randomEffect.Next(0, cp1Frames);
                    cp2FrameCount = randomEffect.Next(0, cp2Frames);
                }

                controlPanel1Rect.X = (cpFrameCount * 80);
                controlPanel2Rect.X = (cp2FrameCount * 52);
                controlPanel3Rect.X = (cpFrameCount * 98);

                blueColor.A = currentAlpha;

                ElapsedTime -= timePerChange;
                changeCount++;
                if (changeCount > 1000) changeCount = 0;
            }
        }

        public override void PlayMapMusic() {
                    AudioManager.PlayMusic("AlienLevel");
        }
    }
}
