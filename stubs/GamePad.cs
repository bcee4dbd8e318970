// Stands in for the Xbox 360 controller, which these machines do not have:
// a connected pad answers for itself, and the keyboard plays the pad it
// holds (pad One at start; F1-F4 hand it to pad One-Four). A pad the
// keyboard has held stays connected. The keys are listed in the README.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    /// <summary>
    /// The game pads, with the keyboard standing in for one of them.
    /// </summary>
    public static class GamePad
    {
        #region Fields

        static PlayerIndex keyboardPad = PlayerIndex.One;
        static bool[] keyboardHeld = { true, false, false, false };

        static Keys[] keys = { Keys.A, Keys.B, Keys.X, Keys.Y, Keys.L, Keys.R, Keys.Enter, Keys.Escape,
            Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        static Buttons[] buttons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder,
            Buttons.RightShoulder, Buttons.Start, Buttons.Back,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        #endregion

        /// <summary>
        /// The real pad's state when it is connected; otherwise the keyboard's
        /// for the pad it holds, and an idle connected pad for one it has held.
        /// P is the left trigger and the number pad the left stick.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (state.IsConnected)
                return state;

            KeyboardState keyboard = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                if (keyboard.IsKeyDown(Keys.F1 + i))
                {
                    keyboardPad = (PlayerIndex)i;
                    keyboardHeld[i] = true;
                }
            }

            if (!keyboardHeld[(int)playerIndex])
                return state;
            if (playerIndex != keyboardPad)
                return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, 0);

            Buttons pressed = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                if (keyboard.IsKeyDown(keys[i]))
                    pressed |= buttons[i];
            }

            Vector2 leftStick = Vector2.Zero;
            if (keyboard.IsKeyDown(Keys.NumPad4) || keyboard.IsKeyDown(Keys.NumPad7) || keyboard.IsKeyDown(Keys.NumPad1))
                leftStick.X = -1;
            if (keyboard.IsKeyDown(Keys.NumPad6) || keyboard.IsKeyDown(Keys.NumPad9) || keyboard.IsKeyDown(Keys.NumPad3))
                leftStick.X = 1;
            if (keyboard.IsKeyDown(Keys.NumPad8) || keyboard.IsKeyDown(Keys.NumPad7) || keyboard.IsKeyDown(Keys.NumPad9))
                leftStick.Y = 1;
            if (keyboard.IsKeyDown(Keys.NumPad2) || keyboard.IsKeyDown(Keys.NumPad1) || keyboard.IsKeyDown(Keys.NumPad3))
                leftStick.Y = -1;

            return new GamePadState(leftStick, Vector2.Zero, keyboard.IsKeyDown(Keys.P) ? 1 : 0, 0, pressed);
        }
    }
}
