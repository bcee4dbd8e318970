/*
 * Seeded typhoon that orbits its owner on a widening ellipse. It passes through hits instead of
 * being destroyed, and deactivates after a random lifetime. Its position is recomputed each frame
 * from the owner's current position, so it follows the owner. Damage is on for one frame in
 * sixteen and zero otherwise, and the sprite column is rerolled every few frames.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using welsalor_data;

namespace welsalor
{
    class MonkeyTyphoon : Projectile
    {

        Random randomEffect;
        int randomNess;
        int timeDuration;

        int damageCount = 0;
        /// <summary>
        /// Number of frames in each damage cycle.
        /// </summary>
        int spaceForDamage = 16;

        float radian = 0f;

        float xRadius = 0f;
        float yRadius = 0f;

        int xStartPos;
        int yStartPos;

        float ElapsedTime = 0;

        List<Player> oppList = new List<Player>();
        Vector2 closestPlayerPos = new Vector2(2000, 1200);

        int frameCount = 0;
        int frameDelay = 0;

        public MonkeyTyphoon(Player pRef, int seed)
        {
            oppList = pRef.Opponents;

            this.randomEffect = new Random(seed);

            this.timeDuration = randomEffect.Next(3000, 6000);


            this.PlayerRef = pRef;
            this.Duration = timeDuration;
            IsActive = true;

            this.StunFactor = pRef.PlayerData.Special2StunFactor;
            this.originationPoint = new Vector2[8];
            this.Damage = pRef.PlayerData.Special2Damage;

            DisplayRect = new Rectangle(0, 0, 60, 60);

            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
            CollisionArea = new Rectangle(0, 0, 60, 60);
            ProjectileTexture = pRef.PlayerAnimation.Projectile2;

            this.DestroyOnCollision = false;

            originationPoint[0] = new Vector2(110, 210);


            // Seeds below 5 face left and all others face right.
            if (seed < 5)
                CurrentDirection = Direction.Left;
            else
                CurrentDirection = Direction.Right;

            // The seed also sets the start angle, two radians per seed step.
            radian = seed*2;

            xRadius = this.randomEffect.Next(50, 90);
            yRadius = this.randomEffect.Next(25, 40);
            xStartPos = 90;
            // Scale from 0.30 to 1.49.
            this.Scale = this.randomEffect.Next(30, 150) / 100.0f;


            yStartPos = this.randomEffect.Next(70, 140);

            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (float)((xRadius * Math.Cos(radian)) + xStartPos);
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (float)((yRadius * Math.Sin(radian)) + yStartPos);


            this.Origin = new Vector2(13, 13);

            DisplayRect.Y = 60 * (int)pRef.Team;
            // Column 0 or 60, picked at random; the row is chosen by team.
            DisplayRect.X = 60 * this.randomEffect.Next(0, 2);

        }
        public override void UpdateFrame(GameTime gameTime)
        {

            // Each frame the angle grows 0.04 and both radii grow, so the path spirals outward.
            // One lap takes about 157 frames, during which xRadius grows by about 71.
            radian += 0.04f;
            xRadius += 0.45f;
            yRadius += 0.15f;

            CurrentPosition.X = PlayerRef.PlayerAnimation.PlayerPosition.X + (float)((xRadius * Math.Cos(radian)) + xStartPos);
            CurrentPosition.Y = PlayerRef.PlayerAnimation.PlayerPosition.Y + (float)((yRadius * Math.Sin(radian)) + yStartPos);


            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;


            this.CollisionArea.X = (int)this.ScreenPosition.X;
            this.CollisionArea.Y = (int)this.ScreenPosition.Y;


            // The first reroll comes on the 7th call and then every 6th; a reroll can pick the
            // same column.
            if (frameDelay > 5)
            {
                frameDelay = 0;
                DisplayRect.X = 60 * this.randomEffect.Next(0,2);
            }
            frameDelay++;

            if (ElapsedTime > Duration)
                this.IsActive = false;

            damageCount++;

            
            // Calls 1 to 15 of each cycle carry zero damage, and call 16 carries the full
            // Special2Damage and restarts the count. The damage set in the constructor therefore
            // lasts only until the first update.
            if (this.damageCount < spaceForDamage)
                Damage = 0;
            if (this.damageCount == spaceForDamage)
            {
                Damage = PlayerRef.PlayerData.Special2Damage;
                this.damageCount = 0;
            }
           

            
            base.UpdateFrame(gameTime);
        }

    }
}
