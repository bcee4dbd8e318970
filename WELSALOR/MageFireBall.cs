/*
 * Implements a fireball that circles its caster on an ellipse for a random time and deals damage
 * only in periodic pulses. The constructor seeds a Random, picks the lifetime and the two radii,
 * and places the ball at its starting angle. Each UpdateFrame advances the angle, follows the
 * caster's current position, picks a random animation frame, ends the ball once its time runs out,
 * and zeroes Damage except on one update in every 60 before handing off to the base update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace welsalor
{
    class MageFireBall : Projectile
    {
        private Random randomEffect;//Used to create random special affects.
        private int damageCount = 0;
        /// <summary>
        /// Number of updates between damage pulses.
        /// </summary>
        private int spaceForDamage = 60;
        private float radian = 0;
        private int xRadius = 0;
        private int yRadius = 0;
        private int randomNess;


        private float ElapsedTime = 0;
        private int timeDuration;
        private List<Player> oppList = new List<Player>();
        private Vector2 closestPlayerPos = new Vector2(2000, 1200);

        private int frameCount = 0;
        private int frameDelay = 0;

        public MageFireBall(Player pRef, int seed)
        {
            oppList = pRef.Opponents;
            randomEffect = new Random(seed);
            // Next's upper bound is exclusive, so the lifetime is 5000 to 10999 ms.
            timeDuration = randomEffect.Next(5000, 11000);
            PlayerRef = pRef;
            this.Duration = this.timeDuration;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special2StunFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special2Damage;
            DisplayRect = new Rectangle(0, 0, 40, 40);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X,
                pRef.PlayerAnimation.PlayerPosition.Y);
            KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
            CollisionArea = new Rectangle(0, 0, 40, 40);
            ProjectileTexture = pRef.PlayerAnimation.Projectile2;
            DestroyOnCollision = false;
            originationPoint[0] = new Vector2(90, 165); 

            // The seed also sets the facing: below 5 faces Left, otherwise Right.
            if (seed < 5)
                CurrentDirection = Direction.Left;
            else
                CurrentDirection = Direction.Right;

            // The start angle depends only on the seed, so balls made with different seeds begin
            // at different points on the ellipse. For example, seed 3 gives 1.5 rad, and with
            // xRadius 60 the X offset is 60*cos(1.5)+80, about 84.2 pixels.
            radian = seed / 2.0f;
            xRadius = randomEffect.Next(40, 100);
            yRadius = randomEffect.Next(25, 40);
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (float)(xRadius * Math.Cos(radian) + 80);
            // The ellipse is centered 80 pixels right of and 120 pixels below the caster's
            // PlayerPosition.
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (float)(yRadius * Math.Sin(radian) + 120);

            // The sprite sheet row is chosen by team, each row 40 pixels tall.
            DisplayRect.Y = 40 * (int)pRef.Team;
        }

         /// <summary>
        /// Updates the projectiles position based on the direction.
        /// </summary>
        /// <param name="gameTime">Gametime paramater.</param>
        public override void UpdateFrame(GameTime gameTime)
        {
            
            // 0.04 rad per update makes one full orbit about every 157 updates. The center is
            // recomputed from the caster's current position each time, so the ball moves with the
            // caster.
            radian += 0.04f;
            CurrentPosition.X = PlayerRef.PlayerAnimation.PlayerPosition.X + (float)(xRadius * Math.Cos(radian) + 80);
            CurrentPosition.Y = PlayerRef.PlayerAnimation.PlayerPosition.Y + (float)(yRadius * Math.Sin(radian) + 120);

            // Adds only the Milliseconds component of the elapsed TimeSpan, which is 0 to 999.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            if (frameCount > 3)
                frameCount = 0;

            // frameDelay climbs 0..6, so the frame changes on every seventh update. The frame
            // drawn is the one picked on the previous change, and the next is chosen at random
            // from 0 to 3.
            if (frameDelay > 5)
            {
                DisplayRect.X = 40 * frameCount;
                frameDelay = 0;
                frameCount = randomEffect.Next(0, 4);
            }

            frameDelay++;
          
            if (ElapsedTime > Duration)
                IsActive = false;

            damageCount++;

            if (HasCollided)
            {
            }

            // Damage stays 0 for 59 updates and takes the caster's Special2Damage on the 60th,
            // when the counter resets. A collision counts as a hit only on that update.
            if (damageCount < spaceForDamage) Damage = 0;
            if (damageCount == spaceForDamage)
            {
                Damage = PlayerRef.PlayerData.Special2Damage;
                damageCount = 0;
            }
            base.UpdateFrame(gameTime);
        }
    }
}
