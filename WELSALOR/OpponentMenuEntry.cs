using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// An opponent and its arena in the opponent selector: its thumbnail,
    /// framed when selected and covered when locked.
    /// </summary>
    public class OpponentMenuEntry : MenuEntry
    {
        #region Fields

        int charType;
        /// <summary>
        /// Starts false, so an entry draws with the locked cover until Unlocked is set.
        /// </summary>
        bool unlocked;

        #endregion

        #region Properties

        /// <summary>
        /// The WELSALORCharacterType of the opponent (its arena has the same number).
        /// </summary>
        public int CharType
        {
            get { return charType; }
        }

        public bool Unlocked
        {
            get { return unlocked; }
            set { unlocked = value; }
        }

        #endregion

        #region Initialization

        public OpponentMenuEntry(int charType, string text)
            : base(text)
        {
            this.charType = charType;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the thumbnail, the selection frame over it when selected,
        /// and the locked cover when locked.
        /// </summary>
        public void Draw(MenuScreen screen, bool isSelected, GameTime gameTime, Texture2D lockedTexture)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;

            // Drawn in this order so the selection frame sits above the locked cover and still
            // shows on a locked entry.
            spriteBatch.Draw(Texture, Position, Color.White);
            if (!unlocked)
                spriteBatch.Draw(lockedTexture, Position, Color.White);
            if (isSelected)
                spriteBatch.Draw(SelectedTexture, Position, Color.White);
        }

        #endregion
    }
}
