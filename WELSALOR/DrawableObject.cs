using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// One thing SpriteManager draws in a battle: a player, a projectile,
    /// a defense or a shadow, with what SpriteBatch.Draw needs.
    /// </summary>
    public class DrawableObject
    {
        #region Fields

        public DrawType DrawType;
        public object ObjectRef;
        public Effect Effect;
        public Texture2D Texture;
        public Vector2 Position;
        public Rectangle DisplayRect;
        public Color Color = Color.White;
        public float Rotation;
        public Vector2 Origin;
        /// <summary>
        /// Scale 1 and white Color draw the texture unchanged when left unset.
        /// </summary>
        public float Scale = 1;
        public float Z_Index;

        #endregion
    }
}
