/*
 * A seeded projectile that appears on a ring around its owner, steers toward the alive opponent
 * nearest it vertically, jitters in one of eight random directions with a sine wobble, and
 * deactivates after a random lifetime. The constructor draws the spawn angle, first direction,
 * lifetime and aim offset from one Random built from the seed, and UpdateFrame keeps drawing from
 * that same Random, so one seed always repeats the same run of random choices. Each UpdateFrame
 * moves the saucer, syncs the collision box, steps a four-frame animation and then calls the base
 * Projectile update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace welsalor
{
    class AlienSaucer : Projectile
    {
        //Fields
        private Random randomEffect; 
        /// <summary>
        /// Index from 0 to 7, cast to Direction and redrawn on every update.
        /// </summary>
        private int randomNess;
        private int timeDuration;
        /// <summary>
        /// Whole number from 0 to 23 passed straight to Math.Cos and Math.Sin, which read it as
        /// radians.
        /// </summary>
        private int radian = 0;
        /// <summary>
        /// Radius in pixels of the spawn ring around the player.
        /// </summary>
        private int unitCircleLength = 100;
        /// <summary>
        /// Vertical aim offset from -10 to 9 added to the target's hit-area centre, so saucers with
        /// different seeds aim at slightly different heights.
        /// </summary>
        private float centerRandom;
        /// <summary>
        /// Per-update seek steps toward the target, larger on X than on Y.
        /// </summary>
        private float seekX = 1.9f;
        private float seekY = 1.4f;
        /// <summary>
        /// Milliseconds alive, compared with Duration to end the projectile.
        /// </summary>
        private float ElapsedTime = 0;
        List<Player> oppList = new List<Player>();
        /// <summary>
        /// Seek target; it starts at (2000, 1200) and keeps its last value on any update that finds
        /// no alive opponent.
        /// </summary>
        Vector2 closestPlayerPos = new Vector2(2000, 1200);
        int frameCount = 0;
        /// <summary>
        /// Sine input for the wobble, advanced by 0.3 on every update whatever the direction.
        /// </summary>
        float wavePhase = 0.0f;
        /// <summary>
        /// Counts updates between animation frames.
        /// </summary>
        int frameDelay = 0;

        //Constructor
        public AlienSaucer(Player pRef,int seed)
        {
            oppList = pRef.Opponents;
            AudioManager.PlayCue("AlienShips");
            randomEffect = new Random(seed);
            radian = randomEffect.Next(0,24);
            randomNess = randomEffect.Next(0,8);
            // Lifetime of 5000 to 10999 milliseconds.
            timeDuration = randomEffect.Next(5000,11000);
            PlayerRef = pRef;
            Duration = timeDuration;
            IsActive = true;
            StunFactor = pRef.PlayerData.Special3StunFactor;
            originationPoint = new Vector2[8];
            Damage = pRef.PlayerData.Special3Damage;
            DisplayRect = new Rectangle(0, 0, 40, 20);
            CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
            CurrentDirection = (Direction)randomNess;
            CollisionArea = new Rectangle(0, 0, 40, 20);
            ProjectileTexture = pRef.PlayerAnimation.Projectile3;
            KnockBackFactor = pRef.PlayerData.Special3KnockBackFactor;
            centerRandom = randomEffect.Next(-10, 10);
            //originationPoints
            originationPoint[0] = new Vector2(90, 165);
            // Replaces the position set above with a point on the ring, shifted by (70, 133); for
            // radian 0, X becomes player X + 100 + 70 = player X + 170 and Y becomes player Y +
            // 133.
            CurrentPosition.X = pRef.PlayerAnimation.PlayerPosition.X + (float)((unitCircleLength) * Math.Cos(radian) + 70);
            CurrentPosition.Y = pRef.PlayerAnimation.PlayerPosition.Y + (float)((unitCircleLength) * Math.Sin(radian) + 133);
        }

        public override void UpdateFrame(GameTime gameTime)
        {
            // Adds only the milliseconds component of the elapsed time.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            // Reset on each update, so an opponent more than 2000 pixels away vertically is never
            // chosen.
            float closestDistanceY = 2000;
            // In Slayer games there is no seeking, only the random drift below.
            if (!(GameProperties.gameType == GameType.Slayer))
            {
                foreach (Player opponent in oppList)
                {
                    if (opponent.ActiveState == ActiveState.Alive)
                    {
                        // Strict less-than keeps the earlier opponent in the list on a tie.
                        if (Math.Abs(opponent.PlayerAnimation.PlayerPosition.Y - CurrentPosition.Y) < closestDistanceY)
                        {
                            closestDistanceY = Math.Abs(opponent.PlayerAnimation.PlayerPosition.Y - CurrentPosition.Y);
                            closestPlayerPos = opponent.PlayerAnimation.PlayerPosition + new Vector2(opponent.CollisionManager.HitAreaOffset.X + (opponent.CollisionManager.HitArea.Width / 2), opponent.CollisionManager.HitAreaOffset.Y + (opponent.CollisionManager.HitArea.Height / 2) + centerRandom);
                        }
                    }
                }
                // An equal coordinate takes the else branch and steps in the negative direction.
                if (closestPlayerPos.X > CurrentPosition.X)
                        CurrentPosition.X += seekX;
                    else
                        CurrentPosition.X -= seekX;
                if (closestPlayerPos.Y > CurrentPosition.Y)
                        CurrentPosition.Y += seekY;
                    else
                        CurrentPosition.Y -= seekY;
            }
            // The rest of this update still runs after the saucer deactivates.
            if (ElapsedTime > Duration) IsActive = false;
            randomNess = randomEffect.Next(0, 8);
            CurrentDirection = (Direction)randomNess;
            // Uses ScreenPosition from before this update's movement below.
            CollisionArea.X = (int)ScreenPosition.X;
            CollisionArea.Y = (int)ScreenPosition.Y;

            //Animation
            if (frameCount > 3) frameCount = 0;
            // frameDelay reaches 8 on the ninth call and then every eighth, advancing
            // DisplayRect.X through 0, 40, 80 and 120.
            if (frameDelay > 7)
            {
                DisplayRect.X = 40 * frameCount;
                frameDelay = 0;
                frameCount++;
            }
            frameDelay++;
            // The wobble is truncated to an int, so a sine offset of 2.7 moves 2 pixels and small
            // offsets move nothing.
            switch (currentDirection) { 
                case Direction.Down:
                CurrentPosition.Y += 2;
                CurrentPosition.X += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.DownRight:
                CurrentPosition.X += 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.Right:
                CurrentPosition.X += 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.UpRight:
                CurrentPosition.X += 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.Up:
                CurrentPosition.Y -= 2;
                CurrentPosition.X += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.UpLeft:
                CurrentPosition.X -= 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.Left:
                CurrentPosition.X -= 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            case Direction.DownLeft:
                CurrentPosition.X -= 2;
                CurrentPosition.Y += (int)(3 * Math.Sin((double)wavePhase));
                wavePhase += 0.3f;
                break;
            }
            // Runs after all movement so the base update sees this frame's position.
            base.UpdateFrame(gameTime);
        }
    }
}
