/*
 * Keeps the alien's defense on a timer. Initialize fills TimeLeft with Duration. Each
 * UpdateDefense call moves the defense area with the player, adds elapsed to a running total and
 * takes it from TimeLeft. Once the total reaches Duration, it calls the player control's
 * LeftTriggerPressed and zeroes both counters before the base update runs.
 */
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The alien's egg: the alien hides in it, heals and hurts who comes close.
    /// </summary>
    class AlienDefense : Defense
    {
        public AlienDefense()
        {
            Duration = 2500;
            TimeLeft = 0;
            Active = false;
            DefenseArea = new Rectangle(-100, -100, 60, 100);
            DefenseOffset = new Vector2(42, 38);
            DisplayRect = new Rectangle(0, 0, 141, 166);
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
            TimeLeft -= elapsed;
            // Example: with elapsed 16 on each call the total is 2496 after 156 calls and 2512 on
            // the 157th, the first at or past 2500, so that call ends the timer.
            if (TotalDurationElapsed >= Duration)
            {
                player.PlayerControl.LeftTriggerPressed();
                TotalDurationElapsed = 0;
                TimeLeft = 0;
            }
            Position = player.PlayerAnimation.PlayerPosition;
            base.UpdateDefense(player, elapsed, offset);
        }
    }
}
