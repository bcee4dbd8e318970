/*
 * A single flame puff for the cyborg's first special. It starts at the player's position plus a
 * per-direction nozzle point, drifts along the facing direction with random sideways jitter, and
 * grows slightly on each update. Damage is switched off after a hit and restored a fixed number of
 * updates later, so a flame that stays on a target can hit it again at a steady rhythm. After 35
 * updates it fades by lowering its opacity and stepping through later sprite columns, and it
 * deactivates once opacity drops below 10. Each puff owns its Random, so the seeded constructor
 * gives a repeatable flame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    
    public class CyborgFlameThrower : Projectile
    {
        
        /// <summary>
        /// Distance per update along a straight direction; diagonal directions use half of it on
        /// each axis.
        /// </summary>
        private float flameIncStraight;
        private float flameIncDiag;
        private Random randomEffect;
        int randomInc = 0;

        private int flameSize = 0;

        /// <summary>
        /// Current alpha, lowered by opacInc on each fading update.
        /// </summary>
        byte opac = 255;
        byte opacInc = 7;
        int frameCount = 0;

        /// <summary>
        /// Number of updates at full opacity before fading starts.
        /// </summary>
        int flameMax = 35;

        int updateCount = 0;

        int frameDelay = 0;

        /// <summary>
        /// Updates after a hit before Damage is restored.
        /// </summary>
        int spaceForDamage = 7;
        int damageCount = 0;

        #region Constructors

        /// <summary>
        /// Create a projectile with a random seed initializer
        /// </summary>
        public CyborgFlameThrower(Player pRef)
        {
            randomEffect = new Random();
            // Picks sprite row 0, 1 or 2, because Next's upper bound is exclusive; Initialize
            // turns that row into a DisplayRect.Y of 0, 60 or 120.
            flameSize = randomEffect.Next(0, 3);
            Initialize(pRef);
        }

        /// <summary>
        /// Create a projectile with a predictable seed
        /// </summary>
        public CyborgFlameThrower(Player pRef, int seed)
        {
            randomEffect = new Random(seed);
            flameSize = randomEffect.Next(0, 3);
            Initialize(pRef);
        }
        #endregion

        public void Initialize(Player pRef)
        {
            this.PlayerRef = pRef;
            IsActive = true;
            this.StunFactor = pRef.PlayerData.Special1StunFactor;
            this.KnockBackFactor = pRef.PlayerData.Special1KnockBackFactor;
            // Nozzle offsets indexed by the direction cast to int, so the table needs one entry
            // per Direction value, in that enum's order.
            originationPoint = new Vector2[8];
            this.Damage = pRef.PlayerData.Special1Damage;
            this.DisplayRect = new Rectangle(0, 0, 60, 60);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            this.CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            this.CollisionArea = new Rectangle(0, 0, 60, 60);
            this.ProjectileTexture = pRef.PlayerAnimation.Projectile1;
            // The flame passes through targets instead of being removed on its first hit.
            this.DestroyOnCollision = false;
            flameIncStraight = 4.4f;
            flameIncDiag = 2.2f;
            originationPoint[0] = new Vector2(143, 207);
            originationPoint[1] = new Vector2(232, 187);
            originationPoint[2] = new Vector2(231, 115);
            originationPoint[3] = new Vector2(199, 61);
            originationPoint[4] = new Vector2(98, 56);
            originationPoint[5] = new Vector2(18, 102);
            originationPoint[6] = new Vector2(5, 145);
            originationPoint[7] = new Vector2(54, 192);

            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;

            this.DisplayRect.Y = this.DisplayRect.Height * flameSize;

            frameCount = randomEffect.Next(0, 4);

        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // Grows by 0.01 on every update.
            Scale += .01f;

            damageCount++;

            // A hit zeroes Damage and restarts the count, and Damage returns when the count
            // reaches spaceForDamage. Because the count is incremented before this check, a hit on
            // update n is followed by zero-damage updates until update n + 7 restores it.
            if (this.HasCollided)
            {
                Damage = 0;
                damageCount = 0;
                this.HasCollided = false;
            }

            if (damageCount == spaceForDamage)
            {
                Damage = this.PlayerRef.PlayerData.Special1Damage;
            }

            // Jitter of -7 to 7 pixels. Straight moves apply it across the direction of travel,
            // and diagonal moves add it to the X step.
            randomInc = randomEffect.Next(-7, 8);

            this.CollisionArea.X = (int)this.ScreenPosition.X;
            this.CollisionArea.Y = (int)this.ScreenPosition.Y;
            if (frameCount > 3)
                frameCount = 0;

            frameDelay++;

            switch (currentDirection)
            {
                case Direction.Down:
                    this.CurrentPosition.Y += flameIncStraight;
                    this.CurrentPosition.X += randomInc;                     
                    break;
                case Direction.DownRight:
                    this.CurrentPosition.X += flameIncDiag + randomInc;
                    this.CurrentPosition.Y += flameIncDiag;
                    break;
                case Direction.Right:
                    this.CurrentPosition.X += flameIncStraight;
                    this.CurrentPosition.Y += randomInc; 
                    break;
                case Direction.UpRight:
                    this.CurrentPosition.X += flameIncDiag + randomInc;
                    this.CurrentPosition.Y -= flameIncDiag;
                    break;
                case Direction.Up:
                    this.CurrentPosition.Y -= flameIncStraight;
                    this.CurrentPosition.X += randomInc;  
                    break;
                case Direction.UpLeft:
                    this.CurrentPosition.X -= flameIncDiag + randomInc;
                    this.CurrentPosition.Y -= flameIncDiag;
                    break;
                case Direction.Left:
                    this.CurrentPosition.X -= flameIncStraight;
                    this.CurrentPosition.Y += randomInc; 
                    break;
                case Direction.DownLeft:
                    this.CurrentPosition.X -= flameIncDiag + randomInc;
                    this.CurrentPosition.Y +=  flameIncDiag;
                    break;
            }


            updateCount++;
                // Fade trace: from the 36th update, opac falls to 248, 241 and 234 (column 60
                // while above 230), then 227 down to 134 (column 120), then column 180 from 127
                // on. On the 36th fading step it reaches 3, which is under 10, so the flame
                // deactivates on the 71st update. Earlier updates show column 0.
                if (updateCount > flameMax)
                {

                    opac -= opacInc;
                    setOpacityColor(opac);

                    if (opac > 230)
                    {
                        DisplayRect.X = 60;
                    }
                    else if (opac > 130)
                    {
                        DisplayRect.X = 120;
                    }
                    else
                    {
                        DisplayRect.X = 180;
                    }
                   
                    if (opac < 10)
                        this.IsActive = false;
                }

            base.UpdateFrame(gameTime);
        }
    }
}
