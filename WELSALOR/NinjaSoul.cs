/*
 * A large soul projectile for a player's second special. It grows while travelling, passes through
 * targets instead of being destroyed, and deals damage only on some updates. After its first
 * collision, it fades and animates until its opacity is low enough to deactivate it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class NinjaSoul:Projectile
    {
        private float scaleInc = .05f;
        private Vector2 collisionOffset = new Vector2(100f, 100f);

        private int frameCount = 0;
        private int updateCount = 0;
        private int frameDelay = 0;
        int damageCount = 0;
        public NinjaSoul(Player pRef)
        {
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special2StunFactor;
            KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;


            originationPoint = new Vector2[8];
            // Starts semi-transparent at alpha 125, and the fade after a hit counts down from
            // here.
            setOpacityColor(125);
            Damage = pRef.PlayerData.Special2Damage;
            DisplayRect = new Rectangle(0, 0, 250, 250);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 75, 100);
            ProjectileTexture = pRef.PlayerAnimation.Projectile2;
            // Because the soul is not destroyed on contact, HasCollided drives the fade in
            // UpdateFrame instead.
            DestroyOnCollision = false;


            // Every launch offset is zero, so the soul starts at the shooter's PlayerPosition
            // whatever the direction.
            for (int i = 0; i < 8; i++)
            {
                originationPoint[i] = new Vector2(0f, 0f); 
            }
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // While Scale is below 1.25, it grows by 0.05 per update. The position moves up and
            // left by half the sprite's growth, 250 × 0.05 / 2 = 6.25 px, to stay centred. The hit
            // box grows by 5% with truncation, so 75 × 100 becomes 78 × 105.
            if (Scale < 1.25)
            {
                Scale += .05f;
                CurrentPosition.X -=  (DisplayRect.Width * scaleInc) / 2;
                CurrentPosition.Y -=  (DisplayRect.Height * scaleInc) / 2;
                CollisionArea.Width = (int)(CollisionArea.Width + CollisionArea.Width * scaleInc);
                CollisionArea.Height = (int)(CollisionArea.Height + CollisionArea.Height * scaleInc);
            }

            CollisionArea.X = (int)(ScreenPosition.X + collisionOffset.X);
            CollisionArea.Y = (int)(ScreenPosition.Y + collisionOffset.Y);

            damageCount++;

            // Damage is live only on every seventh update and zero otherwise, so continued overlap
            // hurts at intervals rather than on every frame.
            if (damageCount % 7 == 0)
                Damage = PlayerRef.PlayerData.Special2Damage;
            else
                Damage = 0;

            int speed = 6;
            int diagSpeed = 4;

            // Selects the sprite row for the direction, 250 px per row.
            DisplayRect.Y = 250*((int)(currentDirection));

            if (frameCount > 2)
            {
                frameCount = 0;
            }

            // Only after a hit: every eighth update, alpha drops by 10 and the frame advances
            // through 0–2. Starting from 125, alpha reaches 15 after eleven drops, and the next
            // tick, at or below 20, deactivates the projectile.
            if (HasCollided)
            {
                frameDelay++;

                if (frameDelay > 7)
                {
                    byte alpha = OpacityColor.A;
                    if (OpacityColor.A > 20)
                    {
                        alpha -= 10;
                    }
                    else
                        IsActive = false;

                    setOpacityColor(alpha);


                    DisplayRect.X = 250 * (frameCount);
                    frameDelay = 0;
                    frameCount++;
                }
            }
            // Moves 6 px per update in straight directions and 4 px per axis on diagonals.
            switch (currentDirection)
            {
                case (Direction.Down):
                    CurrentPosition.Y += speed;
                    break;
                case (Direction.DownRight):
                    CurrentPosition.X += diagSpeed;
                    CurrentPosition.Y += diagSpeed;
                    break;
                case (Direction.Right):
                    CurrentPosition.X += speed;
                    break;
                case (Direction.UpRight):
                    CurrentPosition.X += diagSpeed;
                    CurrentPosition.Y -= diagSpeed;
                    break;
                case (Direction.Up):
                    CurrentPosition.Y -= speed;
                    break;
                case (Direction.UpLeft):
                    CurrentPosition.X -= diagSpeed;
                    CurrentPosition.Y -= diagSpeed;
                    break;
                case (Direction.Left):
                    CurrentPosition.X -= speed;
                    break;
                case (Direction.DownLeft):
                    CurrentPosition.X -= diagSpeed;
                    CurrentPosition.Y += diagSpeed;
                    break;

            }
            updateCount++;
            base.UpdateFrame(gameTime);
        }
    }
}
