/*
 * Runs a timed glow defense that follows the player. Each update moves the hit area onto the
 * player and brightens the shader's Intensity toward a cap. Once the summed elapsed time reaches
 * Duration, it hands the ending to the player's LeftTriggerPressed.
 */
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The monkey's rage: a glow that grows while the monkey heals and hurts who comes close.
    /// </summary>
    class MonkeyDefense : Defense
    {
        /// <summary>
        /// Starts at 0.2 and climbs 0.05 per update up to the 1.8 cap, which takes about 32
        /// updates; only the Intensity setter lowers it again.
        /// </summary>
        private float intensity = 0.2f;
        private float maxIntensity = 1.8f;
        private float intensityInc = 0.05f;

        public MonkeyDefense()
        {
            Duration = 2600;
            TimeLeft = 0;
            Active = false;
            DefenseArea = new Rectangle(-100, -100, 70, 90);
            DefenseOffset = new Vector2(60, 95);
            DisplayRect = new Rectangle(0, 0, 200, 200);
        }

        /// <summary>
        /// Intensity of the MonkeyDefenseEffect
        /// </summary>
        public float Intensity
        {
            set { intensity = value; }
        }

        public override void Initialize()
        {
            TimeLeft = Duration;
        }

        public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
        {
            defenseArea.X = (int)(player.PlayerAnimation.PlayerPosition.X + DefenseOffset.X + offset.X);
            defenseArea.Y = (int)(player.PlayerAnimation.PlayerPosition.Y + DefenseOffset.Y + offset.Y);

            if (intensity < maxIntensity)
                intensity += intensityInc;
            player.PlayerAnimation.DefenseEffect.Parameters["Intensity"].SetValue(intensity);

            DisplayRect = player.PlayerAnimation.DisplayRect;
            TotalDurationElapsed += elapsed;
            TimeLeft -= elapsed;
            // With Duration 2600, this fires on the first update whose summed elapsed reaches
            // 2600, then both time counters go back to zero.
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
