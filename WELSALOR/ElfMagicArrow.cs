/*
 * An arrow projectile fired by a player's first special. The constructor takes damage, stun and
 * knock-back from the shooter's data, places the arrow at a per-direction launch point relative to
 * the shooter, and picks a collision offset and a small sideways drift. Each UpdateFrame then
 * moves the hit box, steps a four-frame animation, advances the arrow along its direction and
 * rotates the sprite before handing over to the base Projectile update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace welsalor
{
    class ElfMagicArrow : Projectile
    {
        private Random randomEffect;
        private float randomInc = 0f;
        /// <summary>
        /// Offset of the hit box from ScreenPosition. Right keeps the default (40, 0), and the
        /// constructor replaces it for the other seven directions.
        /// </summary>
        private Vector2 collisionOffset = new Vector2(40f, 0f);

        private int frameCount = 0;
        private int updateCount = 0;
        private int frameDelay = 0;
        int damageCount = 0;
    
        public ElfMagicArrow(Player pRef, float range)
        {
            randomEffect = new Random();
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special1StunFactor;
            KnockBackFactor = pRef.PlayerData.Special1KnockBackFactor;


            // Launch offsets from the shooter's PlayerPosition, one per direction value 0–7,
            // selected by casting the direction to int.
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special1Damage;
            DisplayRect = new Rectangle(0, 0, 60, 20);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 20, 20);
            ProjectileTexture = pRef.PlayerAnimation.Projectile1;
            DestroyOnCollision = true;

            originationPoint[0] = new Vector2(135.0f, 119.0f);
            originationPoint[1] = new Vector2(144.0f, 116.0f);
            originationPoint[2] = new Vector2(141.0f, 120.0f);
            originationPoint[3] = new Vector2(127.0f, 120.0f);
            originationPoint[4] = new Vector2(115.0f, 119.0f);
            originationPoint[5] = new Vector2(111.0f, 144.0f);
            originationPoint[6] = new Vector2(123.0f, 139.0f);
            originationPoint[7] = new Vector2(121.0f, 117.0f);

            // After this shift, randomInc becomes range plus a jitter of −0.4 to 0.4: Next(-2, 3)
            // gives −2 to 2, which is then divided by 5. For example, a range of 1 and a roll of
            // −2 give 0.6 px of drift per update.
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
            
            
            //Randomize launch position.............
            randomInc = (((float)randomEffect.Next(-2, 3)) / 5f)+range;

            // Selects the sprite-sheet row for the shooter's team, 20 px per row to match the 20
            // px display height.
            DisplayRect.Y = 20 * ((int)pRef.Team);

            

            // The Right case has no body, so it keeps the default collision offset.
            switch (currentDirection)
            {
                case (Direction.Down):
                    this.collisionOffset = new Vector2(-20, 60);
                    break;
                case (Direction.DownRight):
                    this.collisionOffset = new Vector2(40, 50);
                    break;
                case (Direction.Right):

                    break;
                case (Direction.UpRight):
                    this.collisionOffset = new Vector2(30, -40);
                    break;
                case (Direction.Up):
                    this.collisionOffset = new Vector2(0, -60);
                    break;
                case (Direction.UpLeft):
                    this.collisionOffset = new Vector2(-40, -50);
                    break;
                case (Direction.Left):
                    this.collisionOffset = new Vector2(-60, -20);
                    break;
                case (Direction.DownLeft):
                    this.collisionOffset = new Vector2(-60, 30);
                    break;
            }

        }


        public override void UpdateFrame(GameTime gameTime)
        {
            damageCount++;
            int speed = 13;
            int diagSpeed = 8;

            // The hit box follows the ScreenPosition from before this update's movement.
            CollisionArea.X = (int)(ScreenPosition.X + collisionOffset.X);
            CollisionArea.Y = (int)(ScreenPosition.Y + collisionOffset.Y);

            // frameCount runs 0–3 and then wraps. It advances only when frameDelay passes 7, so
            // each frame shows for eight updates, and DisplayRect.X picks 60 px-wide columns.
            if (frameCount > 3)
                frameCount = 0;

            if (frameDelay > 7)
            {
                DisplayRect.X = 60 * ( frameCount);
                frameDelay = 0;
                frameCount++;
            }
            frameDelay++;
            // Straight directions move 13 px on the main axis and drift by randomInc on the other.
            // Diagonals move 8 px per axis, with randomInc applied to the horizontal step. Right
            // leaves Rotation unchanged.
            switch (currentDirection)
            {
                case (Direction.Down):
                    CurrentPosition.Y += speed;
                    CurrentPosition.X += randomInc;
                    Rotation = MathHelper.PiOver2;
                    break;
                case (Direction.DownRight):
                    CurrentPosition.X += (diagSpeed + randomInc);
                    CurrentPosition.Y += diagSpeed;
                    Rotation = MathHelper.PiOver4;
                    break;
                case (Direction.Right):
                    CurrentPosition.X += speed;
                    CurrentPosition.Y += randomInc;

                    break;
                case (Direction.UpRight):
                    CurrentPosition.X += (diagSpeed + randomInc);
                    CurrentPosition.Y -= diagSpeed;
                    Rotation = 3.5f * MathHelper.PiOver2;
                    break;
                case (Direction.Up):
                    CurrentPosition.Y -= speed;
                    CurrentPosition.X += randomInc;
                    Rotation = 3f * MathHelper.PiOver2;
                    break;
                case (Direction.UpLeft):
                    CurrentPosition.X -= (diagSpeed + randomInc);
                    CurrentPosition.Y -= diagSpeed;
                    Rotation = 2.5f * MathHelper.PiOver2;
                    break;
                case (Direction.Left):
                    CurrentPosition.X -= speed;
                    CurrentPosition.Y += randomInc;
                    Rotation = MathHelper.Pi;
                    break;
                case (Direction.DownLeft):
                    CurrentPosition.X -= (diagSpeed + randomInc);
                    CurrentPosition.Y += diagSpeed;
                    Rotation = 1.5f * MathHelper.PiOver2;
                    break;

            }
            updateCount++;
            // Runs after this arrow's own movement, so the base update sees the new position.
            base.UpdateFrame(gameTime);
        }
    }
}
