using System.Collections.Generic;

namespace welsalor
{
    /// <summary>
    /// The characters a player may choose: one entry per WELSALORCharacterType,
    /// in the order of CharSelectStrip.
    /// </summary>
    public class CharacterSelector
    {
        #region Variables

        private List<CharMenuEntry> charMenuEntries = new List<CharMenuEntry>();

        #endregion

        public CharacterSelector()
        {
            // Steps the enum by value from Alien to NJDevil, so every type must lie between these
            // two with consecutive values, or entries are missed or undefined.
            for (WELSALORCharacterType charType = WELSALORCharacterType.Alien; charType <= WELSALORCharacterType.NJDevil; charType++)
                charMenuEntries.Add(new CharMenuEntry(charType));
        }

        #region Accessors

        public List<CharMenuEntry> CharMenuEntries
        {
            get { return charMenuEntries; }
        }

        #endregion
    }
}
