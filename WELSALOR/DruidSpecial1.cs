/*
 * Seeded projectile that spawns beside its owner and then moves every frame. Outside Slayer mode
 * it drifts toward the alive opponent nearest in vertical distance. It also staggers one step in a
 * freshly rolled random direction with a sine wobble, and deactivates once its randomly chosen
 * lifetime has passed. It deals no damage, only the owner's Special1 stun, and has no knockback.
 * The Random built from the seed drives both the lifetime and every direction roll, so the same
 * seed gives the same sequence of rolls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using welsalor_data;

namespace welsalor
{
    class DruidSpecial1 : Projectile
    {
        Random randomEffect;
        Vector2 FinalPoint;
        int randomNess;
        int timeDuration;
        int radian = 0;
        int unitCircleLength = 100;
        float seekX = 2.8f;
        float seekY = 2.3f;
        float wavePhase = 0;

        float ElapsedTime = 0;


        /// <summary>
        /// Shares the owner's Opponents list, which UpdateFrame reads each frame to pick a target.
        /// </summary>
        List<Player> oppList = new List<Player>();
        /// <summary>
        /// The target starts at (2000, 1200) and is kept between frames. When no alive opponent is
        /// found, the projectile keeps heading to the last target.
        /// </summary>
        Vector2 closestPlayerPos = new Vector2(2000,1200);

        /// <summary>
        /// The order of Random draws matters: direction first, then lifetime, then the per-frame
        /// directions. Reordering them changes what a given seed produces.
        /// </summary>
        public DruidSpecial1(Player pRef,int seed)
        {
            oppList = pRef.Opponents;
            this.randomEffect = new Random(seed);

            

            this.randomNess = randomEffect.Next(0, 8);
            // Lifetime of 5000 to 7999, compared in UpdateFrame against accumulated milliseconds.
            this.timeDuration = randomEffect.Next(5000, 8000);
          
            this.PlayerRef = pRef;
            this.Duration = timeDuration;
            IsActive = true;
            
            this.StunFactor = pRef.PlayerData.Special1StunFactor;
            this.originationPoint = new Vector2[8];
            this.Damage = 0;

            DisplayRect = new Rectangle(0, 0, 40, 20);

            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            // Next(0, 8) gives 0 to 7, which is cast straight to Direction; the switch in
            // UpdateFrame handles eight directions.
            CurrentDirection = (Direction)randomNess;
            CollisionArea = new Rectangle(0,0,40,20);
            ProjectileTexture = pRef.PlayerAnimation.Projectile1;

            KnockBackFactor = 0;

            originationPoint[0] = new Vector2(90, 165);
            
            
            // radian is 0, so cos is 1 and sin is 0, which puts the spawn point 170 right of and
            // 140 below the owner's position.
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (int)((unitCircleLength*Math.Cos(radian)) + 70);
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (int)((unitCircleLength*Math.Sin(radian)) + 140);


            // Picks the sprite row by team at 20 pixels per row, matching the 20-pixel display
            // height.
            DisplayRect.Y = (int)pRef.Team * 20;
           
            
        }
        public override void UpdateFrame(GameTime gameTime)
        {

            // Adds only the Milliseconds component of the frame time, which runs from 0 to 999.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;



            // Serves as both threshold and running minimum, so an opponent 2000 or more away
            // vertically is never chosen.
            float playerMinDistance = 2000;
            if (GameProperties.gameType != GameType.Slayer)
            {
                foreach (Player p in oppList)
                {
                    if (p.ActiveState == ActiveState.Alive)
                    {
                        // Only the Y gap is compared; X plays no part in picking the nearest
                        // opponent.
                        if (Math.Abs(p.PlayerAnimation.PlayerPosition.Y - this.CurrentPosition.Y) < playerMinDistance)
                        {
                            playerMinDistance = Math.Abs(p.PlayerAnimation.PlayerPosition.Y - this.CurrentPosition.Y);
                            // Aims at the centre of the opponent's hit area rather than at its raw
                            // position.
                            this.closestPlayerPos = p.PlayerAnimation.PlayerPosition + new Vector2(p.CollisionManager.HitAreaOffset.X + p.CollisionManager.HitArea.Width / 2, p.CollisionManager.HitAreaOffset.Y + p.CollisionManager.HitArea.Height / 2);
                        }
                    }
                }

                // Moves a fixed seekX/seekY each frame instead of scaling by distance. When the
                // coordinates are equal it steps in the minus direction, so it jitters around the
                // target.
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



            // The frame that crosses the lifetime still moves and still reaches base.UpdateFrame.
            if (ElapsedTime > Duration)
            {
                this.FinalPoint = this.CurrentPosition;
                this.IsActive = false;

            }
            randomNess = randomEffect.Next(0, 8);

            this.CurrentDirection = (Direction)randomNess;


            // Uses ScreenPosition as it stands before base.UpdateFrame runs this frame.
            this.CollisionArea.X = (int)this.ScreenPosition.X;
            this.CollisionArea.Y = (int)this.ScreenPosition.Y;


            // Wander step: 2 pixels along the rolled axis, plus (int)(3*sin(wavePhase)), an
            // integer from -3 to 3, on the other axis. wavePhase grows 0.3 in every case.
            // Diagonals move only along X.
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
