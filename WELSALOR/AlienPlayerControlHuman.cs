/*
 * Turns each update's gamepad and keyboard state for one human-controlled alien into calls on the
 * inherited AlienPlayerControl actions. Both analog run speeds are set first on every call. Then,
 * only while the move lock is open and the player is alive, one movement action, at most one D-pad
 * action and at most one button action are chosen. The left bumper is read last and outside that
 * gate, so it still fires while the player is locked or dead. Keyboard keys mirror the pad: the
 * numeric keypad for movement, arrow keys for the D-pad and letter keys for buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace welsalor
{
    class AlienPlayerControlHuman : AlienPlayerControl
    {
        public override void HandleInput(GameTime gameTime)
        {
            // State is read for the PlayerIndex set by the owning player, and this one snapshot is
            // used for every stick and button test below.
            GamePadState aGpState = GamePad.GetState(ControllingPlayer);

            // Speed scales with stick deflection but is capped at 70% of RunSpeed. With RunSpeed
            // 4, an X of 0.5 gives 2.0 and an X of 0.9 gives 2.8. This runs even while the player
            // is locked or dead.
            if (System.Math.Abs(aGpState.ThumbSticks.Left.X) > 0.70f)
            {
                RUNSPEED_LEFT_RIGHT = (float)0.70 * RunSpeed;
            }
            else
                RUNSPEED_LEFT_RIGHT = System.Math.Abs(aGpState.ThumbSticks.Left.X) * RunSpeed;


            // The vertical axis gets the same cap but is kept separately, so a diagonal can move
            // at a different rate on each axis.
            if (System.Math.Abs(aGpState.ThumbSticks.Left.Y) > 0.70f)
            {
                RUNSPEED_UP_DOWN = (float)0.70 * RunSpeed;
            }
            else
                RUNSPEED_UP_DOWN = System.Math.Abs(aGpState.ThumbSticks.Left.Y) * RunSpeed;


            if (Player.PlayerAnimation.PlayerState.MoveLock.Locked == false && Player.ActiveState != ActiveState.Dead)
            {
                gamePadState = aGpState;

                // Horizontal input is tested first, and the right-hand keys win if both sides are
                // held. Positive X must pass MOVE_BUFFER, while negative X needs only -0.1. On the
                // keyboard a diagonal comes only from its own keypad key (9, 3, 7 or 1), so
                // holding 6 with 8 still gives MoveRight.
                if (aGpState.ThumbSticks.Left.X > MOVE_BUFFER 
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad6) 
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad9) 
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
                {
                    if (aGpState.ThumbSticks.Left.Y > MOVE_BUFFER
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad9))
                    {
                        MoveUpRight();

                    }
                    else if (aGpState.ThumbSticks.Left.Y < -0.1f
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad3))
                    {
                        MoveDownRight();
                    }
                    else
                    {
                        MoveRight();
                    }
                }
                else if (aGpState.ThumbSticks.Left.X < -0.1f 
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad4) 
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad7)
                    || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
                {
                    if (aGpState.ThumbSticks.Left.Y > MOVE_BUFFER
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad7))
                    {
                        MoveUpLeft();

                    }
                    else if (aGpState.ThumbSticks.Left.Y < -0.1 
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad1))
                    {
                        MoveDownLeft();

                    }
                    else
                    {
                        MoveLeft();
                    }
                }
                else
                {
                    // This branch is reached with no horizontal input; with no vertical input
                    // either, the player is put at rest.
                    if (aGpState.ThumbSticks.Left.Y > MOVE_BUFFER
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad8))
                    {
                        MoveUp();
                    }
                    else if (aGpState.ThumbSticks.Left.Y < -0.1
                        || Keyboard.GetState().IsKeyDown(Keys.NumPad2))
                    {
                        MoveDown();

                    }
                    else
                    {
                        AtRest();
                    }
                }

                //For DPAD
                if (aGpState.DPad.Left == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.Left))
                {
                    // The else-if chain lets only one D-pad direction act per update, in the order
                    // left, right, up, down.
                    LeftDirPadPressed();
                }
                else if (aGpState.DPad.Right == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.Right))
                {
                    RightDirPadPressed();
                }
                else if (aGpState.DPad.Up == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.Up))
                {
                    UpDirPadPressed();
                }
                else if (aGpState.DPad.Down == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.Down))
                {
                    DownDirPadPressed();
                }

                // The buttons form one else-if chain, so at most one acts per update, with
                // priority Y, A, X, B, right bumper, then the left trigger past half travel.
                if (aGpState.Buttons.Y == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.Y))
                {
                    YButtonPressed();
                }
                else if (aGpState.Buttons.A == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    AButtonPressed();
                }
                else if (aGpState.Buttons.X == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.X))
                {
                    XButtonPressed();
                }
                else if (aGpState.Buttons.B == ButtonState.Pressed
                    && Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
                {
                    // B has no keyboard key and is accepted only when mana covers
                    // Special1ManaBurn; with too little mana, a held B falls through to the later
                    // tests. Only B sets IsButtonLock, and it stays set until an update in which
                    // none of this chain's inputs are held.
                    BButtonPressed();
                    IsButtonLock = true;
                }
                else if (aGpState.Buttons.RightShoulder == ButtonState.Pressed
                    || Keyboard.GetState().IsKeyDown(Keys.R))
                {
                    RightBumperPressed();
                }
                else if (aGpState.Triggers.Left > 0.5f
                    || Keyboard.GetState().IsKeyDown(Keys.P))
                {
                    LeftTriggerPressed();
                }
                else
                {
                    IsButtonLock = false;
                }

            }

            // This is checked outside the lock and death gate, so the left bumper or L acts on
            // every update it is held.
            if (aGpState.Buttons.LeftShoulder == ButtonState.Pressed || 
                Keyboard.GetState().IsKeyDown(Keys.L))
            {
                LeftBumperPressed();
            }

        }
    }
}
