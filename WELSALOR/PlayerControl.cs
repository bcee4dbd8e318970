using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    /// <summary>
    /// Base of every player control. The character controls override the moves,
    /// the human and AI controls override HandleInput and call the moves.
    /// </summary>
    public class PlayerControl
    {
        #region Declarations
        /// <summary>
        /// Thumb stick dead zone
        /// </summary>
        public const float MOVE_BUFFER = 0.1f;

        private Player player;
        /// <summary>
        /// Left unset, this is PlayerIndex.One, the enum's zero value.
        /// </summary>
        private PlayerIndex controllingPlayer;
        /// <summary>
        /// Starts false; only the IsStunned setter changes it in this class.
        /// </summary>
        private bool isStunned = false;

        /// <summary>
        /// True while a held button should not let the player walk
        /// </summary>
        public bool IsButtonLock = false;

        /// <summary>
        /// Walking speed of the player
        /// </summary>
        public float RunSpeed;

        /// <summary>
        /// Game pad state of the last handled input
        /// </summary>
        protected GamePadState gamePadState;
        #endregion

        #region Properties
        /// <summary>
        /// The controlled player
        /// </summary>
        public Player Player
        {
            // No check is made, so the player may be null until a subclass or caller sets it.
            get { return player; }
            set { player = value; }
        }

        /// <summary>
        /// The game pad of a human player
        /// </summary>
        public PlayerIndex ControllingPlayer
        {
            get { return controllingPlayer; }
            set { controllingPlayer = value; }
        }

        /// <summary>
        /// True while the player is stunned
        /// </summary>
        public bool IsStunned
        {
            get { return isStunned; }
            set { isStunned = value; }
        }
        #endregion

        #region Input
        /// <summary>
        /// Reads the input of this frame and calls the moves
        /// </summary>
        /// <param name="gameTime">current game time</param>
        public virtual void HandleInput(GameTime gameTime)
        {
        }
        #endregion

        #region Moves
        /// <summary>
        /// Every move and button hook is empty here, so a control that does not override one
        /// ignores that input, and callers may invoke any of them freely.
        /// </summary>
        public virtual void MoveUp()
        {
        }

        public virtual void MoveUpRight()
        {
        }

        public virtual void MoveUpLeft()
        {
        }

        public virtual void MoveDown()
        {
        }

        public virtual void MoveDownRight()
        {
        }

        public virtual void MoveDownLeft()
        {
        }

        public virtual void MoveRight()
        {
        }

        public virtual void MoveLeft()
        {
        }

        public virtual void AtRest()
        {
        }

        public virtual void LeftDirPadPressed()
        {
        }

        public virtual void UpDirPadPressed()
        {
        }

        public virtual void RightDirPadPressed()
        {
        }

        public virtual void DownDirPadPressed()
        {
        }

        public virtual void AButtonPressed()
        {
        }

        public virtual void BButtonPressed()
        {
        }

        public virtual void XButtonPressed()
        {
        }

        public virtual void YButtonPressed()
        {
        }

        public virtual void LeftBumperPressed()
        {
        }

        public virtual void RightBumperPressed()
        {
        }

        public virtual void LeftTriggerPressed()
        {
        }
        #endregion
    }
}
