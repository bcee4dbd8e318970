/*
 * Turns NJDevil input calls into movement, attack states and the flying defense. Moves shift the
 * character through the collision manager at the current per-axis run speeds unless that side is
 * blocked. Attacks set a MoveState and lock input for that move's frame span. The left bumper and
 * trigger start and end the defense, which holds the lock for its whole Duration. The subclasses
 * decide which of these to call each frame.
 */
using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The moves of the NJDevil character. NJDevilPlayerControlHuman and
    /// NJDevilPlayerControlAI call them from the pad input and the AI.
    /// </summary>
    public class NJDevilPlayerControl : PlayerControl
    {
        /// <summary>
        /// Base speed copied into RunSpeed by the constructor; the per-axis speeds below are scaled
        /// from RunSpeed.
        /// </summary>
        public const float DEFAULT_SPEED = 3.4f;
        /// <summary>
        /// Per-axis step sizes used by the Move methods. They start at zero, so nothing moves until
        /// they are set, as NJDevilPlayerControlHuman does from the stick each frame.
        /// </summary>
        public float RUNSPEED_LEFT_RIGHT = 0.0f;
        public float RUNSPEED_UP_DOWN = 0.0f;

        public NJDevilPlayerControl()
        {
            RunSpeed = DEFAULT_SPEED;
        }

        #region Character Movements
        public override void MoveUp()
        {
            // Facing is updated even while IsButtonLock is set, so the character can turn during a
            // special without moving.
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Up);
            if (!IsButtonLock)
            {
                // Each axis is skipped on its own when the collision manager reports that side
                // blocked; up is a negative Y step.
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                // AtRest false together with Walking tells the animation to play the walk cycle.
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// Diagonals apply both axis steps, each gated by its own side. When blocked at the top, a
        /// push up-right still slides right.
        /// </summary>
        public override void MoveUpRight()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpRight);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveUpLeft()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpLeft);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDown()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Down);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDownRight()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownRight);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveDownLeft()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownLeft);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveRight()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Right);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveLeft()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Left);
            if (!IsButtonLock)
            {
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// Resting needs no lock check, since it only changes the frame and state and never the
        /// position.
        /// </summary>
        public override void AtRest()
        {
            Player.PlayerAnimation.SetCurrentRestFrame();
            Player.PlayerAnimation.AtRest = true;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }
        #endregion

        #region Moves
        /// <summary>
        /// The D-pad has no NJDevil moves, so these overrides do nothing.
        /// </summary>
        public override void LeftDirPadPressed()
        {
        }

        public override void UpDirPadPressed()
        {
        }

        public override void RightDirPadPressed()
        {
        }

        public override void DownDirPadPressed()
        {
        }

        /// <summary>
        /// A: hoof kick
        /// </summary>
        public override void AButtonPressed()
        {
            // No attack can start while the defense is active.
            if (!Player.Defense.Active)
            {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
                // SetLock blocks the human input loop for the move's span, because HandleInput
                // there only reads movement and buttons while MoveLock is not Locked.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.KickSpace);
            }
        }

        /// <summary>
        /// X: claw
        /// </summary>
        public override void XButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                // Same as the kick, but PunchSpace sets the lock length.
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Punch;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.PunchSpace);
            }
        }

        /// <summary>
        /// B: fire breath
        /// </summary>
        public override void BButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                // Mana is only checked against the cost here, not spent. A shortfall leaves the
                // state untouched.
                if (Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special1;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special1FrameSpace);
                }
            }
        }

        /// <summary>
        /// Y: evil stare
        /// </summary>
        public override void YButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                // Y and the right bumper follow the B pattern, each with its own mana cost and
                // frame span.
                if (Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special2;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special2FrameSpace);
                }
            }
        }

        /// <summary>
        /// Right bumper: nails
        /// </summary>
        public override void RightBumperPressed()
        {
            if (!Player.Defense.Active)
            {
                if (Player.PlayerData.Mana >= Player.PlayerData.Special3ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special3;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special3FrameSpace);
                }
            }
        }
        #endregion

        #region Special Defense
        /// <summary>
        /// Left bumper: the devil flies on its wings for the defense's duration.
        /// </summary>
        public override void LeftBumperPressed()
        {
            // The defense needs its mana cost and must not already be running, so holding the
            // bumper neither restarts it nor charges twice.
            if (Player.PlayerData.Mana >= Player.PlayerData.DefenseManaBurn && !Player.Defense.Active)
            {
                // Mana is paid once, here, when the defense starts.
                Player.PlayerData.Mana -= Player.PlayerData.DefenseManaBurn;
                Player.Defense.Initialize();
                Player.Defense.DefenseTexture = Player.PlayerAnimation.DefenseTexture;
                Player.Defense.Active = true;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.SpecialDefense;
                // The lock is in milliseconds and equals Duration, so input stays locked for the
                // whole defense unless LeftTriggerPressed clears it.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLockInMilliseconds(Player.Defense.Duration);
            }
        }

        /// <summary>
        /// Left trigger: lands and ends the defense.
        /// </summary>
        public override void LeftTriggerPressed()
        {
            // Has no effect unless the defense is running, so calling it on every frame the
            // trigger is held does nothing after the first call.
            if (Player.Defense.Active)
            {
                // Clears the lock and zeroes the lift count, through a cast that throws unless
                // Player.Defense is an NJDevilDefense. It then resets the timers so the next
                // LeftBumperPressed starts fresh.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLockInMilliseconds(0);
                ((NJDevilDefense)Player.Defense).liftCount = 0;
                Player.Defense.Active = false;
                Player.Defense.TimeLeft = 0f;
                Player.Defense.TotalDurationElapsed = 0f;
            }
        }
        #endregion
    }
}
