/*
 * A serializable record of per-character defeat flags, a list of SlashScoreEntry scores, a title
 * and a gamer tag, with an empty constructor.
 */
using System;
using System.Collections.Generic;

namespace welsalor
{
    [Serializable]
    public class SaveGameSlot
    {
        public bool alien_defeated;
        public bool cyborg_defeated;
        public bool elf_defeated;
        public bool mage_defeated;
        public bool monkey_defeated;
        public bool ninja_defeated;
        public bool njdevil_defeated;
        public List<SlashScoreEntry> scores;
        public string title;
        public string gamerTag;

        public SaveGameSlot()
        {
        }
    }
}
