/*
 * A firefly projectile that spawns at a per-direction point around the casting player and flies in
 * its facing direction for a short random time. After that it drifts in a jittering random walk
 * until its random lifetime ends. A Random seeded from the constructor's seed makes every choice:
 * lifetime, explosion delay, sideways drift, speeds, direction changes and animation frames, so
 * equal seeds give the same sequence of rolls. Damage, stun and knockback come from the player's
 * Special3 data.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class ElfFirefly : Projectile
    {
        private Random randomEffect;
        private int timeDuration;
        private int radian = 0;
        private int unitCircleLength = 100;
        private float incStraightX = 6f;
        private float incStraightY = 6f;
        private float incDiagX = 4f;
        private float incDiagY = 4f;
        private float incX;
        private float incY;
        private float randomNess;
        private float randomMove;

        private float timeBeforeExplode;
        private bool exploded = false;

        private float ElapsedTime = 0;
        private float ElapsedMovement = 0;
        private float TimePerMovement = 100;

        private int frameCount = 0;
        private int frameDelay = 0;

        

        /// <summary>
        /// Random.Next excludes its upper bound, so the lifetime is 5000 to 13999 ms and the
        /// explosion delay is 350 to 799 ms.
        /// </summary>
        public ElfFirefly(Player pRef, int seed)
        {
            randomEffect = new Random(seed);
            radian = randomEffect.Next(0, 24);
            randomMove = randomEffect.Next(0, 8);
            timeDuration = randomEffect.Next(5000, 14000);

            PlayerRef = pRef;
            Duration = timeDuration;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special3StunFactor;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;

            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special3Damage;
            DisplayRect = new Rectangle(0, 0, GraphicsData.TileSize * 2, GraphicsData.TileSize * 2);

            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;

            CollisionArea = new Rectangle(0, 0, GraphicsData.TileSize * 2, GraphicsData.TileSize * 2);
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;

            originationPoint[0] = new Vector2(63, 91);
            originationPoint[1] = new Vector2(87, 111);
            originationPoint[2] = new Vector2(108, 118);
            originationPoint[3] = new Vector2(139, 102);
            originationPoint[4] = new Vector2(144, 93);
            originationPoint[5] = new Vector2(119, 74);
            originationPoint[6] = new Vector2(95, 60);
            originationPoint[7] = new Vector2(65, 76);

            // The drift is one of -1.5 to 1.5 in steps of 0.5, added sideways to straight moves.
            randomNess = randomEffect.Next(-3, 4) / 2f;
            timeBeforeExplode = randomEffect.Next(350, 800);

            // Picks the sprite row by team; each cell is two tiles square, so team 1 starts one
            // cell down.
            DisplayRect.Y = GraphicsData.TileSize * 2 * (int)pRef.Team;

            incX = randomEffect.Next(1, 10) / 5f;
            incY = randomEffect.Next(1, 4) / 5f;

            // The spawn point is the player position plus the origin offset for the current
            // facing, indexed by the direction's integer value.
            CurrentPosition = pRef.PlayerAnimation.PlayerPosition + originationPoint[(int)currentDirection];
            
        }


        #region UpdateFrame Implementation

        /// <summary>
        /// Elapsed times build up in milliseconds. Until the explosion delay passes, the firefly
        /// moves 6 pixels per frame in a straight line or 4 per axis on a diagonal. After that,
        /// each frame re-rolls both speeds (0.2 to 1.4 on X, 0.2 to 1.0 on Y). Each time 100 ms of
        /// movement time builds up, it also shifts up to 3 pixels per axis and takes a random new
        /// direction.
        /// </summary>
        public override void UpdateFrame(GameTime gameTime)
        {
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            ElapsedMovement += gameTime.ElapsedGameTime.Milliseconds;
            //Kill projectile
            if (ElapsedTime > Duration)
                IsActive = false;
            /*Explode the projectile after the timer is over
             * Gives us a twinkling effect and allows the projectile to randomGate
             * a little
             */
            if (ElapsedTime > timeBeforeExplode)
                 exploded = true;

            if (exploded)
            {
                incX = randomEffect.Next(1, 8) / 5f;
                incY = randomEffect.Next(1, 6) / 5f;

                incStraightX = incX;
                incStraightY = incY;

                incDiagX = incX;
                incDiagY = incY;

                if (ElapsedMovement > TimePerMovement)
                {
                    CurrentPosition.X += randomEffect.Next(-3, 4);
                    CurrentPosition.Y += randomEffect.Next(-3,4);

                    //resetting the current direction switches the artwork
                    CurrentDirection = (Direction)randomEffect.Next(0, 8);

                    // Subtracting rather than zeroing keeps the leftover milliseconds for the next
                    // shift.
                    ElapsedMovement -= TimePerMovement;
                    
                }

            }

            // The collision box follows ScreenPosition as it stands before this frame's move.
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            //Cycles through the artwork
            if (frameDelay > 5)
            {
                // Swaps happen once frameDelay passes 5. The cell shown is the frameCount rolled
                // at the previous swap, and a new one from 0 to 3 is rolled for next time.
                DisplayRect.X = GraphicsData.TileSize * 2 * frameCount;
                frameDelay = 0;
                frameCount = randomEffect.Next(0, 4);
            }
            frameDelay++;

            // UpRight, UpLeft and DownLeft add the drift to the diagonal X speed, so its sign
            // changes their horizontal speed; DownRight moves with no drift.
            switch (currentDirection)
            {
                case Direction.Down:

                    CurrentPosition.Y += incStraightY;
                    CurrentPosition.X += randomNess;

                    break;
                case Direction.DownRight:

                    CurrentPosition.Y += incDiagY;
                    CurrentPosition.X += incDiagX;

                    break;

                case Direction.Right:

                    CurrentPosition.Y += randomNess;
                    CurrentPosition.X += incStraightX;

                    break;

                case Direction.UpRight:
                    CurrentPosition.Y -= incDiagY;
                    CurrentPosition.X += incDiagX + randomNess;


                    break;

                case Direction.Up:

                    CurrentPosition.Y -= incStraightY;
                    CurrentPosition.X += randomNess;

                    break;

                case Direction.UpLeft:

                    CurrentPosition.Y -= incDiagY;
                    CurrentPosition.X -= incDiagX + randomNess;

                    break;

                case Direction.Left:

                    CurrentPosition.Y += randomNess;
                    CurrentPosition.X -= incStraightX;

                    break;

                case Direction.DownLeft:

                    CurrentPosition.Y += incDiagY;
                    CurrentPosition.X -= incDiagX + randomNess;

                    break;
                
            }

                base.UpdateFrame(gameTime);



        }
                #endregion
    }
    
}
