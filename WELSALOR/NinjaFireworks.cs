/*
 * A firework spark projectile for a player's third special. It starts at a per-direction offset
 * from the player and drifts each update by random per-instance amounts fixed in the constructor.
 * While drifting, it flickers through random frames of a team-coloured strip, fades and grows. It
 * deactivates when its random lifetime runs out or its alpha falls under 5. All randomness comes
 * from one seeded Random, so equal seeds produce identical sparks. Damage, stun and knockback are
 * copied from the player's data at creation.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    class NinjaFireworks : Projectile
    {
        Random randomEffect;
        private int timeDuration;
        private float distanceX;
        private float distanceY;
        private float randomNess;

        int radian = 0;
        int unitCircleLength = 100;
        byte opac = 255;

        float ElapsedTime = 0.0f;
        int frameCount = 0;
        int frameDelay = 0;

        public NinjaFireworks(Player pRef, int seed)
        {
            randomEffect = new Random(seed);
            radian = randomEffect.Next(0,24);
            randomNess = randomEffect.Next(0,8);
            // Lifetime in milliseconds, 5000 to 10999 because Next excludes its upper bound;
            // UpdateFrame compares accumulated game time against it.
            timeDuration = randomEffect.Next(5000, 11000);
            PlayerRef = pRef;
            Duration = timeDuration;

            IsActive = true;
            StunFactor = pRef.PlayerData.Special3StunFactor;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special3Damage;

            DisplayRect = new Rectangle(0, 0, 30, 30);
            CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
            CollisionArea = new Rectangle(0, 0, 30, 30);
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;
            
            // Eight spawn offsets relative to the player position, one per direction value. The
            // lookup below casts the direction to int, so that value must lie in 0 to 7.
            originationPoint[0] = new Vector2(120, 215);
            originationPoint[1] = new Vector2(147, 190);
            originationPoint[2] = new Vector2(140, 165);
            originationPoint[3] = new Vector2(140, 163);
            originationPoint[4] = new Vector2(108, 127);
            originationPoint[5] = new Vector2(66, 150);
            originationPoint[6] = new Vector2(39, 180);
            originationPoint[7] = new Vector2(46, 208);

            // The exact span is -523/500 = -1.046 up to 666/500 = 1.332.
            randomNess = (float)randomEffect.Next(-523, 667)/500;//Range from -1.0f - 1.3f
            distanceX = (float)(randomEffect.Next(1, 16))/5;//Range from 0.2 to 3
            distanceY = (float)(randomEffect.Next(1, 7))/5;//Range from 0.2 to 1.2

            CurrentPosition = pRef.PlayerAnimation.PlayerPosition + originationPoint[(int)currentDirection];
            // Each team gets its own 30-pixel row in the texture strip.
            DisplayRect.Y = 30 * (int)pRef.Team;
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // Adds only the milliseconds component of the elapsed time, which matches the full
            // elapsed time while frames take under a second.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            if (ElapsedTime > Duration)
                IsActive = false;

            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            // frameDelay is checked before it is incremented, so the first tick fires on the sixth
            // update and later ticks fire every fifth update.
            if (frameDelay > 4)
            {
                // Shows the frame picked on the previous tick (frame 0 the first time), then draws
                // the next frame at random from 0 to 5.
                DisplayRect.X = 30 * frameCount;
                frameDelay = 0;
                frameCount = randomEffect.Next(0, 6);

                // From 255 in steps of 5, opac reaches 0 after 51 ticks. Scale grows by 0.04 per
                // tick, so it has grown by 2.04 in total by then.
                opac -= 5;
                setOpacityColor(opac);
                Scale += 0.04f;
            }

            // Either condition ends the spark: the fade here or the timeout checked above.
            if (OpacityColor.A < 5)
                IsActive = false;

            frameDelay++;

            //Start of Switch
            switch (currentDirection)
            {
                // Straight directions move along their own axis and use randomNess as sideways
                // drift. Diagonals add randomNess to their X speed; the left-going ones subtract
                // it, so a positive value widens their leftward sweep. Movement is applied per
                // update and is not scaled by elapsed time.
                case Direction.Down:
                    CurrentPosition.Y += distanceY;
                    CurrentPosition.X += randomNess;
                    break;
                case Direction.DownRight:
                    CurrentPosition.Y += distanceY;
                    CurrentPosition.X += distanceX;
                    
                    break;
                case Direction.Right:
                    CurrentPosition.Y += randomNess;
                    CurrentPosition.X += distanceX;
                    
                    break;
                case Direction.UpRight:
                    CurrentPosition.Y -= distanceY;
                    CurrentPosition.X += (distanceX + randomNess);
                    
                    break;
                case Direction.Up:
                    CurrentPosition.Y -= distanceY;
                    CurrentPosition.X += randomNess;
                    break;
                case Direction.UpLeft:
                    CurrentPosition.Y -= distanceY;
                    CurrentPosition.X -= (distanceX + randomNess);
                    
                    break;
                case Direction.Left:
                    CurrentPosition.Y += randomNess;
                    CurrentPosition.X -= distanceX;
                    
                    break;
                case Direction.DownLeft:
                    CurrentPosition.Y += distanceY;
                    CurrentPosition.X -= (distanceX + randomNess);
                    
                    break;
            }
            //End of Switch

            base.UpdateFrame(gameTime);

        } //End of UpdateFrame
    }
}
