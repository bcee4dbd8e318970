using System;

namespace welsalor
{
    /// <summary>
    /// One slash mode high score in the save game slot.
    /// </summary>
    [Serializable]
    public class SlashScoreEntry
    {
        public string name;
        public int score;

        /// <summary>
        /// An empty constructor lets a serializer create the entry before it fills the fields.
        /// </summary>
        public SlashScoreEntry()
        {
        }

        public SlashScoreEntry(string gamertag, int score)
        {
            name = gamertag;
            this.score = score;
        }
    }
}
