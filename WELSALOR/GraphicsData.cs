/*
 * Static screen metrics shared across the game. Initialize must be called with the graphics device
 * before VPort or ScreenCenterPoint are read, or they return default values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    public static class GraphicsData
    {
        static Viewport viewport;
        static Vector2 centerpoint;
        static Vector2 fireballPos;
        public static void Initialize(GraphicsDevice gd)
        {
            viewport = gd.Viewport;
            // Integer division happens before conversion, so a 1280 by 720 viewport gives (640,
            // 360).
            centerpoint = new Vector2(viewport.Width / 2, viewport.Height / 2); ;
            fireballPos = centerpoint;
        }
        public static Viewport VPort
        {
            get { return viewport; }
        }
        public static Vector2 ScreenCenterPoint
        {
            get
            {
                return centerpoint;
            }
        }
        /// <summary>
        /// Fixed size, not taken from the viewport.
        /// </summary>
        public static Rectangle ScreenSize = new Rectangle(0, 0, 1280, 720);
        public const int TileSize = BattleMap.TileSize;
    }
}
