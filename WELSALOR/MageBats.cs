/*
 * Seeded bat projectile that spawns at a random angle on a circle around its owner. Outside Slayer
 * mode it drifts each frame toward the alive opponent nearest in vertical distance. It also
 * staggers a step in a freshly rolled direction with a sine wobble, and cycles through four sprite
 * frames. It carries the owner's Special3 damage, stun and knockback, and deactivates after a
 * random lifetime. Every random choice comes from one Random built from the seed, so the order of
 * draws decides what each seed yields.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using welsalor_data;

namespace welsalor
{
    class MageBats : Projectile
    {
        Random randomEffect;
        int randomNess;
        int timeDuration;

        /// <summary>
        /// Angle in whole radians, drawn from 0 to 23 in the constructor.
        /// </summary>
        int radian = 0;
        int unitCircleLength = 100;

        float wavePhase = 0;

        float seekX = 1.9f;
        float seekY = 1.4f;

        /// <summary>
        /// Vertical jitter for the aim point, drawn once, so each bat aims at a slightly different
        /// height.
        /// </summary>
        float centerRandom = 0;

        float ElapsedTime = 0;


        List<Player> oppList = new List<Player>();
        Vector2 closestPlayerPos = new Vector2(2000, 1200);

        int frameCount = 0;
        int frameDelay = 0;


        public MageBats(Player pRef, int seed)
        {
            oppList = pRef.Opponents;

            this.randomEffect = new Random(seed);

            // Draw order: angle, then direction, lifetime and aim jitter, then the per-frame
            // directions.
            radian = this.randomEffect.Next(0, 24);


            this.randomNess = this.randomEffect.Next(0, 8);



            // Lifetime of 6000 to 13999, compared against accumulated milliseconds.
            this.timeDuration = randomEffect.Next(6000, 14000);




            this.PlayerRef = pRef;
            this.Duration = timeDuration;
            IsActive = true;

            this.StunFactor = pRef.PlayerData.Special3StunFactor;
            this.originationPoint = new Vector2[8];
            this.Damage = pRef.PlayerData.Special3Damage;

            DisplayRect = new Rectangle(0, 0, 40, 20);

            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = (Direction)randomNess;
            CollisionArea = new Rectangle(0, 0, 40, 20);
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;


            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;


            // An integer from -10 to 9, stored as a float.
            centerRandom = this.randomEffect.Next(-10, 10);

            originationPoint[0] = new Vector2(90, 165);


            // Spawns on a 100-pixel circle offset by (70, 133) from the owner. For radian 3, cos ≈
            // -0.99 and sin ≈ 0.14, giving about (-29, 147). The result is kept as float rather
            // than truncated to int.
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (float)((unitCircleLength * Math.Cos(radian)) + 70);
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (float)((unitCircleLength * Math.Sin(radian)) + 133);


            DisplayRect.Y = (int)pRef.Team * 20;


        }
        public override void UpdateFrame(GameTime gameTime)
        {


            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;


            float playerMinDistance = 2000;

            if (GameProperties.gameType != GameType.Slayer)
            {
                foreach (Player p in oppList)
                {
                    if (p.ActiveState == ActiveState.Alive)
                    {
                        // Only the Y gap picks the target; X plays no part.
                        if (Math.Abs(p.PlayerAnimation.PlayerPosition.Y - this.CurrentPosition.Y) < playerMinDistance)
                        {
                            playerMinDistance = Math.Abs(p.PlayerAnimation.PlayerPosition.Y - this.CurrentPosition.Y);
                            // The target is the hit-area centre shifted down or up by
                            // centerRandom.
                            this.closestPlayerPos = p.PlayerAnimation.PlayerPosition + new Vector2(p.CollisionManager.HitAreaOffset.X + p.CollisionManager.HitArea.Width / 2, p.CollisionManager.HitAreaOffset.Y + p.CollisionManager.HitArea.Height / 2 + centerRandom);
                        }
                    }
                }

                // Fixed step per frame toward the target; equal coordinates step in the minus
                // direction.
                if (closestPlayerPos.X > this.CurrentPosition.X)
                {
                    this.CurrentPosition.X += seekX;
                }
                else
                {
                    this.CurrentPosition.X -= seekX;
                }

                if (closestPlayerPos.Y > this.CurrentPosition.Y)
                {
                    this.CurrentPosition.Y += seekY;
                }
                else
                {
                    this.CurrentPosition.Y -= seekY;
                }
            }
            

            if (ElapsedTime > Duration)
                this.IsActive = false;

            randomNess = randomEffect.Next(0, 8);

            this.CurrentDirection = (Direction)randomNess;

            // Uses ScreenPosition as it stands before base.UpdateFrame runs this frame.
            this.CollisionArea.X = (int)this.ScreenPosition.X;
            this.CollisionArea.Y = (int)this.ScreenPosition.Y;


           



            // The reset comes before use, so DisplayRect.X only takes 0, 40, 80 or 120. After
            // frameCount reaches 4, the next change uses 0.
            if (frameCount > 3)
                frameCount = 0;
            // The first frame change comes on the 9th call and then every 8th call, because
            // frameDelay restarts at 1.
            if (frameDelay > 7)
            {
                DisplayRect.X = 40 * frameCount;
                frameDelay = 0;
                frameCount++;
            }
            frameDelay++;

            // Wander step: 2 pixels along the rolled axis and an integer wobble of -3 to 3 on the
            // other axis.
            switch (currentDirection)
            {
                case Direction.Down: CurrentPosition.Y += 2; CurrentPosition.X += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.DownRight: CurrentPosition.X += 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.Right: CurrentPosition.X += 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.UpRight: CurrentPosition.X += 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.Up: CurrentPosition.Y -= 2; CurrentPosition.X += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.UpLeft: CurrentPosition.X -= 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.Left: CurrentPosition.X -= 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
                case Direction.DownLeft: CurrentPosition.X -= 2; CurrentPosition.Y += (int)(3 * Math.Sin(wavePhase)); wavePhase += .3f; break;
            }

            base.UpdateFrame(gameTime);
        }

    }
}
