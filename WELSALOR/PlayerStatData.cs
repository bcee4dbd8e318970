using System;

namespace welsalor
{
    /// <summary>
    /// Keeps track of a Player's values during the game.
    /// </summary>
    public class PlayerStatData
    {
        #region Data
        /// <summary>
        /// Sets the highest score, if necessary.
        /// </summary>
        bool newHighScore = false;

        /// <summary>
        /// The amount of total mana used.
        /// </summary>
        int manaUsed = 0;

        /// <summary>
        /// The amount of total shots fired.
        /// </summary>
        int shotsFired = 0;

        /// <summary>
        /// The amount of total hits made.
        /// </summary>
        int hits = 0;

        /// <summary>
        /// The amount of slashes during the game
        /// </summary>
        int slashScore = 0;
        #endregion

        #region Accessors
        /// <summary>
        /// Sets the highest score, if necessary.
        /// </summary>
        public bool NewHighScore
        {
            // Unlike the counters, this flag can still change after game over.
            get { return newHighScore; }
            set { newHighScore = value; }
        }

        /// <summary>
        /// The amount of total mana used.
        /// </summary>
        public int ManaUsed
        {
            get { return manaUsed; }
            set {
                // Writes are ignored once the game is over, so the stats shown for the ended game
                // stay fixed.
                if (GameProperties.gameState != ActiveGameState.GameOver)
                    manaUsed = value;
            }
        }

        /// <summary>
        /// The amount of total shots fired.
        /// </summary>
        public int ShotsFired
        {
            get { return shotsFired; }
            set {
                if (GameProperties.gameState != ActiveGameState.GameOver)
                    shotsFired = value;
            }
        }

        /// <summary>
        /// The amount of total hits made.
        /// </summary>
        public int Hits
        {
            get { return hits; }
            set {
                if (GameProperties.gameState != ActiveGameState.GameOver)
                    hits = value;
            }
        }

        /// <summary>
        /// Get the rating for a player foreach value.
        /// </summary>
        /// <returns></returns>
        public String getRating()
        {
            // Rating is mana used times hit ratio over 1000. For example, 5000 mana with 30 hits
            // from 40 shots gives 3.75. With no shots it returns "0" rather than a NaN or Infinity
            // from dividing by zero. "N2" uses the current culture's separators.
            return shotsFired > 0 ?
                (manaUsed * ((float)hits / (float)shotsFired) / 1000.0f).ToString("N2") : "0";
        }

        /// <summary>
        /// The amount of slashes
        /// </summary>
        public int SlashScore
        {
            get { return slashScore; }
            set {
                if (GameProperties.gameState != ActiveGameState.GameOver)
                    slashScore = value;
            }
        }
        #endregion
    }
}
