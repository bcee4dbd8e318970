/*
 * Reads the keyboard and the controlling player's pad as edge-triggered input for the menus.
 * Update, called once a frame, shifts each current snapshot to previous and then reads fresh ones;
 * every query compares the two snapshots. A button counts as triggered when it is down now and was
 * up before, and a stick or trigger counts when it crosses 0.5 during this frame.
 * IsActionTriggered maps the menu actions onto the pad only, and keyboard keys are read through
 * IsKeyTriggered.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    /// <summary>
    /// The keyboard and the controlling player's game pad, read once a
    /// frame. "Triggered" means pressed this frame and not the last.
    /// </summary>
    public static class InputManager
    {
        #region Action Enumeration

        /// <summary>
        /// The actions of the menus.
        /// </summary>
        public enum Action
        {
            Ok,
            Back,
            ExitGame,
            CursorUp,
            CursorDown,
        }

        #endregion

        #region Fields

        /// <summary>
        /// The pad chosen on the title screen.
        /// </summary>
        public static PlayerIndex controllingPlayer = PlayerIndex.One;

        /// <summary>
        /// These snapshots are shared by every query. They start at default values, so a key or
        /// button already held when the first Update runs reads as triggered on that frame.
        /// </summary>
        static KeyboardState currentKeyboardState;
        static KeyboardState previousKeyboardState;
        static GamePadState currentGamePadState;
        static GamePadState previousGamePadState;

        #endregion

        #region Update

        /// <summary>
        /// Reads the keyboard and the controlling player's pad; called once a frame.
        /// </summary>
        public static void Update()
        {
            // Previous must be copied before the new read. Otherwise both snapshots would hold the
            // same frame and nothing would ever trigger.
            previousKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
            previousGamePadState = currentGamePadState;
            currentGamePadState = GamePad.GetState(controllingPlayer);
        }

        /// <summary>
        /// Takes effect on the next Update. For that one frame the previous pad snapshot still
        /// comes from the old pad, so a button held on the new pad but not on the old one reads as
        /// triggered.
        /// </summary>
        public static void setControllingPlayer(PlayerIndex playerIndex)
        {
            controllingPlayer = playerIndex;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Ok is A, Back is B, ExitGame is the Back button, and the cursor
        /// moves with the directional pad or the left stick.
        /// </summary>
        public static bool IsActionTriggered(Action action)
        {
            // Any action outside the five cases falls through to false. Example: pushing the stick
            // from Y 0.2 to 0.8 in one frame makes CursorUp true for that frame only.
            switch (action)
            {
                case Action.Ok:
                    return IsButtonTriggered(Buttons.A);
                case Action.Back:
                    return IsButtonTriggered(Buttons.B);
                case Action.ExitGame:
                    return IsButtonTriggered(Buttons.Back);
                case Action.CursorUp:
                    return IsButtonTriggered(Buttons.DPadUp) || IsGamePadLeftStickUpTriggered();
                case Action.CursorDown:
                    return IsButtonTriggered(Buttons.DPadDown) || IsGamePadLeftStickDownTriggered();
            }
            return false;
        }

        #endregion

        #region Keyboard and Game Pad

        /// <summary>
        /// Uses only the keyboard snapshots and does not depend on controllingPlayer.
        /// </summary>
        public static bool IsKeyTriggered(Keys key)
        {
            return currentKeyboardState.IsKeyDown(key) && !previousKeyboardState.IsKeyDown(key);
        }

        static bool IsButtonTriggered(Buttons button)
        {
            return currentGamePadState.IsButtonDown(button) && !previousGamePadState.IsButtonDown(button);
        }

        public static bool IsGamePadBackTriggered()
        {
            return IsButtonTriggered(Buttons.Back);
        }

        public static bool IsGamePadDPadLeftTriggered()
        {
            return IsButtonTriggered(Buttons.DPadLeft);
        }

        public static bool IsGamePadDPadRightTriggered()
        {
            return IsButtonTriggered(Buttons.DPadRight);
        }

        public static bool IsGamePadDPadUpTriggered()
        {
            return IsButtonTriggered(Buttons.DPadUp);
        }

        public static bool IsGamePadDPadDownTriggered()
        {
            return IsButtonTriggered(Buttons.DPadDown);
        }

        public static bool IsGamePadLeftStickUpTriggered()
        {
            // Edge test on the stick: Y going from 0.4 to 0.6 triggers, but 0.6 to 0.9 does not,
            // and exactly 0.5 never counts as up. Holding the stick up therefore reports true
            // once.
            return currentGamePadState.ThumbSticks.Left.Y > 0.5f && previousGamePadState.ThumbSticks.Left.Y <= 0.5f;
        }

        public static bool IsGamePadLeftStickDownTriggered()
        {
            // Mirrors the up test: Y must fall below -0.5 this frame after being at or above it.
            return currentGamePadState.ThumbSticks.Left.Y < -0.5f && previousGamePadState.ThumbSticks.Left.Y >= -0.5f;
        }

        public static bool IsGamePadLeftTriggerTriggered()
        {
            // Triggers use the same 0.5 crossing, so a pull from 0.3 to 0.7 reports true for one
            // frame only.
            return currentGamePadState.Triggers.Left > 0.5f && previousGamePadState.Triggers.Left <= 0.5f;
        }

        public static bool IsGamePadRightTriggerTriggered()
        {
            return currentGamePadState.Triggers.Right > 0.5f && previousGamePadState.Triggers.Right <= 0.5f;
        }

        /// <summary>
        /// Unlike the Triggered queries, this reads the current snapshot alone, so it stays true on
        /// every frame the button is held.
        /// </summary>
        public static bool IsGamePadYPressed()
        {
            return currentGamePadState.IsButtonDown(Buttons.Y);
        }

        public static bool IsGamePadYTriggered()
        {
            return IsButtonTriggered(Buttons.Y);
        }

        #endregion
    }
}
