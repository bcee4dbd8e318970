/*
 * Desert battle-map effect. LoadContent scatters 100 dust sprites with random positions and
 * scales. UpdateMapAnimation drifts them down-left and respawns any that leave the vertical range.
 * DrawForegroundAnimation draws them shifted by the map offset saved in the last update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace welsalor;

internal class DesertMapAnimation : BattleMapAnimation
{
    private Random random = new Random();

    private float dustInc = 1.8f;

    /// <summary>
    /// Static so the array field initializers below can use it.
    /// </summary>
    private static int dustCount = 100;

    private Texture2D desertDust;

    private Vector2[] dustPosition = new Vector2[dustCount];

    private float[] dustScale = new float[dustCount];

    public override void LoadContent(ContentManager content)
    {
        desertDust = content.Load<Texture2D>("Maps\\SlayerMapTextures\\DesertDust");
        InfoDrawColor = new Color(byte.MaxValue, byte.MaxValue, 186);
        for (int i = 0; i < dustCount; i++)
        {
            // Initial spread: X 100..2399, Y 0..1099.
            dustPosition[i] = new Vector2(random.Next(100, 2400), random.Next(0, 1100));
            // Scale 1.50..4.49, from whole numbers 150..449 divided by 100.
            dustScale[i] = (float)random.Next(150, 450) / 100f;
        }
    }

    public override void DrawBackgroundAnimation(SpriteBatch spriteBatch)
    {
    }

    public override void DrawForegroundAnimation(SpriteBatch spriteBatch)
    {
        for (int i = 0; i < dustCount; i++)
        {
            spriteBatch.Draw(desertDust, dustPosition[i] + BattleMapOffset, null, Color.White, 0f, Vector2.Zero, dustScale[i], SpriteEffects.None, 0f);
        }
    }

    public override void UpdateMapAnimation(GameTime gameTime, Vector2 battleMapOffset)
    {
        BattleMapOffset = battleMapOffset;
        for (int i = 0; i < dustCount; i++)
        {
            // Each update moves the dust 1.8 left and 1.8 down.
            dustPosition[i].X -= dustInc;
            dustPosition[i].Y += dustInc;
            // Respawned dust starts near the top, at Y -50..299, with a new X.
            if (dustPosition[i].Y > 1280f || dustPosition[i].Y < -100f)
            {
                dustPosition[i].X = random.Next(100, 2400);
                dustPosition[i].Y = random.Next(-50, 300);
            }
        }
    }

    public override void PlayMapMusic()
    {
        AudioManager.PlayMusic("NinjaLevel");
    }
}
