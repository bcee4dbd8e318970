using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    /// <summary>
    /// All four game pads, read once a frame, for the screens where every
    /// player chooses at once. "Triggered" means pressed this frame and not the last.
    /// </summary>
    public static class InputManagerMulti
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
        /// Index i is PlayerIndex i, so every pad argument must be 0 to 3, or the arrays throw
        /// IndexOutOfRangeException.
        /// </summary>
        static GamePadState[] currentGamePadStates = new GamePadState[4];
        static GamePadState[] previousGamePadStates = new GamePadState[4];

        #endregion

        #region Initialization and Update

        /// <summary>
        /// Reads every pad as it is now, so that a button already held
        /// when a screen opens does not count as triggered.
        /// </summary>
        public static void Initialize()
        {
            for (int i = 0; i < 4; i++)
            {
                currentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                // With previous equal to current, nothing is triggered on the first update after
                // Initialize.
                previousGamePadStates[i] = currentGamePadStates[i];
            }
        }

        /// <summary>
        /// In multiplayer every pad controls its own player: nothing more
        /// to set up than Initialize does.
        /// </summary>
        public static void setUpControllingPlayers()
        {
        }

        /// <summary>
        /// Reads the four pads; called once a frame.
        /// </summary>
        public static void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                // Previous must be copied before the new read, or triggered could never be true.
                previousGamePadStates[i] = currentGamePadStates[i];
                currentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// Ok is A, Back is B, ExitGame is the Back button, and the cursor
        /// moves with the directional pad or the left stick.
        /// </summary>
        public static bool IsActionTriggered(Action action, int pad)
        {
            // Only the given pad is consulted, and the keyboard not at all.
            switch (action)
            {
                case Action.Ok:
                    return IsButtonTriggered(Buttons.A, pad);
                case Action.Back:
                    return IsButtonTriggered(Buttons.B, pad);
                case Action.ExitGame:
                    return IsButtonTriggered(Buttons.Back, pad);
                case Action.CursorUp:
                    return IsButtonTriggered(Buttons.DPadUp, pad) || IsGamePadLeftStickUpTriggered(pad);
                case Action.CursorDown:
                    return IsButtonTriggered(Buttons.DPadDown, pad) || IsGamePadLeftStickDownTriggered(pad);
            }
            // Values without a case count as not triggered.
            return false;
        }

        #endregion

        #region Game Pads

        /// <summary>
        /// A press counts on one frame only: down now, up on the last update.
        /// </summary>
        static bool IsButtonTriggered(Buttons button, int pad)
        {
            return currentGamePadStates[pad].IsButtonDown(button) && !previousGamePadStates[pad].IsButtonDown(button);
        }

        public static bool IsGamePadConnected(int pad)
        {
            return currentGamePadStates[pad].IsConnected;
        }

        public static bool IsGamePadATriggered(int pad)
        {
            return IsButtonTriggered(Buttons.A, pad);
        }

        public static bool IsGamePadBTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.B, pad);
        }

        public static bool IsGamePadDPadLeftTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.DPadLeft, pad);
        }

        public static bool IsGamePadDPadRightTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.DPadRight, pad);
        }

        public static bool IsGamePadDPadUpTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.DPadUp, pad);
        }

        public static bool IsGamePadDPadDownTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.DPadDown, pad);
        }

        public static bool IsGamePadLeftStickUpTriggered(int pad)
        {
            // Fires once when the stick crosses 0.5, and again only after it has dropped back to
            // 0.5 or below.
            return currentGamePadStates[pad].ThumbSticks.Left.Y > 0.5f && previousGamePadStates[pad].ThumbSticks.Left.Y <= 0.5f;
        }

        public static bool IsGamePadLeftStickDownTriggered(int pad)
        {
            return currentGamePadStates[pad].ThumbSticks.Left.Y < -0.5f && previousGamePadStates[pad].ThumbSticks.Left.Y >= -0.5f;
        }

        public static bool IsGamePadLeftTriggerTriggered(int pad)
        {
            // The triggers use the same 0.5 crossing as the sticks.
            return currentGamePadStates[pad].Triggers.Left > 0.5f && previousGamePadStates[pad].Triggers.Left <= 0.5f;
        }

        public static bool IsGamePadRightTriggerTriggered(int pad)
        {
            return currentGamePadStates[pad].Triggers.Right > 0.5f && previousGamePadStates[pad].Triggers.Right <= 0.5f;
        }

        /// <summary>
        /// True on every frame Start is held; IsGamePadStartTriggered fires once.
        /// </summary>
        public static bool IsGamePadStartPressed(int pad)
        {
            return currentGamePadStates[pad].IsButtonDown(Buttons.Start);
        }

        public static bool IsGamePadStartTriggered(int pad)
        {
            return IsButtonTriggered(Buttons.Start, pad);
        }

        #endregion
    }
}
