/*
 * Implements a projectile that circles its owner on an ellipse offset from the owner's position,
 * drawn as a 26x26 leaf that rotates at random. The constructor seeds a Random with the given
 * seed, so the same seed gives the same lifetime, radii, start height and sprite column.
 * UpdateFrame moves the leaf each update, switches it off once the accumulated time passes
 * Duration, and lets it carry damage on only one update in every 16.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    class ElfLeaves : Projectile
    {
        Random randomEffect;
        int damageCount = 0;
        int spaceForDamage = 16;
        int timeDuration;
        float radian = 0;
        int xRadius = 0;
        int yRadius = 0;
        int xStartPos;
        int yStartPos;
        float ElapsedTime = 0;
        List<Player> oppList = new List<Player>();
        Vector2 closestPlayerPos = new Vector2(2000, 1200);
        int frameCount = 0;
        int frameDelay = 0;

        public ElfLeaves(Player pRef, int seed)
        {
            oppList = pRef.Opponents;
            randomEffect = new Random(seed);
            // The upper bound of Next is exclusive, so the lifetime is 5000 to 10999 milliseconds.
            timeDuration = randomEffect.Next(5000, 11000);

            PlayerRef = pRef;
            Duration = timeDuration;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special2StunFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special2Damage;

            DisplayRect = new Rectangle(0, 0, 26, 26);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
            CollisionArea = new Rectangle(0, 0, 26, 26);
            ProjectileTexture = pRef.PlayerAnimation.Projectile2;
            DestroyOnCollision = false;

            originationPoint[0] = new Vector2(110, 210);

            if (seed < 5) CurrentDirection = Direction.Left;
            else CurrentDirection = Direction.Right;

            // The seed also sets the starting angle: seed 3 starts at 1.5 radians.
            radian = seed / 2.0f;
            xRadius = randomEffect.Next(50, 90);
            yRadius = randomEffect.Next(25, 40);

            xStartPos = 120;
            yStartPos = randomEffect.Next(120, 190);

            // Worked example: with xRadius 60 and radian 0, the leaf sits 60 + 120 = 180 pixels
            // right of the owner's X.
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (float)((xRadius * Math.Cos(radian)) + xStartPos);
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (float)((yRadius * Math.Sin(radian)) + yStartPos);
            Origin = new Vector2(13, 13);
            // The sprite row follows the team and the column is random from 0 to 2. Origin (13,13)
            // is the cell centre, so rotation spins the leaf in place.
            DisplayRect.Y = 26 * (int)pRef.Team;
            DisplayRect.X = 26 * randomEffect.Next(0, 3);
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // At 0.04 radians per update, one lap takes about 157 updates (2π / 0.04).
            radian += 0.04f;

            CurrentPosition.X = PlayerRef.PlayerAnimation.PlayerPosition.X + (float)((xRadius * Math.Cos(radian)) + xStartPos);
            CurrentPosition.Y = PlayerRef.PlayerAnimation.PlayerPosition.Y + (float)((yRadius * Math.Sin(radian)) + yStartPos);

            // Adds only the milliseconds component of the elapsed game time.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            // After the first reset, Rotation takes a new random angle from 0 to 6.27 radians
            // every sixth update.
            if (frameDelay > 5)
            {
                frameDelay = 0;
                Rotation = randomEffect.Next(0, 628) / 100.0f;
            }
            frameDelay++;
            if (ElapsedTime > Duration) IsActive = false;
            damageCount++;

            // Damage is zero for 15 updates, then restored for one update, after which the count
            // restarts. The damage set in the constructor lasts only until the first update zeroes
            // it.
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
