using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
namespace welsalor;

internal class CyborgPlayerControlHuman : CyborgPlayerControl
{
    public override void HandleInput(GameTime gameTime)
    {
    GamePadState gamePadState2 = GamePad.GetState(ControllingPlayer);
    if (Math.Abs(gamePadState2.ThumbSticks.Left.X) > 0.7f)
    {   
        RUNSPEED_LEFT_RIGHT = 0.7f * (float)RunSpeed;
    }
    else
        RUNSPEED_LEFT_RIGHT = Math.Abs(gamePadState2.ThumbSticks.Left.X) * (float)RunSpeed;

    if (Math.Abs(gamePadState2.ThumbSticks.Left.Y) > 0.7f)
    {
        RUNSPEED_UP_DOWN = 0.7f * (float)RunSpeed;
    }
    else
        RUNSPEED_UP_DOWN = Math.Abs(gamePadState2.ThumbSticks.Left.Y) * (float)RunSpeed;
    if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
    {
        gamePadState = gamePadState2;
        if (gamePadState2.ThumbSticks.Left.X > MOVE_BUFFERT || Keyboard.GetState().IsKeyDown(Keys.NumPad6) || Keyboard.GetState().IsKeyDown(Keys.NumPad9) || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
        {
            if (gamePadState2.ThumbSticks.Left.Y > MOVE_BUFFERT || Keyboard.GetState().IsKeyDown(Keys.NumPad9))
            {
                MoveUpRight();
            }
            else if (gamePadState2.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
            {
                MoveDownRight();
            }
            else
            {
                MoveRight();
            }
        }
        else if (gamePadState2.ThumbSticks.Left.X < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad4) || Keyboard.GetState().IsKeyDown(Keys.NumPad7) || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
        {
            if (gamePadState2.ThumbSticks.Left.Y > MOVE_BUFFERT || Keyboard.GetState().IsKeyDown(Keys.NumPad7))
            {
                MoveUpLeft();
            }
            else if (gamePadState2.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
            {
                MoveDownLeft();
            }
            else
            {
                MoveLeft();
            }
        }
        else if (gamePadState2.ThumbSticks.Left.Y > MOVE_BUFFERT || Keyboard.GetState().IsKeyDown(Keys.NumPad8))
        {
            MoveUp();
        }
        else if (gamePadState2.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad2))
        {
            MoveDown();
        }
        else
        {
            AtRest();
        }

        if (gamePadState2.DPad.Left == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Left))
        {
            LeftDirPadPressed();
        }
        else if (gamePadState2.DPad.Right == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Right))
        {
            RightDirPadPressed();
        }
        else if (gamePadState2.DPad.Up == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Up))
        {
            UpDirPadPressed();
        }
        else if (gamePadState2.DPad.Down == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Down))
        {
            DownDirPadPressed();
        }

        if ((gamePadState2.Buttons.Y == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Y)) && Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn)
        {
            YButtonPressed();
        }
        else if (gamePadState2.Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.A))
        {
            AButtonPressed();
        }
        else if (gamePadState2.Buttons.X == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.X))
        {
            XButtonPressed();
        }
        else if ((gamePadState2.Buttons.B == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.B)) && Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
        {
            BButtonPressed();
            IsButtonLock = true;
        }
        else if ((gamePadState2.Buttons.RightShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.R)) && Player.PlayerData.Mana >= Player.PlayerData.Special3ManaBurn)
        {
            RightBumperPressed();
        }
        else
        {
            IsButtonLock = false;
        }
    }

    if (gamePadState2.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.L))
    {
        LeftBumperPressed();
    }

    if (gamePadState2.Triggers.Left > 0.5 || Keyboard.GetState().IsKeyDown(Keys.P))
    {
        LeftTriggerPressed();
    }
  }
}
