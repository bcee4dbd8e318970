/*
 * Holds the row of seven opponent thumbnails, one per character type, along with the chosen index
 * and a shared locked texture. The constructor creates the entries in a fixed order, and
 * LoadContent must follow because it loads their textures and then places them using those
 * textures' widths. SelectedOpponent is simply stored and returned here.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    class OpponentSelector
    {
        #region Variables

        /// <summary>
        /// The order of the Add calls in the constructor (Alien, Cyborg, Elf, Mage, Monkey, Ninja,
        /// NJDevil) fixes the indices that SelectedOpponent refers to.
        /// </summary>
        private List<OpponentMenuEntry> oppMenuEntries = new List<OpponentMenuEntry>();

        private OpponentMenuEntry AlienMenuEntry, CyborgMenuEntry, ElfMenuEntry, NinjaMenuEntry, NjDevilMenuEntry, MageMenuEntry, MonkeyMenuEntry;
        private Texture2D lockedTexture, selectedTexture;
        private Vector2 startPosition;

        /// <summary>
        /// Index into oppMenuEntries; the setter does no range check.
        /// </summary>
        private int selectedOpponent = 0;

        #endregion

        public OpponentSelector(Vector2 position)
        {
            startPosition = position;

            // Every entry gets this X and a Y of 0 for now; LoadContent overwrites all the
            // positions once the textures are known.
            float titleSafeLeft = GraphicsData.VPort.TitleSafeArea.Left;
            // The entry is identified by the character type cast to int and carries no text.
            AlienMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Alien, "");
            AlienMenuEntry.Font = Fonts.MenuFont;
            AlienMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(AlienMenuEntry);

            CyborgMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Cyborg, "");
            CyborgMenuEntry.Font = Fonts.MenuFont;
            CyborgMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(CyborgMenuEntry);

            ElfMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Elf, "");
            ElfMenuEntry.Font = Fonts.MenuFont;
            ElfMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(ElfMenuEntry);

            MageMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Mage, "");
            MageMenuEntry.Font = Fonts.MenuFont;
            MageMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(MageMenuEntry);

            MonkeyMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Monkey, "");
            MonkeyMenuEntry.Font = Fonts.MenuFont;
            MonkeyMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(MonkeyMenuEntry);

            NinjaMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.Ninja, "");
            NinjaMenuEntry.Font = Fonts.MenuFont;
            NinjaMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(NinjaMenuEntry);

            NjDevilMenuEntry = new OpponentMenuEntry((int)WELSALORCharacterType.NJDevil, "");
            NjDevilMenuEntry.Font = Fonts.MenuFont;
            NjDevilMenuEntry.Position = new Vector2(titleSafeLeft, 0);
            oppMenuEntries.Add(NjDevilMenuEntry);
        }

        public void LoadContent(ContentManager c)
        {
            AlienMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\AlienMapThumb");
            CyborgMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\CyborgMapThumb");
            ElfMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\ElfMapThumb");
            MageMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\MageMapThumb");
            MonkeyMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\MonkeyMapThumb");
            NinjaMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\NinjaMapThumb");
            NjDevilMenuEntry.Texture = c.Load<Texture2D>("GUI\\OpponentSelect\\NJDevilMapThumb");
            selectedTexture = c.Load<Texture2D>("GUI\\OpponentSelect\\OpponentSelected");
            lockedTexture = c.Load<Texture2D>("GUI\\OpponentSelect\\Locked");
            // All seven entries share one highlight texture, whose width also drives the layout
            // below.
            AlienMenuEntry.SelectedTexture = selectedTexture;
            CyborgMenuEntry.SelectedTexture = selectedTexture;
            ElfMenuEntry.SelectedTexture = selectedTexture;
            MageMenuEntry.SelectedTexture = selectedTexture;
            MonkeyMenuEntry.SelectedTexture = selectedTexture;
            NinjaMenuEntry.SelectedTexture = selectedTexture;
            NjDevilMenuEntry.SelectedTexture = selectedTexture;

            // For 7 entries and a highlight texture 100 wide this gives 7 * 100 - 5 = 695.
            int totalWidth = oppMenuEntries.Count * selectedTexture.Width - 5;
            for (int i = 0; i < oppMenuEntries.Count; i++)
            {
                // Entries are placed from the right end leftwards: the last one (i = 6) sits at
                // start.X + totalWidth, and each earlier one is shifted left by its own thumbnail
                // width plus 10. With 90-wide thumbnails and totalWidth 695, entry 0 lands at
                // start.X + 695 - 100 * 6 = start.X + 95. This must run after the textures are
                // assigned, because it reads Texture.Width.
                oppMenuEntries[i].Position = new Vector2(startPosition.X + totalWidth - ((oppMenuEntries[i].Texture.Width + 10) * (oppMenuEntries.Count - 1 - i)), startPosition.Y);
            }
        }

        #region Accessors

        public List<OpponentMenuEntry> OpponentMenuEntries
        {
            get { return oppMenuEntries; }
        }

        public int SelectedOpponent
        {
            get { return selectedOpponent; }
            set { selectedOpponent = value; }
        }

        /// <summary>
        /// Stays null until LoadContent has run.
        /// </summary>
        public Texture2D LockedTexture
        {
            get { return lockedTexture; }
        }

        #endregion
    }
}
