using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// One entry of a menu: a button texture with its text on it.
    /// </summary>
    public class MenuEntry
    {
        #region Fields

        string text;
        SpriteFont font;
        Vector2 position;
        Texture2D texture;
        Texture2D selectedTexture;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Selected;

        #endregion

        #region Properties

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public SpriteFont Font
        {
            get { return font; }
            set { font = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// The texture drawn while the entry is selected.
        /// </summary>
        public Texture2D SelectedTexture
        {
            get { return selectedTexture; }
            set { selectedTexture = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Only the text is set here. Font, position and both textures must be assigned before
        /// Draw.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the Selected event.
        /// </summary>
        public void OnSelectEntry()
        {
            // With no subscribers, selecting the entry does nothing.
            if (Selected != null)
                Selected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the entry's texture, the selected one when selected, with
        /// its text centred on it.
        /// </summary>
        public void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
            // The texture used also sets the text centre. For example, a 200x60 texture at (500,
            // 300) centres the text at (600, 330).
            Texture2D drawTexture = isSelected ? selectedTexture : texture;

            spriteBatch.Draw(drawTexture, position, Color.White);
            Fonts.DrawCenteredText(spriteBatch, font, text, position +
                new Vector2(drawTexture.Width / 2, drawTexture.Height / 2), Color.White);
        }

        #endregion
    }
}
