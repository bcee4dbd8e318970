/*
 * A cyborg special attack: an expanding ground shockwave that fades out and hits once. The
 * constructor copies stun, knockback and damage from the owner's PlayerData, places the sprite at
 * the player position plus a fixed offset and fixes a collision box below the player's screen
 * position. Each UpdateFrame call grows and fades the sprite, arms its damage on a single update
 * and finally deactivates it. GetCurrentDirection tells the hit code which way to knock a
 * defender.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class CyborgEarthShaker : Projectile
    {
        /// <summary>
        /// Only the Y component is used: the collision box starts 170 pixels below the player's
        /// screen position.
        /// </summary>
        Vector2 CollisionOffset = new Vector2(0, 170);
        int delayedDamage;


        public CyborgEarthShaker(Player pRef)
            :
            base()
        {
            PlayerRef = pRef;
            this.ProjDrawOrder = ProjectileDrawOrder.Behind;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special3StunFactor;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;
            originationPoint = new Vector2[8];
            // Damage starts at 0, and the real value waits in delayedDamage until UpdateFrame
            // copies it across.
            Damage = 0;
            delayedDamage = pRef.PlayerData.Special3Damage;
            DisplayRect = new Rectangle(0, 0, 150, 90);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CollisionArea = new Rectangle(0, 0, 300, 160);
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;
            // The blast is not removed on its first hit, so base.UpdateFrame does not deactivate
            // it when HasCollided is set.
            this.DestroyOnCollision = false;
            originationPoint[0] = new Vector2(76, 222);
            originationPoint[1] = pRef.PlayerAnimation.FootPosition;
            originationPoint[2] = pRef.PlayerAnimation.FootPosition;
            originationPoint[3] = pRef.PlayerAnimation.FootPosition;
            originationPoint[4] = pRef.PlayerAnimation.FootPosition;
            originationPoint[5] = pRef.PlayerAnimation.FootPosition;
            originationPoint[6] = pRef.PlayerAnimation.FootPosition;
            originationPoint[7] = pRef.PlayerAnimation.FootPosition;
            // The collision box is placed once here; nothing in this class moves or resizes it
            // afterward, even as the sprite grows.
            CollisionArea.X = (int)pRef.PlayerAnimation.ScreenPosition.X;
            CollisionArea.Y = (int)(pRef.PlayerAnimation.ScreenPosition.Y + CollisionOffset.Y);
            CurrentPosition.X += originationPoint[0].X;
            CurrentPosition.Y += originationPoint[0].Y;

        }


        private int frameCount = 0;
        private int frameDelay = 0;
        private int sizeCount = 0;
        private float sizeInc = .2f;
        private int updateCount = 0;
        byte fadeOutInc = 15;
        byte currentOpacity = 255;

        public override void UpdateFrame(GameTime gameTime)
        {
            #region FXUpdates

            // Damage is non-zero on exactly one update, the fifteenth call, when updateCount is
            // 14; every other call resets it to 0.
            if (updateCount == 14)
            {
                this.Damage = this.delayedDamage;
            }
            else
                this.Damage = 0;
            if (frameCount > 3)
            {
                frameCount = 3;
            }
            // The first fade step comes on the fourth call, then one every third call. Opacity
            // drops by 15 per step from 255 while it is above 26: after 16 steps it is 15, and the
            // next step deactivates the effect, so the byte never wraps.
            if (frameDelay > 2)
            {
                if (currentOpacity > 26)
                {
                    currentOpacity -= fadeOutInc;
                    setOpacityColor(currentOpacity);
                    // Each step widens the sprite by 0.2 of its base size, so shifting left and up
                    // by half of that (15 px of 150 wide, 9 px of 90 high) keeps it centered.
                    CurrentPosition.X -= (DisplayRect.Width * (1 + sizeInc) - DisplayRect.Width) / 2;
                    CurrentPosition.Y -= (DisplayRect.Height * (1 + sizeInc) - DisplayRect.Height) / 2;
                    Scale += sizeInc;
                }
                else
                    IsActive = false;

                frameDelay = 0;
            }
            frameDelay++;
            #endregion
            updateCount++;
            base.UpdateFrame(gameTime);
        }


        public override Direction GetCurrentDirection(Player defender)
        {

            // This uses the unscaled DisplayRect size, not the size of the grown sprite.
            Rectangle effect = new Rectangle((int)this.CurrentPosition.X, (int)this.CurrentPosition.Y, this.DisplayRect.Width, this.DisplayRect.Height);
            Rectangle defendRect = new Rectangle((int)defender.PlayerAnimation.PlayerPosition.X, (int)defender.PlayerAnimation.PlayerPosition.Y, defender.PlayerAnimation.DisplayRect.Width, defender.PlayerAnimation.DisplayRect.Height);
            // A defender whose center is right of the blast's center is pushed Right; equal
            // centers count as Left.
            if (defendRect.Center.X > effect.Center.X)
                return Direction.Right;
            else
                return Direction.Left;  
        }
    }
}
