/*
 * Turns one controller's gamepad state and the keyboard into actions for the monkey player each
 * update. While the player is alive and not move-locked, it scales run speed from the stick, picks
 * one of nine movement outcomes, fires at most one D-pad handler and at most one face or shoulder
 * action. Left bumper and left trigger are checked on every call, even while locked or not alive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class MonkeyPlayerControlHuman : MonkeyPlayerControl
    {
        /// <summary>
        /// Handles input for controlling our player.
        /// </summary>
        public override void HandleInput(GameTime gameTime)
        {
            GamePadState gamePadState = GamePad.GetState(this.ControllingPlayer);
            if (Player.PlayerAnimation.PlayerState.MoveLock.Locked == false && Player.ActiveState == ActiveState.Alive)
            {
                // The stored field is updated only while movement is allowed, so during a lock it
                // keeps the last state read while free.
                this.gamePadState = gamePadState;

                //figure out our running speed.
                if (Math.Abs(gamePadState.ThumbSticks.Left.X) > 0.7f)
                {
                    RUNSPEED_LEFT_RIGHT = 0.7f * RunSpeed;
                }
                else
                    this.RUNSPEED_LEFT_RIGHT = Math.Abs(this.gamePadState.ThumbSticks.Left.X) * RunSpeed;

                if (Math.Abs(gamePadState.ThumbSticks.Left.Y) > 0.7f)
                {
                    RUNSPEED_UP_DOWN = 0.7f * RunSpeed;
                }
                else
                    this.RUNSPEED_UP_DOWN = Math.Abs(this.gamePadState.ThumbSticks.Left.Y) * RunSpeed;


                // Horizontal input is checked first, so a diagonal is resolved inside the left or
                // right branch. Right uses MOVE_BUFFER as its threshold, while left and down use a
                // fixed -0.1.
                if (gamePadState.ThumbSticks.Left.X > MOVE_BUFFER || 
                    Keyboard.GetState().IsKeyDown(Keys.NumPad6) ||
                    Keyboard.GetState().IsKeyDown(Keys.NumPad9) ||
                    Keyboard.GetState().IsKeyDown(Keys.NumPad3))
                {
                    // NumPad9 and NumPad3 name the diagonal directly, so they work without any
                    // vertical stick input.
                    if (gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad9))
                    {
                        MoveUpRight();
                    }
                    else if (gamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
                    {
                        MoveDownRight();
                    }
                    else 
                        MoveRight();
                }
                else if (gamePadState.ThumbSticks.Left.X < -0.1f ||
                    Keyboard.GetState().IsKeyDown(Keys.NumPad4) ||
                    Keyboard.GetState().IsKeyDown(Keys.NumPad7) ||
                    Keyboard.GetState().IsKeyDown(Keys.NumPad1))
                {
                    if (gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad7))
                    {
                        MoveUpLeft();
                    }
                    else if (gamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
                    {
                        MoveDownLeft();
                    }
                    else
                        MoveLeft();
                }
                else if (gamePadState.ThumbSticks.Left.Y > MOVE_BUFFER || Keyboard.GetState().IsKeyDown(Keys.NumPad8))
                {
                    MoveUp();
                }
                else if (gamePadState.ThumbSticks.Left.Y < -0.1f || Keyboard.GetState().IsKeyDown(Keys.NumPad2))
                {
                    MoveDown();
                }
                else
                    AtRest();

                // The else-if chain means only one D-pad direction is handled per update, with
                // left taking priority, then right, up and down.
                if (gamePadState.DPad.Left == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Left))
                {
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
                // Face actions are also exclusive and checked in order Y, A, X, B, right shoulder.
                // B and right shoulder have no keyboard key and need enough mana for their
                // special.
                if (gamePadState.Buttons.Y == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Y))
                {
                    YButtonPressed();
                    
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
                    // Only the two mana specials set the button lock; pressing Y, A or X leaves
                    // IsButtonLock unchanged, and it clears only when none of these buttons is
                    // pressed.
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
                

            // These sit outside the lock and alive check, so they respond in every state. The
            // trigger counts as pressed above half travel.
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
