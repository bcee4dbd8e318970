/*
 * A timed shield for the player. Initialize starts the countdown. Each UpdateDefense moves the hit
 * area and the sprite with the player, pulses the sprite's opacity and keeps movement locked for
 * the time left. When the duration runs out it fires the control's left-trigger action and zeroes
 * the timers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor;

internal class CyborgDefense : Defense
{
    private float GlowElapsed;
    private float timePerGlow = 80;
    private bool energyFadeDown = true;
    private byte alphaIncEnergy = 20;
    private byte currentAlpha = 255;
    private Vector2 displayOffset = new Vector2(0, 65);

    public CyborgDefense()
    {
        Duration = 2200;
        DamageActive = true;
        TimeLeft = 0;
        DefenseArea = new Rectangle(-100, -100, 119, 92);
        DefenseOffset = new Vector2(94, 180);
        Active = false;
        setOpacityColor(255);
        DisplayRect = new Rectangle(0, 0, 300, 300);
        Position = new Vector2(0, 0);
    }

    public override void Initialize()
    {
        TimeLeft = Duration;
        AudioManager.PlayCue("CyborgDefense");
    }   

    public override void UpdateDefense(Player player, float elapsed, Vector2 offset)
    {
        defenseArea.X = (int)(player.PlayerAnimation.PlayerPosition.X + DefenseOffset.X + offset.X);
        defenseArea.Y = (int)(player.PlayerAnimation.PlayerPosition.Y + DefenseOffset.Y + offset.Y);

        TotalDurationElapsed += elapsed;
        GlowElapsed += elapsed;

        // Every 80 units of elapsed time, alpha steps by 20 and bounces between 80 and 235. From
        // 255 it becomes 235 and is clamped there, then falls 215, 195 … 95, 75, which clamps to
        // 80 and turns upward.
        if (GlowElapsed > timePerGlow)
        {
            GlowElapsed -= timePerGlow;
            if (energyFadeDown)
                currentAlpha -= alphaIncEnergy;
            else
                currentAlpha += alphaIncEnergy;

            if (currentAlpha <= alphaIncEnergy * 4)
            {
                energyFadeDown = false;
                currentAlpha = (byte)(alphaIncEnergy * 4);
            }
            else if (currentAlpha >= 255 - alphaIncEnergy)
            {
                energyFadeDown = true;
                currentAlpha = (byte)(255 - alphaIncEnergy);
            }
            setOpacityColor(currentAlpha);
        }

        Position = player.PlayerAnimation.PlayerPosition + displayOffset;
        TimeLeft -= elapsed;
        // The lock takes TimeLeft in milliseconds, so elapsed and Duration are in milliseconds.
        player.PlayerAnimation.PlayerState.MoveLock.SetLockInMilliseconds(TimeLeft);

        if (TotalDurationElapsed >= Duration)
        {
            player.PlayerControl.LeftTriggerPressed();
            TotalDurationElapsed = 0;
            TimeLeft = 0;
        }

        base.UpdateDefense(player, elapsed, offset);
    }
}
