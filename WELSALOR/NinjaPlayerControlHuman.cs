/*
 * Human input for the ninja. While the character is unlocked and alive, it reads the gamepad and
 * keyboard each frame and scales the two step sizes from the left stick. It then picks at most one
 * movement, one direction pad action and one face-button or shoulder action, and forwards them to
 * the inherited action methods. Raising and cancelling the defense are checked after that block,
 * on every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class NinjaPlayerControlHuman : NinjaPlayerControl
    {
        override public void HandleInput(GameTime gameTime)
        {
            // The gamepad is polled once per call, while the keyboard is read afresh at each
            // check.
            GamePadState gamePadState = GamePad.GetState(ControllingPlayer);
            if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
            {

                //Left Thumb Stick
                this.gamePadState = gamePadState;

                // reduce the movement speed when magnitude is low
                if (Math.Abs(gamePadState.ThumbSticks.Left.X) > 0.7f)
                {
                    // Step size is stick deflection times RunSpeed, capped at 0.7 of it. With
                    // RunSpeed 4, an X of 0.5 gives 2.0 and an X of 0.9 gives 2.8. The two axes
                    // are scaled independently.
                    RUNSPEED_LEFT_RIGHT = (0.7f) * RunSpeed;
                }
                else
                    RUNSPEED_LEFT_RIGHT = Math.Abs(gamePadState.ThumbSticks.Left.X) * RunSpeed;
                //Left Thumb Stick
                if (Math.Abs(gamePadState.ThumbSticks.Left.Y) > 0.7f)
                {
                    RUNSPEED_UP_DOWN = (0.7f ) * RunSpeed;
                }
                else
                    RUNSPEED_UP_DOWN = Math.Abs(gamePadState.ThumbSticks.Left.Y) * RunSpeed;

                //MoveRight
                if ((gamePadState.ThumbSticks.Left.X > MOVE_BUFFER) || (Keyboard.GetState().
                    IsKeyDown(Keys.NumPad6) || Keyboard.GetState().IsKeyDown(Keys.NumPad9) || Keyboard.GetState().IsKeyDown(Keys.NumPad3)))
                {
                    // Numpad 9 and 3 choose the diagonals; 6 alone gives plain right. Horizontal
                    // input is checked before up and down, and only one move method runs per
                    // frame. Right and up compare against MOVE_BUFFER, while left and down use a
                    // fixed -0.1 threshold.
                    if ((gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER) || Keyboard.GetState().IsKeyDown(Keys.NumPad9))
                    {
                        MoveUpRight();
                    }

                    else if ((gamePadState.ThumbSticks.Left.Y < - 0.1f) || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
                    {
                        MoveDownRight();
                    }

                    else
                    {
                        MoveRight();
                    }
                }
                //MoveLeft                    
                else if ((gamePadState.ThumbSticks.Left.X < -0.1f) || (Keyboard.GetState().
                IsKeyDown(Keys.NumPad4) || Keyboard.GetState().IsKeyDown(Keys.NumPad7) || Keyboard.GetState().IsKeyDown(Keys.NumPad1)))
                {
                    if ((gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER) || Keyboard.GetState().IsKeyDown(Keys.NumPad7))
                    {
                        MoveUpLeft();
                    }

                    else if ((gamePadState.ThumbSticks.Left.Y < -0.1f) || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
                    {
                        MoveDownLeft();
                    }

                    else
                    {
                        MoveLeft();
                    }
                }

                //MoveUP
                else if ((gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER) || Keyboard.GetState().IsKeyDown(Keys.NumPad8))
                {
                    MoveUp();
                }

                //MoveDown
                else if ((gamePadState.ThumbSticks.Left.Y < -0.1f) || Keyboard.GetState().IsKeyDown(Keys.NumPad2))
                {
                    MoveDown();
                }

                //AtRest
                else
                {
                    // Reached only when no stick deflection or numpad key asks for movement.
                    AtRest();
                }
                //check for direction pad

                if (gamePadState.DPad.Left == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Left))
                {
                    // Only the first pressed of left, right, up and down is handled, with the
                    // arrow keys as keyboard equivalents.
                    LeftDirPadPressed();
                }

                else if (gamePadState.DPad.Right == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Right))
                {
                    RightDirPadPressed();
                }

                else if (gamePadState.DPad.Up == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Up))
                {
                    UpDirPadPressed();
                }

                else if (gamePadState.DPad.Down == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Down))
                {
                    DownDirPadPressed();
                }
                //check for button pressed
                if (gamePadState.Buttons.Y == ButtonState.Pressed && Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn)
                {
                    // One action per frame, in the order Y, A, X, B, right shoulder. Y, B and the
                    // right shoulder are gamepad only and are skipped unless mana covers their
                    // burn. They set IsButtonLock, which is cleared only on a frame where no
                    // branch fires, so holding A or X leaves it unchanged.
                    YButtonPressed();
                    IsButtonLock = true;
                }

                else if (gamePadState.Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    AButtonPressed();
                }

                else if (gamePadState.Buttons.X == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.X))
                {
                    XButtonPressed();
                }

                else if (gamePadState.Buttons.B == ButtonState.Pressed && Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
                {
                    BButtonPressed();
                    IsButtonLock = true;
                } 
                
                else if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed && Player.PlayerData.Mana >= Player.PlayerData.Special3ManaBurn)
                {
                    RightBumperPressed();
                    IsButtonLock = true;
                }
                else
                {
                    IsButtonLock = false;
                }
            }


            // These two checks run even while locked or dead. The left shoulder or L raises the
            // defense, and the left trigger past half or P cancels it. When both are held, the
            // cancel runs after the raise in the same frame.
            if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.L))
            {
                LeftBumperPressed();
            }

            if (gamePadState.Triggers.Left > 0.5 || Keyboard.GetState().IsKeyDown(Keys.P))
            {
              LeftTriggerPressed();
            }
        }
    }
}
