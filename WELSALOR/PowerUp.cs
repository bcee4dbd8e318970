using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// A power-up a slayer drops in slash mode (the mana banana). It lies on
    /// the map, pulses with its effect and expires after its duration;
    /// SlayerManager updates it and a player's CollisionManager picks it up.
    /// </summary>
    public class PowerUp
    {
        #region Fields

        public PowerUpType Type;
        public Vector2 Position;
        public Texture2D Texture;
        public Rectangle HitRectangle;
        public Effect PowerUpEffect;
        public bool PowerUpActive = true;

        /// <summary>
        /// Time on the map and time before it expires, in milliseconds.
        /// </summary>
        public float Elapsed = 0;
        /// <summary>
        /// Defaults to 10000 ms, so a power-up lasts ten seconds unless its creator changes it.
        /// </summary>
        public float Duration = 10000;

        /// <summary>
        /// The pulse: Intensity goes up to max, then down to min.
        /// </summary>
        public float Intensity = 1.0f;
        /// <summary>
        /// Intensity starts at 1.0, inside the 0.8 to 1.8 range, and rises first because wayUp
        /// starts true.
        /// </summary>
        public float max = 1.8f;
        public float min = 0.8f;
        public bool wayUp = true;

        private Vector2 screenPosition;

        #endregion

        #region Initialization

        public PowerUp(Vector2 position, Texture2D texture, Rectangle hitRectangle, PowerUpType type, Effect effect)
        {
            Position = position;
            Texture = texture;
            HitRectangle = hitRectangle;
            Type = type;
            PowerUpEffect = effect;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kept apart from Position, which the constructor sets; this stays zero until someone
        /// assigns it.
        /// </summary>
        public Vector2 ScreenPosition
        {
            get { return screenPosition; }
            set { screenPosition = value; }
        }

        #endregion
    }
}
