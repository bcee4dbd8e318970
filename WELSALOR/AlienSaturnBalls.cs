/*
 * A short-lived ball scattered from a player's first special. A seeded Random picks its color row,
 * lifetime, direction, drift and starting animation frame, so the same seed reproduces the same
 * ball. Initialize places it at a fixed offset from the player and draws upward-moving balls
 * behind. Each UpdateFrame throttles damage so a ball passing through a target only hurts again
 * after a pause. It then animates the ball, moves it a few pixels with drift, and deactivates it
 * once its lifetime count is exceeded.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor;

internal class AlienSaturnBalls : Projectile
{
    private Random randomEffect;
    private int randomInc = 0;
    private int ballColor = 0;
    private int frameCount = 0;
    private int ballMax = 0;
    private int updateCount = 0;
    private int frameDelay = 0;
    private int ballIncStraight = 4;
    private int ballIncDiag = 2;
    private int spaceForDamage = 7;
    private int damageCount = 0;

    public AlienSaturnBalls(Player pRef, int seed)
    {
        randomEffect = new Random(seed);
        ballColor = randomEffect.Next(0, 4);
        // Lifetime in updates, 20..39. The ball deactivates on the update after updateCount passes
        // it, so ballMax 20 gives 21 updates.
        ballMax = randomEffect.Next(20, 40);
        Initialize(pRef);
    }

    public void Initialize(Player pRef)
    {
        PlayerRef = pRef;
        IsActive = true;
        StunFactor = 0;
        KnockBackFactor = 0;
        originationPoint = new Vector2[8];
        // Starting damage. It is replaced by the player's Special1Damage once damageCount first
        // reaches 7.
        Damage = 2;
        DisplayRect = new Rectangle(0, 0, 10, 10);
        CurrentPosition = new Vector2(pRef.PlayerAnimation.PlayerPosition.X, pRef.PlayerAnimation.PlayerPosition.Y);
        CurrentDirection = (Direction)randomEffect.Next(0, 8);
        CollisionArea = new Rectangle(0, 0, 10, 10);
        ProjectileTexture = ((AlienPlayerAnimation)pRef.PlayerAnimation).SaturnBalls;
        // The ball survives hits, which is why UpdateFrame limits how often it deals damage.
        DestroyOnCollision = false;

        if (currentDirection == Direction.Up || currentDirection == Direction.UpRight || currentDirection == Direction.UpLeft)
            ProjDrawOrder = ProjectileDrawOrder.Behind;

        // Every direction shares the same start offset, so the lookup below always yields (75,
        // 150).
        for (int i = 0; i < 8; i++)
        {
            originationPoint[i] = new Vector2(75, 150);
        }

        // Sideways drift in -4..4 pixels per update.
        randomInc = randomEffect.Next(-4, 5);
        CurrentPosition.X += originationPoint[(int)currentDirection].X;
        CurrentPosition.Y += originationPoint[(int)currentDirection].Y;
        DisplayRect.Y = DisplayRect.Height * ballColor;
        // Random starting frame, so balls from one burst do not animate in step.
        frameCount = randomEffect.Next(0, 4);
    }

    public override void UpdateFrame(GameTime gameTime)
    {
        damageCount++;

        // After a hit the ball deals no damage and the counter restarts at 0. The next seven
        // updates bring the counter back to 7 and restore damage.
        if (HasCollided)
        {
            Damage = 0;
            damageCount = 0;
            HasCollided = false;
        }

        // Equality, not >=, so the restore happens once per reset.
        if (damageCount == spaceForDamage)
        {
            Damage = PlayerRef.PlayerData.Special1Damage;
        }

        CollisionArea.X = (int)ScreenPosition.X;
        CollisionArea.Y = (int)ScreenPosition.Y;

        if (frameCount > 3)
            frameCount = 0;

        if (frameDelay > 7)
        {
            DisplayRect.X = 10 * frameCount;
            frameDelay = 0;
            frameCount++;
        }

        frameDelay++;

        switch (currentDirection)
        {
            case Direction.Down:
                // Straight moves step 4 along the axis, with the drift added on the other axis.
                CurrentPosition.Y += ballIncStraight;
                CurrentPosition.X += randomInc;
                break;

            case Direction.DownRight:
                // Diagonals step 2 on each axis with the drift on X. On leftward diagonals the
                // drift is subtracted along with the step.
                CurrentPosition.X += ballIncDiag + randomInc; // 2
                CurrentPosition.Y += ballIncDiag;  // 2
                break;

            case Direction.Right:
                CurrentPosition.X += ballIncStraight;
                CurrentPosition.Y += randomInc;
                break;

            case Direction.UpRight:
                CurrentPosition.X += ballIncDiag + randomInc;  // 2
                CurrentPosition.Y -= ballIncDiag; // 2
                break;

            case Direction.Up:
                CurrentPosition.Y -= ballIncStraight;
                CurrentPosition.X += randomInc;
                break;

            case Direction.UpLeft:
                CurrentPosition.X -= ballIncDiag + randomInc; // 2
                CurrentPosition.Y -= ballIncDiag; // 2
                break;

            case Direction.Left:
                CurrentPosition.X -= ballIncStraight;
                CurrentPosition.Y += randomInc;
                break;

            case Direction.DownLeft:
                CurrentPosition.X -= ballIncDiag + randomInc; // 2
                CurrentPosition.Y += ballIncDiag; // 2
                break;
        }

        updateCount++;

        if (updateCount > ballMax)
            IsActive = false;

        base.UpdateFrame(gameTime);
    }
}
