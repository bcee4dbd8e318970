/*
 * A thrown star that flies in one of eight directions with a randomized speed and sideways drift.
 * The constructor takes stun, knockback and damage from the owner's PlayerData and picks a launch
 * point from the owner's facing. It rolls the speeds from a Random seeded by the caller, so equal
 * seeds give equal throws. Each UpdateFrame call syncs the collision box to ScreenPosition,
 * advances a four-frame spin animation and moves the star. The base call then deactivates the star
 * once it has collided, since DestroyOnCollision is true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    public class NinjaStar : Projectile
    {
        private float starIncStraight;
        private float starIncDiag;
        private int frameCount = 0;
        private int updateCount = 0;
        private int frameDelay = 0;
        Random randomEffect;
        float randomInc = 0;


        public NinjaStar(Player pRef, int seed)
            : base()
        {
            // Seeded per star, so two stars thrown with the same seed follow identical paths.
            randomEffect = new Random(seed);
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special1StunFactor;
            KnockBackFactor = pRef.PlayerData.Special1KnockBackFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special1Damage;
            DisplayRect = new Rectangle(0, 0, 30, 30);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 30, 30);
            ProjectileTexture = pRef.PlayerAnimation.Projectile1;
            this.DestroyOnCollision = true;
            originationPoint[0] = new Vector2(107, 165);
            originationPoint[1] = new Vector2(175, 150);
            originationPoint[2] = new Vector2(205, 115);
            originationPoint[3] = new Vector2(175, 80);
            originationPoint[4] = new Vector2(120, 50);
            originationPoint[5] = new Vector2(53, 70);
            originationPoint[6] = new Vector2(25, 125);
            originationPoint[7] = new Vector2(47, 160);
            // The direction's integer value indexes originationPoint, so it must be 0 through 7 to
            // stay inside the array.
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
            // Next's upper bound is exclusive. Straight speed is 4.4 to 6.5 per update, diagonal
            // speed is 2.2 to 3.2 per axis, and drift is -2.5 to 2.5.
            starIncStraight = (float)(randomEffect.Next(44, 66)) / (float)10;
            starIncDiag = (float)(randomEffect.Next(22, 33)) / (float)10;
            randomInc = (float)(randomEffect.Next(-25, 26)) / (float)10;
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // ScreenPosition is never written in this class, so the box follows whatever
            // ScreenPosition was last assigned from outside.
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;
            // The wrap runs before the frame is used, so DisplayRect.X cycles 0, 30, 60, 90 across
            // a strip of four 30-pixel frames.
            if (frameCount > 3)
                frameCount = 0;
            // Starting from 0, the first frame change comes on the ninth call and then on every
            // eighth call.
            if (frameDelay > 7)
            {
                DisplayRect.X = 30 * frameCount;
                frameDelay = 0;
                frameCount++;

            }
            frameDelay++;
            // Drift goes on the perpendicular axis for straight moves and onto X for diagonals.
            // For example, Right with speed 5.0 and drift -1.2 moves +5.0 in X and -1.2 in Y each
            // update. A direction outside these eight cases leaves the star where it is.
            switch (currentDirection)
            {
                case (Direction.Down):
                    CurrentPosition.Y += starIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case (Direction.DownRight):
                    CurrentPosition.X += (starIncDiag + randomInc);
                    CurrentPosition.Y += starIncDiag;
                    break;
                case (Direction.Right):
                    CurrentPosition.X += starIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case (Direction.UpRight):
                    CurrentPosition.X += (starIncDiag + randomInc);
                    CurrentPosition.Y -= starIncDiag;
                    break;
                case (Direction.Up):
                    CurrentPosition.Y -= starIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case (Direction.UpLeft):
                    // Left diagonals subtract the drift together with the speed, so its sign is
                    // flipped relative to the right diagonals.
                    CurrentPosition.X -= (starIncDiag + randomInc);
                    CurrentPosition.Y -= starIncDiag;
                    break;
                case (Direction.Left):
                    CurrentPosition.X -= starIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case (Direction.DownLeft):
                    CurrentPosition.X -= (starIncDiag + randomInc);
                    CurrentPosition.Y += starIncDiag;
                    break;
            }

            updateCount++;
            base.UpdateFrame(gameTime);
        }
    }
}
