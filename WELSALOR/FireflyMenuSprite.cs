/*
 * Animates one decorative menu firefly that cycles through an eight-frame strip of 75-pixel cells.
 * It glides from a fixed start point toward a random destination, then hovers there with small
 * random jitter. The constructor seeds the random source and the starting frame. LoadContent must
 * run next to load the texture and fix the start, the destination and the per-step increments.
 * After that, UpdateFrame is called each tick; it advances the animation and then calls
 * UpdatePosition. Callers draw FireflyTexture at CurrentPosition, using DisplayRect as the source
 * rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    public class FireflyMenuSprite
    {
        Texture2D firefly;
        Random random;

        /// <summary>
        /// movesToDest is the number of equal steps LoadContent divides each axis distance into.
        /// </summary>
        int seed, movesToDest = 40;
        int xInc = 0, yInc = 0;
        
        /// <summary>
        /// destX and destY latch true once an axis lands exactly on its destination; after that the
        /// axis is never steered again and only jitters.
        /// </summary>
        bool destX = false, destY = false;
        bool negX = false;
        
        Vector2 position, destination;
        Rectangle displayRect;
        float TimePerMovement = 100;

        float TimePerFrame = 80;
        float TotalElapsed = 0;
        float TotalElapsedMovement = 0;
        int totalFrames = 8;
        int Frame = 0;

        public FireflyMenuSprite(int randomSeed)
        {
            displayRect = new Rectangle(0, 0, 75, 75);
            position = new Vector2();
            destination = new Vector2();

            seed = randomSeed * 567;
            random = new Random(seed);

            // Fireflies with different seeds start on different frames, e.g. seed 11 starts at
            // frame 3.
            Frame = randomSeed % totalFrames;
        }

        public void LoadContent(ContentManager c)
        {
            firefly = c.Load<Texture2D>("Projectile\\ElfFireflyMenu");
            position = new Vector2(GraphicsData.ScreenCenterPoint.X - displayRect.Width / 2, 
                GraphicsData.ScreenCenterPoint.Y / 2 - displayRect.Height / 2);
            // Next excludes its upper bound, so X falls in -5 to 1284 and Y runs from 10 inside
            // the title-safe top to 24 past its bottom.
            destination = new Vector2(random.Next( -5 , 1285), 
                random.Next(GraphicsData.VPort.TitleSafeArea.Top + 10, GraphicsData.VPort.TitleSafeArea.Bottom + 25));

            // The gap is cast to int and then integer-divided by 40, which truncates toward zero:
            // a gap of 397 gives 9 pixels per step, -397 gives -9, and any gap smaller than 40
            // gives 0.
            xInc = (int)(destination.X - position.X) / movesToDest;
            yInc = (int)(destination.Y - position.Y) / movesToDest;

            if (xInc < 0)
                negX = true;
        }

        public void UpdateFrame(float elapsed)
        {
            TotalElapsed += elapsed;

            if (TotalElapsed > TimePerFrame)
            {
                Frame++;

                // Keep the Frame between 0 and the total frames, minus one.
                Frame %= (totalFrames);
                TotalElapsed -= TimePerFrame;

                // Selects the frame's column in the strip; frame 3 reads from x 225.
                displayRect.X = displayRect.Width * Frame;
            }

            UpdatePosition(elapsed);
        }

        public void UpdatePosition(float elapsed)
        {
            TotalElapsedMovement += elapsed;

            // Jitter applies only to axes that have already arrived, once per 100 ms of
            // accumulated time, by -3 to 3 pixels because Next excludes 4.
            if (TotalElapsedMovement > TimePerMovement)
            {
                if (destX)
                    position.X += random.Next( - 3 , 4);
                if (destY)
                    position.Y += random.Next( - 3 , 4);

                TotalElapsedMovement -= TimePerMovement;
            }

            //Get up to X destination
            if (!destX)
            {
                //Get to the right
                if (destination.X > position.X)
                {
                    // On a leftward trip this branch runs only after xInc overshot the target, so
                    // it creeps back one pixel at a time. A rightward trip moves by xInc, and by
                    // at least 1 even when a gap under 40 made xInc 0.
                    if (negX)
                        position.X += 1.0f;
                    else
                        position.X += Math.Max(xInc, 1);
                }
                //Get to the left
                else if (destination.X < position.X)
                {
                    // This mirrors the branch above: leftward trips step by the negative xInc, and
                    // rightward trips that overshot step back 1 pixel at a time.
                    if (negX)
                        position.X += xInc;
                    else
                        position.X -= 1.0f;
                }
                else if (destination.X == position.X)
                {
                    destX = true;
                }
            }

            //Get up to Y destination
            if (!destY)
            {
                //Get Higher
                if (destination.Y > position.Y)
                    position.Y += Math.Max(yInc, 1);
                //Get Lower
                else if (destination.Y < position.Y)
                    position.Y -= 1.0f;
                else if (destination.Y == position.Y)
                    destY = true;
            }
        }


        public Texture2D FireflyTexture
        {
            get { return firefly; }
        }

        public Rectangle DisplayRect
        {
            get { return displayRect; }
        }

        public Vector2 CurrentPosition
        {
            get { return position; }
        }


    }//End of FireflyMenuSprite Class
}
