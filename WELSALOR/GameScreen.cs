/*
 * Base screen for a stacked screen system. The ScreenManager calls Update each frame with focus
 * and cover flags. Update runs the subclass UpdateScreen first, then moves TransitionPosition
 * between 0 (on) and 1 (off) and sets ScreenState from the result. ExitScreen marks the screen as
 * exiting: it is removed at once when there is no off time, otherwise Update removes it when the
 * fade-off ends. Subclasses supply input handling, per-frame logic and drawing through the virtual
 * methods.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// A single layer of the menu and game flow, with its own update and draw
    /// logic and a transition that fades it on and off.
    /// </summary>
    public abstract class GameScreen
    {
        #region Fields

        bool isPopup = false;
        TimeSpan transitionOnTime = TimeSpan.Zero;
        TimeSpan transitionOffTime = TimeSpan.Zero;
        /// <summary>
        /// Starts fully off, so a new screen fades in from invisible.
        /// </summary>
        float transitionPosition = 1;
        ScreenState screenState = ScreenState.TransitionOn;
        bool isExiting = false;
        bool otherScreenHasFocus;
        ScreenManager screenManager;

        #endregion

        #region Events

        public event EventHandler Exiting;

        #endregion

        #region Properties

        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        /// <summary>
        /// 0 when fully on, 1 when fully off.
        /// </summary>
        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        /// <summary>
        /// Maps position to alpha: 0 gives 255, 1 gives 0, and 0.5 gives 127 after truncation.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - TransitionPosition * 255); }
        }

        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set
            {
                // Raises Exiting only on the change from false to true, so setting true again does
                // not raise it twice.
                bool startsExiting = !isExiting && value;
                isExiting = value;

                if (startsExiting && Exiting != null)
                    Exiting(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True while this screen has focus and is on or coming on.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn ||
                        screenState == ScreenState.Active);
            }
        }

        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        #endregion

        #region Initialization

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        #endregion

        #region Update and Draw

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Stored for IsActive; this is the only place the field is assigned.
            this.otherScreenHasFocus = otherScreenHasFocus;

            // Subclass logic runs before the transition step, so it sees the ScreenState left by
            // the previous frame.
            UpdateScreen(gameTime);

            if (IsExiting)
            {
                // fade off, and remove the screen once the fade is done
                screenState = ScreenState.TransitionOff;

                // Exiting takes priority over being covered.
                bool stillFading = UpdateTransition(gameTime, transitionOffTime, 1);
                if (!stillFading)
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                bool stillFading = UpdateTransition(gameTime, transitionOffTime, 1);
                // Covered screens fade out and become Hidden, but they are not removed.
                screenState = stillFading ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                bool stillFading = UpdateTransition(gameTime, transitionOnTime, -1);
                screenState = stillFading ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Returns true while still fading and false once the end is reached; direction -1 fades on
        /// and +1 fades off.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float step;

            // A zero duration gives a full step, so the transition finishes on the first call.
            if (time == TimeSpan.Zero)
                step = 1;
            else
                step = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            transitionPosition += step * direction;

            bool reachedEnd = (direction < 0 && transitionPosition <= 0) || (direction > 0 && transitionPosition >= 1);
            if (reachedEnd)
            {
                // Clamps any overshoot so TransitionAlpha stays within 0 to 255.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            return true;
        }

        public virtual void HandleInput()
        {
        }

        public virtual void UpdateScreen(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lets the screen fade off before it is removed.
        /// </summary>
        public void ExitScreen()
        {
            IsExiting = true;

            // With no fade-off time there is nothing for Update to wait for.
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
        }

        #endregion
    }
}
