/*
 * Drives a timed shadow defense around the player. Each UpdateDefense moves the defense area and
 * the drawn image with the player, spins the image and fades it in steps. Once the accumulated
 * time reaches Duration, it calls the player's left-trigger action and resets its timers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class NinjaDefense : Defense
    {
        private Random random;
        private Vector2 displayOffset;
        private float ElapsedChange = 0;
        private float TimePerChange = 50;
        private bool shadowFadeDown = true;
        byte alphaIncShadow = 20;
        byte currentAlpha = 255;
        public NinjaDefense()
            : base()
        {
            Duration = 3000;
            TimeLeft = 0;
            Active = false;
            // The area starts off-screen at (-100, -100) until the first update places it relative
            // to the player.
            DefenseArea = new Rectangle(-100, -100, 78, 132);
            DefenseOffset = new Vector2(91, 89);
            displayOffset = new Vector2(130, 150);
            DisplayRect = new Rectangle(0, 0, 200, 200);
            // The origin sits at the centre of the 200×200 image, so the random rotation spins it
            // in place.
            Origin = new Vector2(100, 100);
            random = new Random();
        }

        public override void Initialize()
        {
            TimeLeft = Duration;
        }

        public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
        {
            defenseArea.X = (int)(player.PlayerAnimation.PlayerPosition.X + DefenseOffset.X + offset.X);
            defenseArea.Y = (int)(player.PlayerAnimation.PlayerPosition.Y + DefenseOffset.Y + offset.Y);
            TotalDurationElapsed += elapsed;
            ElapsedChange += elapsed;
            if (ElapsedChange > TimePerChange)
            {
                ElapsedChange = 0;
                // Picks a random angle from 0 to 6.27 radians, just under a full turn.
                Rotation = random.Next(0, 628) / 100f;
                if (shadowFadeDown)
                    currentAlpha -= alphaIncShadow;
                else currentAlpha += alphaIncShadow;
                // Alpha bounces between 40 and 235. From 255 it drops to 235, then steps down by
                // 20 until 35 is clamped to 40, then climbs until 240 is clamped to 235, so the
                // byte never wraps.
                if (currentAlpha <= alphaIncShadow * 2)
                {
                    shadowFadeDown = false;
                    currentAlpha = (byte)(alphaIncShadow * 2);
                }
                else if (currentAlpha >= 255 - alphaIncShadow)
                {
                    shadowFadeDown = true;
                    currentAlpha = (byte)(255 - alphaIncShadow);
                }
                setOpacityColor(currentAlpha);
            }
            TimeLeft -= elapsed;
            if (TotalDurationElapsed >= Duration)
            {
                player.PlayerControl.LeftTriggerPressed();
                TotalDurationElapsed = 0;
                TimeLeft = 0;
            }
            Position = player.PlayerAnimation.PlayerPosition + displayOffset;
            base.UpdateDefense(player, elapsed, offset);
        }
    }
}
