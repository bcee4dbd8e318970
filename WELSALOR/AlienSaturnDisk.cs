/*
 * Drives a burst projectile drawn behind the player. It holds three still frames, then on the
 * fourth frame fades out while growing from its center. Its stored damage applies on a single
 * update only. The constructor anchors the burst near the player's position and holds the damage
 * aside. UpdateFrame counts updates and frame delays, slides a 300-wide source window across the
 * sheet, widens the collision box, and clears IsActive once faded. GetCurrentDirection reports
 * only Left or Right by comparing horizontal centers.
 */
using Microsoft.Xna.Framework;

namespace welsalor
{
    class AlienSaturnDisk : Projectile
    {
        //burst animation properties
        Vector2 CollisionOffset = new Vector2(25, 65);
        byte fadeOutInc = 25;
        byte currentOpacity = (byte)255;
        int frameCount = 0;
        int frameDelay = 0;

        //dmg / distance stuff
        int sizeCount = 0;
        int delayedDamage;
        float sizeInc = 0.05f;
        /// <summary>
        /// Counts every UpdateFrame call and is never reset, so it works as the projectile's age in
        /// updates.
        /// </summary>
        int updateCount = 0;

        #region Constructor

        public AlienSaturnDisk(Player pRef)
        {
            PlayerRef = pRef;
            this.ProjDrawOrder = ProjectileDrawOrder.Behind;

            this.IsActive = true;
            this.StunFactor = pRef.PlayerData.Special2StunFactor;
            this.KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
            this.originationPoint = new Vector2[8];

            // Damage is held back in delayedDamage so the disk does no damage until UpdateFrame
            // releases it.
            this.Damage = 0;
            this.delayedDamage = pRef.PlayerData.Special2Damage;
            // The 300 width matches the stride DisplayRect.X steps by in UpdateFrame, so each
            // frame shows one 300x190 cell.
            this.DisplayRect = new Rectangle(0, 0,
                300, 190);

            //positional stuff
            this.CurrentPosition = new Vector2(
                pRef.PlayerAnimation.PlayerPosition.X,
                pRef.PlayerAnimation.PlayerPosition.Y);
            this.CollisionArea = new Rectangle(0, 0,
                250, 85);
            this.ProjectileTexture = pRef.PlayerAnimation.Projectile2;
            this.DestroyOnCollision = false;

            this.originationPoint[0] = new Vector2(-80, 55);
            this.originationPoint[1] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[2] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[3] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[4] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[5] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[6] = pRef.PlayerAnimation.FootPosition;
            this.originationPoint[7] = pRef.PlayerAnimation.FootPosition;

            // Only the first entry is used as an offset here: the disk starts 80 left of and 55
            // below the player's position.
            this.CurrentPosition.X += originationPoint[0].X;
            this.CurrentPosition.Y += originationPoint[0].Y;
        }

        #endregion


        #region UpdateFrame

        public override void UpdateFrame(GameTime gameTime)
        {
            // updateCount starts at 0 and only grows, so this matches exactly once, on the 15th
            // call; frame 3 has already placed the collision area, on the 13th call.
            if (updateCount == 14)
            {
                this.Damage = delayedDamage; //only do damage once after 14 frames
            }
            else
            {
                this.Damage = 0;
            }

            // After frame 3 each advance pushes frameCount to 4, so the clamp keeps the fade case
            // repeating and DisplayRect.X held at 900.
            if (frameCount > 3)
            {
                frameCount = 3;
            }

            // frameDelay starts at 0 and after each advance is reset to 0 and then incremented, so
            // advances land on calls 4, 7, 10, 13 and every third call after.
            if (frameDelay > 2)
            {
                switch (frameCount)
                {
                    case 0://stuff being sent out and initzialized
                        break;
                    case 1://maintain until fade out
                        break;
                    case 2:
                        break;
                    case 3:
                        CollisionArea.X = (int)(ScreenPosition.X + CollisionOffset.X);
                        CollisionArea.Y = (int)(ScreenPosition.Y + CollisionOffset.Y);

                        //fade out around center
                        if (currentOpacity > 26)
                        {
                            // Opacity falls 255, 230, ..., 30, 5, giving ten fade steps; the > 26
                            // guard also keeps the byte from wrapping below zero.
                            this.currentOpacity -= fadeOutInc;
                            setOpacityColor(currentOpacity);
                            //move halfway back to set up pivot point
                            this.CurrentPosition.X -= (DisplayRect.Width * (1 + sizeInc) - DisplayRect.Width) / 2;
                            this.CurrentPosition.Y -= (DisplayRect.Height * (1 + sizeInc) - DisplayRect.Height) / 2;
                            // Growth truncates to int and compounds: the first step turns 250 into
                            // 262 and 85 into 89.
                            CollisionArea.Width += (int)(CollisionArea.Width * sizeInc);
                            CollisionArea.Height += (int)(CollisionArea.Height * sizeInc);

                            //increase size
                            this.Scale += sizeInc;
                        }
                        else
                        {
                            // Reached on the eleventh frame-3 advance, when opacity is 5, which is
                            // the 43rd call.
                            this.IsActive = false;//destroy
                        }
                        break;
                }

                DisplayRect.X = 300 * frameCount;
                frameDelay = 0;
                frameCount++;
            }

            frameDelay++;
            updateCount++;
            //base updates screen positions, rotation matrixes, etc.
            base.UpdateFrame(gameTime);
        }
        #endregion

        public override Direction GetCurrentDirection(Player defender)
        {
            //only left or right is determined
            Rectangle attackerRect = new Rectangle((int)this.CurrentPosition.X, (int)this.CurrentPosition.Y,
                        this.DisplayRect.Width, this.DisplayRect.Height);
            Rectangle defenderRect = new Rectangle((int)defender.PlayerAnimation.PlayerPosition.X,
                (int)defender.PlayerAnimation.PlayerPosition.Y, defender.PlayerAnimation.DisplayRect.Width, defender.PlayerAnimation.DisplayRect.Height);

            // Both rectangles use unscaled sizes, so growth from Scale does not move the disk
            // center used here; equal centers count as Left.
            if (defenderRect.Center.X <= attackerRect.Center.X)
                return Direction.Left;
            else
                return Direction.Right;
        }
    }
}
