/*
 * Maps controller actions to the Ninja's movement, attacks and defense. Each Move method turns the
 * walk frame toward the input, then, unless IsButtonLock is set, shifts the position through the
 * CollisionManager one axis at a time, skipping any axis whose edge flag is set, and marks the
 * animation as walking. Attack and special buttons set a MoveState and lock it for that move's
 * frame span, but only while Defense is inactive; specials also need enough mana. The left bumper
 * and left trigger start and end the defense shield, which shares mana and opacity with the
 * animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// Used for horizontal movement of the Ninja character.
    /// </summary>
    public class NinjaPlayerControl : PlayerControl
    {
        /// <summary>
        /// Assigned to the base RunSpeed in the constructor; the Move methods below step by
        /// RUNSPEED_LEFT_RIGHT and RUNSPEED_UP_DOWN instead.
        /// </summary>
        public const float DEFAULT_SPEED = 3.6f;

        /// <summary>
        /// Per-call horizontal and vertical step sizes used by every Move method. Both start at
        /// 0.0f, so until other code assigns them, a move call changes the frame and state but
        /// leaves the position unchanged.
        /// </summary>
        public float RUNSPEED_LEFT_RIGHT = 0.0f,
            RUNSPEED_UP_DOWN = 0.0f;

        public NinjaPlayerControl()
        {
            RunSpeed = DEFAULT_SPEED;
        }

        public override void MoveUp()
        {
            // The facing frame is set before the lock check, so the Ninja turns toward the input
            // even while a locked move plays.
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Up);
            if (!IsButtonLock)
            {
                // Y grows downward on screen, so moving up passes a negative step; the Top flag
                // blocks only this axis.
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        public override void MoveUpRight()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpRight);
            if (!IsButtonLock)
            {
                // Each axis is checked on its own, so against a right wall an up-right input still
                // moves the Ninja up.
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
        /// Called when no direction is held; switches to the rest frame and Resting state
        /// regardless of IsButtonLock.
        /// </summary>
        public override void AtRest()
        {
            Player.PlayerAnimation.SetCurrentRestFrame();
            Player.PlayerAnimation.AtRest = true;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }
        /// <summary>
        /// The direction pad takes no extra action for this character.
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
        public override void AButtonPressed()
        {
            // Attacks are ignored while the shield is up, which keeps the SpecialDefense state and
            // its lock in place.
            if (!Player.Defense.Active)
            {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
                // The lock keeps the Kick state for the frames given by KickSpace.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.KickSpace);
            }
        }
        
        public override void XButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Punch;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.PunchSpace);
            }
        }
        
        public override void BButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                // Mana is only compared here, not subtracted; with Mana 10 and Special1ManaBurn 15
                // the press does nothing.
                if (Player.PlayerData.Mana >=
                    Player.PlayerData.Special1ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special1;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special1FrameSpace);
                }
            }
        }
        
        public override void YButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                // Same test as the B button, using Special2ManaBurn and Special2FrameSpace.
                if (Player.PlayerData.Mana >=
                    Player.PlayerData.Special2ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special2;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special2FrameSpace);
                }
            }
        }

        public override void LeftBumperPressed()
        {
            // Requires both enough mana and no active shield, so repeated presses cannot stack
            // shields or charge twice.
            if (Player.PlayerData.Mana >=
                Player.PlayerData.DefenseManaBurn &&
                !Player.Defense.Active)
            {
                // The cost is paid up front: with Mana 50 and DefenseManaBurn 20, Mana becomes 30
                // before the shield starts.
                Player.PlayerData.Mana -=
                    Player.PlayerData.DefenseManaBurn;
                // Initialize runs first, then the shield takes the animation's defense texture and
                // the Ninja's current position.
                Player.Defense.Initialize();
                Player.Defense.DefenseTexture =
                    Player.PlayerAnimation.DefenseTexture;
                Player.Defense.Position =
                    Player.PlayerAnimation.PlayerPosition;
                Player.Defense.Active = true;
                // Alpha 127 draws the Ninja half transparent while shielded; LeftTriggerPressed
                // restores 255.
                Player.PlayerAnimation.setOpacityColor(127);
                Player.PlayerAnimation.PlayerState.MoveState =
                    MoveState.SpecialDefense;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.DefenseSpace);
            }
        }

        public override void LeftTriggerPressed()
        {
            // Ends an active shield early, restoring full opacity and zeroing both shield timers;
            // the mana paid in LeftBumperPressed is not returned.
            if (Player.Defense.Active)
            {
                Player.PlayerAnimation.setOpacityColor(255);
                Player.Defense.Active = false;
                Player.Defense.TimeLeft = 0;
                Player.Defense.TotalDurationElapsed = 0;
            }
        }

        public override void RightBumperPressed()
        {
            if (!Player.Defense.Active)
            {
                // Same pattern as the B and Y buttons, with Special3ManaBurn as the threshold and
                // Special3FrameSpace as the lock.
                if (Player.PlayerData.Mana >=
                    Player.PlayerData.Special3ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special3;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special3FrameSpace);
                }
            }
        }
    }
}
