using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// A character of the character selector. The select screens draw the
    /// character from CharSelectStrip at X = 180 * CharType.
    /// </summary>
    public class CharMenuEntry : MenuEntry
    {
        #region Fields

        WELSALORCharacterType charType;
        bool unlocked;
        int playerNumber;

        #endregion

        #region Properties

        public WELSALORCharacterType CharType
        {
            get { return charType; }
        }

        public bool Unlocked
        {
            get { return unlocked; }
            set { unlocked = value; }
        }

        /// <summary>
        /// The player (0-3) whose selector holds the entry.
        /// </summary>
        public int PlayerNumber
        {
            get { return playerNumber; }
            set { playerNumber = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// The menu text is the enum value's name, so renaming a WELSALORCharacterType value
        /// changes the label shown.
        /// </summary>
        public CharMenuEntry(WELSALORCharacterType charType)
            : base(charType.ToString())
        {
            this.charType = charType;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the character's name under its card.
        /// </summary>
        public void Draw(MenuScreen screen, bool isSelected, GameTime gameTime, Color color)
        {
            // The name is drawn 30 pixels right of and 230 below the entry's Position, so moving
            // or resizing the card means moving this offset too.
            screen.ScreenManager.SpriteBatch.DrawString(Fonts.Griffon18, Text, Position + new Vector2(30, 230), color);
        }

        #endregion
    }
}
