/*
 * Turns gamepad and keyboard input for a human-controlled cyborg into calls on the inherited
 * movement and action handlers. Stick deflection first sets the run speeds. Then, only while the
 * player is alive and not move-locked, it picks one move direction, at most one D-pad handler and
 * at most one button action, by priority. The left bumper and left trigger are checked outside
 * that gate, so they still fire while movement is locked.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
namespace welsalor;

internal class CyborgPlayerControlHuman : CyborgPlayerControl
{
    public override void HandleInput(GameTime gameTime)
    {
    GamePadState currentGamePadState = GamePad.GetState(ControllingPlayer);
    // Speed scales with stick deflection on each axis, capped at 70%: X = 0.5 gives 0.5·RunSpeed
    // and X = 0.9 gives 0.7·RunSpeed. The keyboard does not affect these values.
    if (Math.Abs(currentGamePadState.ThumbSticks.Left.X) > 0.7f)
    {   
        RUNSPEED_LEFT_RIGHT = 0.7f * RunSpeed;
    }
    else
        RUNSPEED_LEFT_RIGHT = Math.Abs(currentGamePadState.ThumbSticks.Left.X) * RunSpeed;

    if (Math.Abs(currentGamePadState.ThumbSticks.Left.Y) > 0.7f)
    {
        RUNSPEED_UP_DOWN = 0.7f * RunSpeed;
    }
    else
        RUNSPEED_UP_DOWN = Math.Abs(currentGamePadState.ThumbSticks.Left.Y) * RunSpeed;
    if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
    {
        gamePadState = currentGamePadState;
        // Positive stick tests use MOVE_BUFFER while negative ones use a fixed -0.1. A numpad
        // diagonal key also enters its horizontal branch: NumPad9 passes here and then selects
        // MoveUpRight.
        if (currentGamePadState.ThumbSticks.Left.X > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad6) || Keyboard.GetState().IsKeyDown(Keys.NumPad9) || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
        {
            if (currentGamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad9))
            {
                MoveUpRight();
            }
            else if (currentGamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
            {
                MoveDownRight();
            }
            else
            {
                MoveRight();
            }
        }
        else if (currentGamePadState.ThumbSticks.Left.X < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad4) || Keyboard.GetState().IsKeyDown(Keys.NumPad7) || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
        {
            if (currentGamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad7))
            {
                MoveUpLeft();
            }
            else if (currentGamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
            {
                MoveDownLeft();
            }
            else
            {
                MoveLeft();
            }
        }
        else if (currentGamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad8))
        {
            MoveUp();
        }
        else if (currentGamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad2))
        {
            MoveDown();
        }
        else
        {
            AtRest();
        }

        // This is an else-if chain, so with several D-pad directions held only the first in left,
        // right, up, down order is handled.
        if (currentGamePadState.DPad.Left == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Left))
        {
            LeftDirPadPressed();
        }
        else if (currentGamePadState.DPad.Right == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Right))
        {
            RightDirPadPressed();
        }
        else if (currentGamePadState.DPad.Up == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Up))
        {
            UpDirPadPressed();
        }
        else if (currentGamePadState.DPad.Down == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Down))
        {
            DownDirPadPressed();
        }

        // Button priority is Y, A, X, B, then right shoulder. Y, B and the bumper also need enough
        // mana for their special; if mana is short, the chain falls through to the next pressed
        // button.
        if ((currentGamePadState.Buttons.Y == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Y)) && Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn)
        {
            YButtonPressed();
        }
        else if (currentGamePadState.Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.A))
        {
            AButtonPressed();
        }
        else if (currentGamePadState.Buttons.X == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.X))
        {
            XButtonPressed();
        }
        else if ((currentGamePadState.Buttons.B == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.B)) && Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
        {
            BButtonPressed();
            // IsButtonLock is set only after B and cleared only when no button in the chain
            // matched. A, X, Y and the bumper leave it unchanged.
            IsButtonLock = true;
        }
        else if ((currentGamePadState.Buttons.RightShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.R)) && Player.PlayerData.Mana >= Player.PlayerData.Special3ManaBurn)
        {
            RightBumperPressed();
        }
        else
        {
            IsButtonLock = false;
        }
    }

    if (currentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.L))
    {
        LeftBumperPressed();
    }

    // The trigger counts as pressed past half travel. Because this check sits outside the lock
    // gate, it still runs while CyborgDefense holds the move lock.
    if (currentGamePadState.Triggers.Left > 0.5 || Keyboard.GetState().IsKeyDown(Keys.P))
    {
        LeftTriggerPressed();
    }
  }
}
