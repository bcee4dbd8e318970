/*
 * A wavy laser shot fired as a player's first special. The constructor copies damage, stun,
 * texture and facing from the Player. It places the shot at the player's position plus a
 * per-direction muzzle offset and picks a random drift and wave phase. Each UpdateFrame moves the
 * collision box to the screen position, steps a four-frame sprite loop and pushes the shot along
 * its direction with a sine wobble. It then hands off to the base Projectile update.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor;

internal class AlienLaser : Projectile
{
    /// <summary>
    /// Per-shot drift in -3..2, since Next's upper bound is exclusive. It is added every update
    /// across the line of travel, or to the Y speed on diagonals.
    /// </summary>
    private int randomNess;
    private Random randomEffect = new Random();
    private int frameCount = 0;
    /// <summary>
    /// Angle in radians fed to Math.Sin. It grows by 0.3 each update, so the wobble repeats about
    /// every 21 updates (2π / 0.3 ≈ 20.9).
    /// </summary>
    private float wavePhase = 0;
    private int frameDelay = 0;

    public AlienLaser(Player pRef)
    {
        randomNess = randomEffect.Next(-3, 3);
        PlayerRef = pRef;
        IsActive = true;
        StunFactor = pRef.PlayerData.Special1StunFactor;
        // Eight muzzle offsets, one per direction value 0..7. The facing cast to int indexes this
        // table, so the direction must stay in that range.
        originationPoint = new Vector2[8];
        Damage = pRef.PlayerData.Special1Damage;
        DisplayRect = new Rectangle(0, 0, 20, 20);
        CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
        CurrentDirection = pRef.PlayerAnimation.CurrentDirection;
        CollisionArea = new Rectangle(0, 0, 20, 20);
        ProjectileTexture = pRef.PlayerAnimation.Projectile1;
        originationPoint[0] = new Vector2(72, 109);
        originationPoint[1] = new Vector2(107, 99);
        originationPoint[2] = new Vector2(120, 70);
        originationPoint[3] = new Vector2(98, 52);
        originationPoint[4] = new Vector2(76, 44);
        originationPoint[5] = new Vector2(47, 50);
        originationPoint[6] = new Vector2(20, 71);
        originationPoint[7] = new Vector2(39, 96);

        CurrentPosition.X += originationPoint[(int)currentDirection].X;
        CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
        // Selects the sprite-sheet row for the shooter's team, 20 pixels per row.
        DisplayRect.Y = 20*(int)pRef.Team;
        // Whole-number start phase 0..5, so shots fired together do not wobble in step.
        wavePhase = randomEffect.Next(0, 6);

        AudioManager.PlayCue("AlienLaser");
    }

    public override void UpdateFrame(GameTime gameTime)
    {
        CollisionArea.X = (int)ScreenPosition.X;
        CollisionArea.Y = (int)ScreenPosition.Y;

        if (frameCount > 3)
            frameCount = 0;

        // The frame advances only once the delay passes 7. The first change comes on the ninth
        // update and later ones every eighth, cycling DisplayRect.X through 0, 20, 40 and 60.
        if (frameDelay > 7)
        {
            DisplayRect.X = 20 * frameCount;
            frameDelay = 0;
            frameCount++;
        }
        frameDelay++;
        
        switch (currentDirection)
        {
            case Direction.Down:
            CurrentPosition.Y += 7f;
            CurrentPosition.X += randomNess;
            // The sine term is added to the position each update rather than set as an offset, so
            // it acts as a swaying sideways speed of up to 10 pixels. The int cast truncates:
            // sin(0.3)·10 = 2.95 becomes 2.
            CurrentPosition.X += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.DownRight:
            CurrentPosition.X += 7f;
            // Diagonals keep 7 on X but use 7 + drift on Y, so drift -3 gives a 7-by-4 step that
            // bends the angle per shot.
            CurrentPosition.Y += 7 + randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.Right:
            CurrentPosition.X += 7f;
            CurrentPosition.Y += randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.UpRight:
            CurrentPosition.X += 7f;
            CurrentPosition.Y -= 7 + randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.Up:
            CurrentPosition.Y -= 7f;
            CurrentPosition.X += randomNess;
            CurrentPosition.X += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.UpLeft:
            CurrentPosition.X -= 7f;
            CurrentPosition.Y -= 7 + randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.Left:
            CurrentPosition.X -= 7f;
            CurrentPosition.Y += randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;

            case Direction.DownLeft:
            CurrentPosition.X -= 7f;
            CurrentPosition.Y += 7 + randomNess;
            CurrentPosition.Y += (int)(10 * (Math.Sin(wavePhase)));
            wavePhase += 0.3f;
            break;
        }
        base.UpdateFrame(gameTime);
    }
}
