/*
 * Animates an elf and a looping firefly ball. The caller passes elapsed time to UpdateElfFrame on
 * each update, then draws with the texture and source rectangles returned by the getters. The elf
 * runs right, switches to a three-frame cast after changeToCast, holds the last cast frame, and
 * runs left after runOffscreen. LoadContent must run before any texture is read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace welsalor
{
    class ElfLoadingSprite
    {
        //Textures
        Texture2D ElfRunningRight;
        Texture2D ElfRunningLeft;
        Texture2D ElfCasting;
        Texture2D ElfCurrentTexture;
        Texture2D FireflyBall;

        //Rectangles
        Rectangle ElfRunningRegion = new Rectangle(0, 0, 215, 194);
        Rectangle ElfCastingRegion = new Rectangle(0, 0, 215, 194);
       
        Rectangle CurrentRect;
        Rectangle FireBallRect = new Rectangle(0, 0, 100, 100);

        int CurrentFrameCount = 4;
        int FireBallFrameCount = 8;
        int Frame = 0;
        int CastFrame = 0;
        int FrameBall = 0;

        /// <summary>
        /// hasCast marks cast mode. castedOnce limits the switch to the cast strip to once per
        /// instance. lastFrameCast stays true from the moment the last cast frame is first shown.
        /// </summary>
        bool hasCast = false;
        bool castedOnce = false;
        bool lastFrameCast = false;

        float TotalElfElapsed = 0f;
        float TotalBallElapsed = 0f;

        float TimePerElfFrame = 150f;
        float TimePerFireBallFrame = 90f;

        Vector2 FireflyStartPosition = new Vector2(175, -50);

        public ElfLoadingSprite()
        {
            CurrentRect = ElfRunningRegion;
        }

        public void LoadContent(ContentManager c)
        {
            ElfRunningRight = c.Load<Texture2D>("GUI\\Sprites\\elf-run-right");
            ElfRunningLeft = c.Load<Texture2D>("GUI\\Sprites\\elf-run-left");
            ElfCasting = c.Load<Texture2D>("GUI\\Sprites\\elf-cast");
            FireflyBall = c.Load<Texture2D>("GUI\\Sprites\\firefly-ball");
            ElfCurrentTexture = ElfRunningRight;
        }


        public void UpdateElfFrame(float elapsed)
        {
            TotalElfElapsed += elapsed;
            if (TotalElfElapsed > TimePerElfFrame)
            {
                // This is checked before Frame advances, so the flag turns on at the tick that
                // draws cast frame 2, which is one tick after CastFrame first reaches 2.
                if (CastFrame == 2) lastFrameCast = true;
                // On the first tick after changeToCast, the animation restarts at frame 0 of the
                // casting strip, whatever running frame was showing.
                if (hasCast && !castedOnce)
                {
                    Frame = 0;
                    castedOnce = true;
                    ElfCurrentTexture = ElfCasting;
                }
                TotalElfElapsed -= TimePerElfFrame;
                // The source rect is set from Frame before it advances. For example, Frame 2 with
                // width 215 gives X = 430.
                CurrentRect.X = CurrentRect.Width * Frame;

                // In cast mode Frame runs 0, 1, 2 and then stops advancing, holding the last cast
                // frame. runOffscreen resets CastFrame to 0, so the run-left strip continues from
                // the held Frame.
                if (CastFrame < 2)
                {
                    Frame++;
                    Frame %= CurrentFrameCount;
                    if (hasCast) CastFrame = Frame;
                }
            }
            UpdateFireBallFrame(elapsed);
        }

        public void UpdateFireBallFrame(float elapsed)
        {
            TotalBallElapsed += elapsed;
            if (TotalBallElapsed > TimePerFireBallFrame)
            {
                FrameBall++;
                FrameBall %= FireBallFrameCount;
                TotalBallElapsed -= TimePerFireBallFrame;
                // The strip has eight 100-pixel frames in a row: FrameBall 7 gives X = 700, and
                // the next step wraps to 0.
                FireBallRect.X = FireBallRect.Width * FrameBall;
            }
        }

        public Rectangle getElfDisplayRect()
        {
            return CurrentRect;
        }

        public Rectangle getFireBallDisplayRect()
        {
            return FireBallRect;
        }

        public Texture2D getElfSprite()
        {
            return ElfCurrentTexture;
        }

        public Texture2D getFireflyBall()
        {
            return FireflyBall;
        }

        public Vector2 getFireflyStartPos()
        {
            return FireflyStartPosition;
        }

        public bool isLastFrameCast()
        {
            return lastFrameCast;
        }

        public void changeToCast()
        {
            TimePerElfFrame = 120f;
            CurrentFrameCount = 3;
            hasCast = true;
        }

        public void runOffscreen()
        {
            TimePerElfFrame = 150f;
            CurrentFrameCount = 4;
            hasCast = false;
            ElfCurrentTexture = ElfRunningLeft;
            CastFrame = 0;
        }
    }
}
