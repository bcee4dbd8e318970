/*
 * Base for per-map animation layers. It holds the map offsets, an info text color and an opacity
 * color, and declares empty virtual hooks for loading, updating, drawing and music that a map
 * subclass overrides as needed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace welsalor
{
    public class BattleMapAnimation
    {
        #region Field region
        /// <summary>
        /// Stored for subclasses and callers; nothing in this class reads it.
        /// </summary>
        int yOffset = 0;
        Color infoDrawColor = Color.Wheat;
        Vector2 offset;
        Vector2 battleMapOffset;

        #region Opacity
        /// <summary>
        /// XNA reads float components in the 0–1 range and clamps them, so this starts as opaque
        /// white.
        /// </summary>
        Color opacityColor = new Color(255f, 255f, 255f, 1f);
        #endregion

        #endregion Field region

        #region Constructor region

        public BattleMapAnimation()
        {
        }

        #endregion Constructor region

        #region Battle Groups

        #region Properties

        /// <summary>
        /// Gets/sets the yOffset
        /// </summary>
        public int YOffset
        {
            get { return yOffset; }
            set { yOffset = value; }
        }

        #region Offset
        public Vector2 Offset
        {
            get { return offset; }
            set
            {
                offset = value;
            }
        }

        /// <summary>
        /// Writes the field's component in place, which works because offset is a field and not a
        /// property returning a copy.
        /// </summary>
        public float OffsetY
        {
            get { return offset.Y; }
            set
            {
                offset.Y = value;
            }
        }

        public float OffsetX
        {
            get { return offset.X; }
            set
            {
                offset.X = value;
            }
        }

        #endregion

        public Vector2 BattleMapOffset
        {
            get { return battleMapOffset; }
            set { battleMapOffset = value; }
        }

        public Color InfoDrawColor
        {
            get { return infoDrawColor; }
            set { infoDrawColor = value; }
        }
        /// <summary>
        /// Read-only; changed through setOpacityColor.
        /// </summary>
        public Color OpacityColor
        {
            get { return opacityColor; }
        }
        #endregion

        /// <summary>
        /// Set a new opacity color.
        /// </summary>
        /// <param name="opacity"></param>
        public void setOpacityColor(byte opacity)
        {
            // Changes only alpha; the color channels stay as they were.
            opacityColor.A = opacity;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each hook does nothing by default, so a subclass overrides only the stages it uses.
        /// </summary>
        public virtual void DrawBackgroundAnimation(SpriteBatch spriteBatch) { }
        public virtual void DrawForegroundAnimation(SpriteBatch spriteBatch) { }
        public virtual void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset) { }
        public virtual void LoadContent(ContentManager content) { }
        public virtual void UnloadContent() { }
        public virtual void PlayMapMusic() { }
        #endregion
    }
}
