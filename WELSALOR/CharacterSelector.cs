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
            for (WELSALORCharacterType c = WELSALORCharacterType.Alien; c <= WELSALORCharacterType.NJDevil; c++)
                charMenuEntries.Add(new CharMenuEntry(c));
        }

        #region Accessors

        public List<CharMenuEntry> CharMenuEntries
        {
            get { return charMenuEntries; }
        }

        #endregion
    }
}
