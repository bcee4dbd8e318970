/*
 * Holds the game's sprite fonts as static fields and lays out text with them. LoadContent fills
 * every field from the Fonts folder of the given content manager, and the fields stay null until
 * it runs. DrawCenteredText measures the string and shifts it back by half its size.
 * BreakTextIntoLines wraps words greedily up to a character limit and a line count.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// The game's fonts, and helpers to lay out text with them.
    /// </summary>
    public static class Fonts
    {
        #region Fonts

        public static SpriteFont MenuFont;
        public static SpriteFont Griffon12;
        public static SpriteFont Griffon14;
        public static SpriteFont Griffon18;
        public static SpriteFont Griffon26;
        public static SpriteFont Griffon48;
        public static SpriteFont HeaderFont;
        public static SpriteFont ButtonNamesFont;

        #endregion

        #region Initialization

        public static void LoadContent(ContentManager content)
        {
            MenuFont = content.Load<SpriteFont>("Fonts\\MenuFont");
            Griffon12 = content.Load<SpriteFont>("Fonts\\Griffon12");
            Griffon14 = content.Load<SpriteFont>("Fonts\\Griffon14");
            Griffon18 = content.Load<SpriteFont>("Fonts\\Griffon18");
            Griffon26 = content.Load<SpriteFont>("Fonts\\Griffon26");
            Griffon48 = content.Load<SpriteFont>("Fonts\\Griffon48");
            HeaderFont = content.Load<SpriteFont>("Fonts\\HeaderFont");
            ButtonNamesFont = content.Load<SpriteFont>("Fonts\\ButtonNamesFont");
        }

        #endregion

        #region Text Helpers

        /// <summary>
        /// Draws text centred on a position.
        /// </summary>
        public static void DrawCenteredText(SpriteBatch spriteBatch, SpriteFont font,
            string text, Vector2 position, Color color)
        {
            Vector2 textSize = font.MeasureString(text);

            // Example: text measured 101 by 20 at (300, 200) lands at (249, 190), since 249.5 is
            // truncated to a whole pixel.
            spriteBatch.DrawString(font, text, new Vector2((int)(position.X - textSize.X / 2),
                (int)(position.Y - textSize.Y / 2)), color);
        }

        /// <summary>
        /// Breaks text at spaces into lines of at most charactersPerLine
        /// characters; the last of the given number of lines keeps the rest.
        /// </summary>
        public static string BreakTextIntoLines(string text, int charactersPerLine, int lines)
        {
            // Splitting on single spaces means two spaces in a row yield an empty word that still
            // costs one space; empty text gives an empty result.
            string[] words = text.Split(' ');
            StringBuilder result = new StringBuilder(words[0]);
            int lineLength = words[0].Length;
            int lineCount = 1;

            for (int i = 1; i < words.Length; i++)
            {
                if (lineLength + 1 + words[i].Length > charactersPerLine && lineCount < lines)
                {
                    result.Append('\n');
                    // The new line starts at zero, so the break itself counts toward neither line.
                    lineLength = 0;
                    lineCount++;
                }
                else
                {
                    result.Append(' ');
                    lineLength++;
                }
                result.Append(words[i]);
                lineLength += words[i].Length;
            }

            return result.ToString();
        }

        #endregion
    }
}
