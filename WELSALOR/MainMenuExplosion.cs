/*
 * Plays a four-frame explosion from a horizontal strip of 400-pixel frames for the main menu.
 * UpdateFrame adds elapsed time and moves forward at most one frame per call once 40 units have
 * built up. It raises HasExploded when the strip wraps back to frame 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class MainMenuExplosion
    {
        private Texture2D explosion;
        private Rectangle displayRect;
        
        //Numbers used for the explosion animation
        private float TimePerFrame = 40;
        private float TotalElapsed = 0;
        
        private bool hasExploded = false;
        int totalFrames = 4;
        int Frame = 0;

        public MainMenuExplosion()
        {
            displayRect = new Rectangle(0, 0, 400, 400);
        }
        
        
        public void LoadContent(ContentManager c)
        {
            explosion = c.Load<Texture2D>(@"GUI\Sprites\menu-explosion");
        }

        public void UpdateFrame(float elapsed)
        {
            
            // Subtracting TimePerFrame instead of resetting keeps the leftover time; for example,
            // 16 per call reaches 48 on the third call, shows frame 1, and carries 8 forward.
            TotalElapsed += elapsed;
            if (TotalElapsed > TimePerFrame)
            {
                Frame++;
                // Checked before the modulo, so the flag is set at the moment frame 4 wraps to 0.
                // The animation then keeps looping unless the caller stops updating it.
                if (Frame == totalFrames)
                    this.hasExploded = true;
                Frame %= (totalFrames);
                TotalElapsed -= TimePerFrame;

                displayRect.X = displayRect.Width * Frame;
            }
        }

        public Texture2D ExplosionTexture
        {
            get { return explosion; }
        }
        public Rectangle DisplayRect
        {
            get { return displayRect; }
        }

        public bool HasExploded
        {
            get { return hasExploded; }
            set { hasExploded = value; }
        }

    }
}
