/*
 * Moves one flame-like projectile away from its owner. The constructor places it at a
 * direction-specific offset from the player and rolls speed, drift, wave phase and opacity from a
 * seeded Random, so a given seed repeats the same path. Each UpdateFrame grows it, re-rolls the
 * wave amplitude, sometimes picks a new sprite column, and steps it along its direction with a
 * sine wobble. It then hands off to the Projectile base.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace welsalor
{
    class NJDevilStare : Projectile
    {
        private float range;
        private float flameIncStraight;
        private float flameIncDiag;
        private float wavePhase;
        private float randomInc = 0f;

        private int frameCount = 4;
        private int updateCount = 0;
        private int frameDelay = 0;
        private int damageCount = 0;
        private Random randomEffect;
        public NJDevilStare(Player pRef, float range, int seed)
        {
            randomEffect = new Random(seed);
            Scale = 0.05f;
            PlayerRef = pRef;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special2StunFactor;
            KnockBackFactor = pRef.PlayerData.Special2KnockBackFactor;
            // Holds one offset per direction, indexed by the Direction value, from the player
            // position to the projectile's start point.
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special2Damage;
            DisplayRect = new Rectangle(0, 0, 20, 15);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 20, 15);
            ProjectileTexture = pRef.PlayerAnimation.Projectile2;
            DestroyOnCollision = true;
            originationPoint[0] = new Vector2(123, 160);
            originationPoint[1] = new Vector2(140, 144);
            originationPoint[2] = new Vector2(147, 131);
            originationPoint[3] = new Vector2(145, 125);
            originationPoint[4] = new Vector2(125, 128);
            originationPoint[5] = new Vector2(110, 119);
            originationPoint[6] = new Vector2(104, 128);
            originationPoint[7] = new Vector2(107, 143);

            CurrentPosition.X += originationPoint[(int)currentDirection].X;
            CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
            // Here range is the constructor argument, not the field. Next(-2, 3) yields -2 to 2,
            // so the sideways drift per update is the argument plus -0.4 to 0.4.
            randomInc = (randomEffect.Next(-2, 3)/5f) + range;
            wavePhase = randomEffect.Next(0, 6);

            // Each team uses its own 15-pixel row of the sprite sheet.
            DisplayRect.Y = 15 * (int)pRef.Team;

            setOpacityColor((byte)randomEffect.Next(155, 245));

            // The forward step is 2.2 to 4.3 per update, and diagonals move half of it on each
            // axis.
            flameIncStraight = randomEffect.Next(22, 44) / 10f;
            flameIncDiag = flameIncStraight / 2;
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // Scale grows from 0.05 by 0.05 per update, reaching full size after about 19 updates.
            if (Scale < 1)
            {
                Scale += 0.05f;
            }
            damageCount++;
            // The wave amplitude is re-rolled to 2.2 to 4.1 on every update, so the wobble is
            // jittery rather than a smooth sine.
            range = randomEffect.Next(22, 42) / 10f;
            
            // The collision area follows ScreenPosition as it stands before this update's
            // movement.
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            if (frameCount > 3) frameCount = 3;
            // frameDelay is tested before it is incremented. A random column X of 0, 20, 40 or 60
            // is picked on update 9 and then every 8 updates.
            if (frameDelay > 7)
            {
                DisplayRect.X = 20 * randomEffect.Next(0, 4);
                frameDelay = 0;
                frameCount++;
            }
            frameDelay++;
            switch (currentDirection)
            {
                case Direction.Down:
                    CurrentPosition.Y += flameIncStraight;
                    CurrentPosition.X += randomInc;
                    // The sine offset is truncated toward zero. For example, range 3.0 at phase
                    // 1.5 gives about 2.99, so the shift is 2 pixels.
                    CurrentPosition.X += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.DownRight:
                    // Diagonals add the drift to the horizontal step, with its sign following the
                    // horizontal direction, and apply the wobble on Y.
                    CurrentPosition.X += (flameIncDiag + randomInc);
                    CurrentPosition.Y += flameIncDiag;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.Right:
                    CurrentPosition.X += flameIncStraight;
                    CurrentPosition.Y += randomInc;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.UpRight:
                    CurrentPosition.X += (flameIncDiag + randomInc);
                    CurrentPosition.Y -= flameIncDiag;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.Up:
                    CurrentPosition.Y -= flameIncStraight;
                    CurrentPosition.X += randomInc;
                    CurrentPosition.X += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.UpLeft:
                    CurrentPosition.X -= (flameIncDiag + randomInc);
                    CurrentPosition.Y -= flameIncDiag;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.Left:
                    CurrentPosition.X -= flameIncStraight;
                    CurrentPosition.Y += randomInc;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
                case Direction.DownLeft:
                    CurrentPosition.X -= (flameIncDiag + randomInc);
                    CurrentPosition.Y += flameIncDiag;
                    CurrentPosition.Y += (int)(range * Math.Sin(wavePhase));
                    break;
            }
            // The phase advances 0.3 per update, so a full wave cycle takes about 21 updates.
            wavePhase += 0.3f;
            updateCount++;
            base.UpdateFrame(gameTime);
        }
    }
}
