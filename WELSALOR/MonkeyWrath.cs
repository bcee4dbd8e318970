#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace welsalor
{
    /// <summary>
    /// A projectile for the Monkey
    /// </summary>
    class MonkeyWrath : Projectile
    {
        #region Variables
        Random randomEffect;
        int delayToStart;

        /// <summary>
        /// Step per update. A diagonal moves 4.9 on each axis, which is about 6.93 along the
        /// diagonal, so it covers less ground than the 9.8 straight step.
        /// </summary>
        float wrathIncStraight = 9.8f;
        float wrathIncDiag = 4.9f;

        /// <summary>
        /// Places the collision box 10 px up and to the left of ScreenPosition.
        /// </summary>
        Vector2 collisionOffset = new Vector2(-10, -10);

        int frameCount = 0;
        int updateCount = 0;
        int frameDelay = 0;
        int damageCount = 0;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the projectile
        /// </summary>
        /// <param name="pRef">A player reference</param>
        public MonkeyWrath(Player pRef, int delay)
        {
            delayToStart = delay;
            randomEffect = new Random();
            PlayerRef = pRef;

            // Make the projectile appear onscreen
            IsActive = true;

            // Copies all of the data from the Player's PlayerData class
            StunFactor = pRef.PlayerData.Special3StunFactor;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;
            // One entry per Direction value. The cast below needs each value to be 0 to 7.
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special3Damage;
            DisplayRect = new Rectangle(0, 0, 30, 30);

            // The projectile is being fired at the player, indicate its origin position
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);

            // Copy the direction so that the projectile can determine where it needs to travel
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;

            // Set up the smaller rect for its box
            CollisionArea = new Rectangle(0, 0, 50, 50);

            // Set the projectile texture that the player will always look at
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;

            // Remove it when it hits another player
            DestroyOnCollision = true;

            // Origination points per direction

            originationPoint[0] = new Vector2(68, 151);
            originationPoint[1] = new Vector2(115, 145);
            originationPoint[2] = new Vector2(152, 130);

            originationPoint[3] = new Vector2(145, 90);
            originationPoint[4] = new Vector2(110, 53);
            originationPoint[5] = new Vector2(50, 76);

            originationPoint[6] = new Vector2(11, 105);
            originationPoint[7] = new Vector2(13, 137);

            // The offset is relative to the player's position, so it must be added after
            // CurrentPosition is copied.
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;

            // Each team has its own 30 px sprite row, so team 2 reads from y = 60.
            DisplayRect.Y = 30 * (int)pRef.Team;
        }

        #region Update and Draw

        /// <summary>
        /// Updates the projectile's frame
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values</param>
        public override void UpdateFrame(GameTime gameTime)
        {
            damageCount++;
            // Uses ScreenPosition as it stands before this update's movement.
            CollisionArea.X = (int)(ScreenPosition.X + collisionOffset.X);
            CollisionArea.Y = (int)(ScreenPosition.Y + collisionOffset.Y);

            // frameDelay first reaches 9 after 10 updates, then every 9 updates after that.
            // Next(0, 3) picks column x = 0, 30 or 60.
            if (frameDelay > 8)
            {
                DisplayRect.X = 30 * randomEffect.Next(0, 3);
                frameDelay = 0;
            }
            frameDelay++;

            // The delay counts updates, not time. While it lasts, the flicker and collision box
            // still update, but the projectile neither moves nor grows.
            if (delayToStart <= 0)
            {
                // Scale rises by 0.04 per update, so it gains 1.0 every 25 moving updates.
                Scale += 0.04f;
                // There is no default case, so any other direction leaves the position unchanged.
                switch (currentDirection)
                {
                    case Direction.Down:
                        CurrentPosition.Y += wrathIncStraight;
                        break;

                    case Direction.DownRight:
                        CurrentPosition.X += wrathIncDiag;
                        CurrentPosition.Y += wrathIncDiag;
                        break;

                    case Direction.Right:
                        CurrentPosition.X += wrathIncStraight; 
                        break;

                    case Direction.UpRight:
                        CurrentPosition.X += wrathIncDiag;
                        CurrentPosition.Y -= wrathIncDiag;
                        break;

                    case Direction.Up:
                        CurrentPosition.Y -= wrathIncStraight;
                        break;

                    case Direction.UpLeft:
                        CurrentPosition.X -= wrathIncDiag;
                        CurrentPosition.Y -= wrathIncDiag;
                        break;

                    case Direction.Left:
                        CurrentPosition.X -= wrathIncStraight;
                        break;

                    case Direction.DownLeft:
                        CurrentPosition.X -= wrathIncDiag;
                        CurrentPosition.Y += wrathIncDiag;
                        break;

                }
            }
            else
                delayToStart--;

            updateCount++;

            // Runs last, so the base sees this update's position and scale.
            base.UpdateFrame(gameTime);
        }
        #endregion

        #endregion
    }
}
