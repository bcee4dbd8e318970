using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    #region Alien Player Control
    /// <summary>
    /// Methods for Handling the Alien Player Input Control.
    /// </summary>
    public class AlienPlayerControl : PlayerControl
    {

        #region Methods

        /// <summary>
        /// Assigned to the inherited RunSpeed in the constructor. The move methods below do not
        /// read it; they use the two RUNSPEED fields instead.
        /// </summary>
        public const float DEFAULT_SPEED = 3.6f;

        //Speed Fileds
        public float RUNSPEED_LEFT_RIGHT = 0.0f;
        /// <summary>
        /// Both fields start at zero, so the move methods shift the position by nothing until they
        /// are assigned. Each is applied in full on its axis, including during diagonal moves.
        /// </summary>
        public float RUNSPEED_UP_DOWN = 0.0f;

        public AlienPlayerControl()
        {
            this.RunSpeed = DEFAULT_SPEED;
        }



        /// <summary>
        /// The method used when the direction is UP
        /// </summary>
        public override void MoveUp()
        {
            // The facing frame is set before the lock check. The character still turns to face Up
            // while IsButtonLock holds; only the movement and the walking state are held back.
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Up);

            if (!this.IsButtonLock)
            {
                // Screen Y grows downward, so moving up is a negative offset. The step is skipped
                // while the top side is blocked.
                if (!this.Player.CollisionManager.Top)
                    this.Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);

                // These are set even when the top side is blocked, so pushing into a wall still
                // plays the walk animation.
                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when the diection is UP_RIGHT
        /// </summary>
        public override void MoveUpRight()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpRight);

            if (!this.IsButtonLock)
            {
                // Each axis is tested separately, so a blocked right side still lets the character
                // slide upward. With both speeds at 3.6, a diagonal step covers about 5.09 units
                // (3.6 times the square root of two), not 3.6.
                if (!this.Player.CollisionManager.Right)
                    this.Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);

                if (!this.Player.CollisionManager.Top)
                    this.Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);


                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when the direction is UP_LEFT
        /// </summary>
        public override void MoveUpLeft()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpLeft);

            if (!this.IsButtonLock)
            {
                // Left is a negative X offset. A blocked left side still allows the upward part of
                // the move.
                if (!this.Player.CollisionManager.Left)
                    this.Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);

                if (!this.Player.CollisionManager.Top)
                    this.Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);


                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when Diretion is DOWN
        /// </summary>
        public override void MoveDown()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Down);

            if (!this.IsButtonLock)
            {
                // Down is a positive Y offset, the opposite of MoveUp.
                if (!this.Player.CollisionManager.Bottom)
                    this.Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);

                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;

            }
        }

        /// <summary>
        /// The method used when direction is DOWN_RIGHT
        /// </summary>
        public override void MoveDownRight()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownRight);

            if (!this.IsButtonLock)
            {
                if (!this.Player.CollisionManager.Right)
                    this.Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);

                if (!this.Player.CollisionManager.Bottom)
                    this.Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);


                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when direction is DOWN_LEFT
        /// </summary>
        public override void MoveDownLeft()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.DownLeft);


            if (!this.IsButtonLock)
            {
                if (!this.Player.CollisionManager.Left)
                    this.Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);

                if (!this.Player.CollisionManager.Bottom)
                    this.Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);


                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when direction is RIGHT
        /// </summary>
        public override void MoveRight()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Right);

            if (!this.IsButtonLock)
            {
                if (!this.Player.CollisionManager.Right)
                    this.Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);

                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when direction is LEFT
        /// </summary>
        public override void MoveLeft()
        {
            this.Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Left);


            if (!this.IsButtonLock)
            {
                if (!this.Player.CollisionManager.Left)
                    this.Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);


                this.Player.PlayerAnimation.AtRest = false;
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }

        /// <summary>
        /// The method used when the character is not being controlled
        /// </summary>
        public override void AtRest()
        {
            // This does not check IsButtonLock. Whenever no direction is held, the character
            // always returns to the rest frame and the Resting state.
            this.Player.PlayerAnimation.SetCurrentRestFrame();
            this.Player.PlayerAnimation.AtRest = true;
            this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }

        /// <summary>
        /// Holds useful code for when the left dpad is pressed in a frame
        /// </summary>
        public override void LeftDirPadPressed()
        {

        }

        /// <summary>
        /// Holds useful code for when the up dpad is pressed in a frame
        /// </summary>
        public override void UpDirPadPressed()
        {

        }

        /// <summary>
        /// Holds useful code for when the right dpad is pressed in a frame
        /// </summary>
        public override void RightDirPadPressed()
        {

        }

        /// <summary>
        /// Holds useful code for when the down dpad is pressed in a frame
        /// </summary>
        public override void DownDirPadPressed()
        {

        }

        /// <summary>
        /// Holds useful code for when the A button is pressed
        /// </summary>
        public override void AButtonPressed()
        {
            // Attacks cannot start while the shield is active. The lock length comes from
            // KickSpace.
            if (!this.Player.Defense.Active)
            {
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
                this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.KickSpace);
            }
        }

        /// <summary>
        /// Holds useful code for when the B button is pressed
        /// </summary>
        public override void BButtonPressed()
        {
            if (!this.Player.Defense.Active)
            {
                // Mana is only compared here, not deducted. A value exactly equal to the cost is
                // enough.
                if (this.Player.PlayerData.Mana >= this.Player.PlayerData.Special1ManaBurn)
                {
                    this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special1;
                    this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.Special1FrameSpace);
                }
            }
        }

        /// <summary>
        /// Holds useful code for when the X button is pressed
        /// </summary>
        public override void XButtonPressed()
        {
            if (!this.Player.Defense.Active)
            {
                this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Punch;
                this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.PunchSpace);
            }
        }

        /// <summary>
        /// Holds useful code for when the Y button is pressed
        /// </summary>
        public override void YButtonPressed()
        {
            if (!this.Player.Defense.Active)
            {
                // This negated test matches Mana >= Special2ManaBurn, so equal mana is enough.
                if (!(this.Player.PlayerData.Mana < this.Player.PlayerData.Special2ManaBurn))
                {
                    this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special2;
                    this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.Special2FrameSpace);
                }
            }
        }

        /// <summary>
        /// Holds useful code for when the Left Bumper button is pressed in a frame
        /// </summary>
        public override void LeftBumperPressed()
        {
            // The mana test comes before the Active test, and only the inner branch subtracts.
            // Pressing again while the shield is up costs nothing. With Mana 50 and
            // DefenseManaBurn 20, one activation leaves 30.
            if (this.Player.PlayerData.Mana >= this.Player.PlayerData.DefenseManaBurn)
            {
                if (!this.Player.Defense.Active)
                {
                    this.Player.PlayerData.Mana -= this.Player.PlayerData.DefenseManaBurn;
                    // Initialize runs first, so the texture, position and flag assigned below take
                    // effect after whatever it sets.
                    this.Player.Defense.Initialize();
                    this.Player.Defense.DefenseTexture = this.Player.PlayerAnimation.DefenseTexture;
                    this.Player.Defense.Position = this.Player.PlayerAnimation.PlayerPosition;
                    this.Player.Defense.Active = true;
                    // 127 is about half of the full 255, so both the player and the shield are
                    // drawn semi-transparent while it lasts.
                    this.Player.PlayerAnimation.setOpacityColor(127);
                    this.Player.Defense.setOpacityColor(127);
                    this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.SpecialDefense;
                    this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.DefenseSpace);
                }
            }
        }

        /// <summary>
        /// Holds useful code for when the Left Trigger is pressed
        /// </summary>
        public override void LeftTriggerPressed()
        {
            // Ends the shield early without returning any mana, and zeroes both timers. Only the
            // player's opacity goes back to 255; the shield's opacity keeps its current value.
            if (this.Player.Defense.Active)
            {
                this.Player.PlayerAnimation.setOpacityColor(255);
                this.Player.Defense.Active = false;
                this.Player.Defense.TimeLeft = 0.0f;
                this.Player.Defense.TotalDurationElapsed = 0.0f;
            }
        }


        /// <summary>
        /// Holds useful code for when the Right Bumper is pressed
        /// </summary>
        public override void RightBumperPressed()
        {
            // Like the other attacks, this is blocked while the shield is active, and the mana is
            // only compared.
            if (!this.Player.Defense.Active)
            {
                if (this.Player.PlayerData.Mana >= this.Player.PlayerData.Special3ManaBurn)
                {
                    this.Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special3;
                    this.Player.PlayerAnimation.PlayerState.MoveLock.SetLock(this.Player.PlayerAnimation.Special3FrameSpace);
                }
            }
        }


        #endregion
    }
    #endregion
}
