/*
 * Defines two short-lived breath projectiles that drift outward from the player and fade away.
 * Each constructor seeds its own Random and calls Initialize, which draws the starting animation
 * counter from it, then draws per-instance speeds, so a given seed always yields the same
 * projectile. Each UpdateFrame call grows the sprite, keeps the collision box on the screen
 * position and moves it along its eight-way direction with a random sideways drift. Damage is
 * suspended for a few calls after each hit, and after 28 calls the projectile fades until it
 * deactivates. MonkeyScream differs in sprite size, spin and a fixed random sheet column.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace welsalor
{
    public class NJDevilBreath : Projectile
    {
        /// <summary>
        /// All randomness for this projectile comes from this generator, so equal seeds give
        /// identical projectiles.
        /// </summary>
        private Random randomEffect;

        /// <summary>
        /// Speeds in pixels per call: straight 3.0-4.9, diagonal 1.5-2.4 per axis.
        /// </summary>
        private float breathIncStraight;
        private float breathIncDiag;
        /// <summary>
        /// Sideways drift per call, from -2.2 to 2.2.
        /// </summary>
        private float randomInc = 0.0f;
        /// <summary>
        /// Alpha, lowered by opacInc on each call once the breath has lived breathMax calls.
        /// </summary>
        private byte opac = 255;
        private byte opacInc = 8;
        private int frameCount = 0;
        private int breathMax = 28;
        private int updateCount = 0;
        private int frameDelay = 0;
        /// <summary>
        /// Calls after a hit before Damage is restored.
        /// </summary>
        private int spaceForDamage = 7;
        private int damageCount = 0;

        public NJDevilBreath(Player pRef, int seed) 
        {
            // Must exist before Initialize, which draws the starting frameCount from it.
            randomEffect = new Random(seed);
            Initialize(pRef);
            // Next's upper bound is exclusive, so Next(15, 25) / 10 gives 1.5 to 2.4.
            breathIncDiag = (float)randomEffect.Next(15, 25) / 10.0f;
            breathIncStraight = (float)randomEffect.Next(30, 50) / 10.0f;
            randomInc = (float)randomEffect.Next(-22, 23) / 10.0f;
        }

        /// <summary>
        /// Places the projectile at the player's position plus the per-direction origin offset for
        /// currentDirection. It takes damage, stun, knockback and texture from the player's
        /// Special1 data and first projectile texture.
        /// </summary>
        public void Initialize(Player pRef)
        {
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special1StunFactor;
            KnockBackFactor = pRef.PlayerData.Special1KnockBackFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special1Damage;
            DisplayRect = new Rectangle(0, 0, 8, 8);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);

            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 8, 8);
            ProjectileTexture = pRef.PlayerAnimation.Projectile1;

            // Stays alive through hits; damage is throttled in UpdateFrame instead.
            DestroyOnCollision = false;
            originationPoint[0] = new Vector2(123, 148);
            originationPoint[1] = new Vector2(157, 132);
            originationPoint[2] = new Vector2(159, 108);
            originationPoint[3] = new Vector2(156, 103);
            originationPoint[4] = new Vector2(128, 91);
            originationPoint[5] = new Vector2(100, 94);
            originationPoint[6] = new Vector2(80, 108);
            originationPoint[7] = new Vector2(94, 135);
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
            // Selects the 8-pixel sheet row by team.
            DisplayRect.Y = 8 * (int)pRef.Team;
            frameCount = randomEffect.Next(0, 4);
        }
        public override void UpdateFrame(GameTime gameTime)
        {
            // The puff grows by 0.08 scale every call.
            Scale += 0.08f;
            damageCount++;
            // A hit zeroes Damage and restarts damageCount; Damage returns on the 7th call after,
            // so one puff cannot hit on consecutive calls.
            if (HasCollided)
            {
                Damage = 0;
                damageCount = 0;
                HasCollided = false;
            }
            if (damageCount == spaceForDamage)
            {
                Damage = PlayerRef.PlayerData.Special1Damage;
            }
            // The collision box tracks the drawn position each call.
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;
            if (frameCount > 3)
                frameCount = 0;
            // frameCount steps every 8 calls and wraps after 3, cycling 0-3.
            if (frameDelay > 7)
            {
                frameDelay = 0;
                frameCount++;
            }
            frameDelay++;

            switch (currentDirection)
            {
                // Straight moves add the drift on the cross axis; diagonal moves add it to X,
                // mirrored for left-facing directions by subtracting the sum.
                case Direction.Down:
                    CurrentPosition.Y += breathIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case Direction.DownRight:
                    CurrentPosition.X += (breathIncDiag + randomInc);
                    CurrentPosition.Y += (breathIncDiag);
                    break;
                case Direction.Right:
                    CurrentPosition.X += breathIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case Direction.UpRight:
                    CurrentPosition.X += (breathIncDiag + randomInc);
                    CurrentPosition.Y -= (breathIncDiag);
                    break;
                case Direction.Up:
                    CurrentPosition.Y -= breathIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case Direction.UpLeft:
                    CurrentPosition.X -= (breathIncDiag + randomInc);
                    CurrentPosition.Y -= (breathIncDiag);
                    break;
                case Direction.Left:
                    CurrentPosition.X -= breathIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case Direction.DownLeft:
                    CurrentPosition.X -= (breathIncDiag + randomInc);
                    CurrentPosition.Y += (breathIncDiag);
                    break;
            }
            this.updateCount++;
            // Fading starts on call 29 at 8 alpha per call: 255 - 31*8 = 7, below 10, so the
            // breath deactivates on call 59.
            if (updateCount > breathMax)
            {
                opac -= this.opacInc;
                this.setOpacityColor(opac);
                if (opac < 10)
                    this.IsActive = false;
            }
            base.UpdateFrame(gameTime);
        }
    }

    
    /// <summary>
    /// Same life cycle as NJDevilBreath, with 16-pixel cells, slower growth, constant spin and one
    /// random sheet column kept for its whole life.
    /// </summary>
    public class MonkeyScream : Projectile
    {
        private Random randomEffect;

        /// <summary>
        /// Same ranges as the breath speeds: 3.0-4.9 straight, 1.5-2.4 diagonal per axis.
        /// </summary>
        private float screechIncStraight;
        private float screechIncDiag;
        private float randomInc = 0.0f;
        private byte opac = 255;
        private byte opacInc = 8;
        private int frameCount = 0;
        private int screechMax = 28;
        private int updateCount = 0;
        private int frameDelay = 0;
        private int spaceForDamage = 7;
        private int damageCount = 0;

        public MonkeyScream(Player pRef, int seed) 
        {
            randomEffect = new Random(seed);
            Initialize(pRef);
            screechIncDiag = (float)randomEffect.Next(15, 25) / 10.0f;
            screechIncStraight = (float)randomEffect.Next(30, 50) / 10.0f;
            randomInc = (float)randomEffect.Next(-22, 23) / 10.0f;
        }

        public void Initialize(Player pRef)
        {
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special1StunFactor;
            KnockBackFactor = pRef.PlayerData.Special1KnockBackFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special1Damage;
            DisplayRect = new Rectangle(0, 0, 16, 16);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);

            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 16, 16);
            ProjectileTexture = pRef.PlayerAnimation.Projectile1;

            DestroyOnCollision = false;
            // Origin sits at the centre of the 16x16 cell.
            Origin = new Vector2(8, 8);

            originationPoint[0] = new Vector2(100, 148);
            originationPoint[1] = new Vector2(132, 142);
            originationPoint[2] = new Vector2(137, 132);
            originationPoint[3] = new Vector2(129, 108);
            originationPoint[4] = new Vector2(98, 97);
            originationPoint[5] = new Vector2(77, 115);
            originationPoint[6] = new Vector2(62, 129);
            originationPoint[7] = new Vector2(72, 138);
            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
            DisplayRect.Y = 16 * (int)pRef.Team;
            // Column 0-3 is picked once; UpdateFrame never changes it.
            DisplayRect.X = 16 * randomEffect.Next(0, 4); 
            frameCount = randomEffect.Next(0, 4); 
        }
        public override void UpdateFrame(GameTime gameTime)
        {
            // Grows by 0.05 scale and turns by 0.05 rotation every call.
            Scale += 0.05f;
            damageCount++;
            Rotation += 0.05f;
            // Same hit throttle as the breath: Damage returns 7 calls after a hit.
            if (HasCollided)
            {
                Damage = 0;
                damageCount = 0;
                HasCollided = false;
            }
            if (damageCount == spaceForDamage)
            {
                Damage = PlayerRef.PlayerData.Special1Damage;
            }
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;
            switch (currentDirection)
            {
                case Direction.Down:
                    CurrentPosition.Y += screechIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case Direction.DownRight:
                    CurrentPosition.X += (screechIncDiag + randomInc);
                    CurrentPosition.Y += (screechIncDiag);
                    break;
                case Direction.Right:
                    CurrentPosition.X += screechIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case Direction.UpRight:
                    CurrentPosition.X += (screechIncDiag + randomInc);
                    CurrentPosition.Y -= (screechIncDiag);
                    break;
                case Direction.Up:
                    CurrentPosition.Y -= screechIncStraight;
                    CurrentPosition.X += randomInc;
                    break;
                case Direction.UpLeft:
                    CurrentPosition.X -= (screechIncDiag + randomInc);
                    CurrentPosition.Y -= (screechIncDiag);
                    break;
                case Direction.Left:
                    CurrentPosition.X -= screechIncStraight;
                    CurrentPosition.Y += randomInc;
                    break;
                case Direction.DownLeft:
                    CurrentPosition.X -= (screechIncDiag + randomInc);
                    CurrentPosition.Y += (screechIncDiag);
                    break;
            }
            this.updateCount++;
            // Same fade as the breath: the scream deactivates on call 59.
            if (updateCount > screechMax)
            {
                opac -= this.opacInc;
                this.setOpacityColor(opac);
                if (opac < 10)
                    this.IsActive = false;
            }
            base.UpdateFrame(gameTime);
        }
    }
}
