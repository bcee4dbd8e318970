/*
 * A special projectile that spawns near its owner, wanders in a random direction each update and
 * expires after a random lifetime. The constructor draws the lifetime and spawn offset from a
 * Random built on the given seed, so equal seeds give equal sequences. UpdateFrame moves the
 * collision box, picks a new direction, advances a four-frame animation and limits damage to
 * periodic ticks, then hands over to the base projectile update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class NJDevilNails : Projectile
    {
        Random randomEffect;
        int frameCount = 0;
        int frameDelay = 0;
        int radian = 0;
        int randomNess;
        int unitCircleLength = 100;
        int timeDuration;
        int updateCount;
        float seekX = 1.9f;
        float seekY = 1.4f;
        float centerRandom;
        float ElapsedTime = 0;
        public NJDevilNails(Player pRef, int seed)
        {
            randomEffect = new Random(seed);
            radian = randomEffect.Next(0, 24);
            randomNess = randomEffect.Next(0, 8);
            // Lifetime of 4000 to 6999 ms.
            timeDuration = randomEffect.Next(4000, 7000);
            PlayerRef = pRef;
            Duration = timeDuration;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special3StunFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special3Damage;
            DisplayRect = new Rectangle(0, 0, 40, 40);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X,
                pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = Direction.Down;
            CollisionArea = new Rectangle(0, 0, 20, 40); 
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;
            DestroyOnCollision = false;
            centerRandom = randomEffect.Next(-10, 10);
            originationPoint[0] = new Vector2(130, 245);
            // The spawn point is the owner's position plus (130, 245), plus a random offset of
            // -120 to 119 in X and -140 to 139 in Y.
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + randomEffect.Next(-120, 120) + originationPoint[0].X;
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + randomEffect.Next(-140, 140) + originationPoint[0].Y;
            // The sprite row is chosen by team, 40 pixels per row.
            DisplayRect.Y = (int)pRef.Team * 40;

        }

        public override void UpdateFrame(GameTime gameTime)
        {

            CollisionArea.X = (int)ScreenPosition.X + 20;
            CollisionArea.Y = (int)ScreenPosition.Y;

            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            if (ElapsedTime > Duration)
                IsActive = false;

            //Direction Change
            randomNess = randomEffect.Next(0, 8);
            CurrentDirection = (Direction)randomNess;

            // frameDelay is checked before it is incremented, so the first frame change happens on
            // the ninth update and then every eighth. frameCount cycles from 0 to 3, giving source
            // X values of 0, 40, 80 and 120.
            if (frameCount > 3)
                frameCount = 0;
             if(frameDelay > 7)

            {
                DisplayRect.X = 40 * frameCount;
                frameDelay = 0;
                frameCount++;
            }
                frameDelay++;

            updateCount++;
            if(updateCount == 1000)
                updateCount = 0;
            // Damage is nonzero on one update in twenty; with DestroyOnCollision false, this
            // spaces out hits while the projectile stays in contact. Wrapping at 1000 keeps the
            // cadence, because 1000 is a multiple of 20.
            if(updateCount % 20 == 0)
                Damage = PlayerRef.PlayerData.Special3Damage;
            else
                Damage = 0;



            // Runs last so the base update sees this frame's direction and damage.
            base.UpdateFrame(gameTime);
        }
    }
}
