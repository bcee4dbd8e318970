namespace welsalor
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

	/// <summary>
	/// This class extends the PlayerControl class and implements all the necessary
	/// methods for the player characters.  Classes such as CyborgPlayerControlHuman
	/// and CyborgPlayerControlAI will extend this class and handle the human user
	/// input and the artificial intelligence, respecitvely, by calling the methods
	/// contained within this class as necessary.
	/// </summary>
	public class CyborgPlayerControl : PlayerControl
	{
        /// <summary>
        /// RunSpeed starts at this value, and cancelling a special defense restores it to this
        /// constant, not to whatever speed was set before.
        /// </summary>
        public const float DEFAULT_SPEED = 3.2f;
        /// <summary>
        /// The move methods step by these per-axis fields, not by RunSpeed. At their initial 0, a
        /// move changes the facing and state but not the position until they are assigned.
        /// </summary>
        public float RUNSPEED_LEFT_RIGHT = 0;
        public float RUNSPEED_UP_DOWN = 0;

		public CyborgPlayerControl() : base()
		{
			RunSpeed = DEFAULT_SPEED;
		}

        #region Character Movements

        public override void MoveUp()
        {
            // The walk frame is set before the lock check, so the character turns to face the
            // input even while a move lock holds its position and state.
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Up);
            if (!IsButtonLock)
            {
                // Up is a negative Y step, so the Y axis grows downward.
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }//end MoveUp

        public override void MoveUpRight()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpRight);
            if (!IsButtonLock)
            {
                // Each axis is checked against its own collision side, so a diagonal blocked on
                // one side still slides along the other axis.
                if (!Player.CollisionManager.Right)
                    Player.CollisionManager.ChangeCharacterPositionX(RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }//end MoveUpRight

        public override void MoveUpLeft()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.UpLeft);
            if (!IsButtonLock)
            {
                // Left is the negative X step, mirroring MoveRight.
                if (!Player.CollisionManager.Left)
                    Player.CollisionManager.ChangeCharacterPositionX(-RUNSPEED_LEFT_RIGHT);
                if (!Player.CollisionManager.Top)
                    Player.CollisionManager.ChangeCharacterPositionY(-RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }//end MoveUpLeft

        public override void MoveDown()
        {
            Player.PlayerAnimation.SetCurrentWalkFrame(Direction.Down);
            if (!IsButtonLock)
            {                
                // Down is a positive Y step, the opposite of MoveUp.
                if (!Player.CollisionManager.Bottom)
                    Player.CollisionManager.ChangeCharacterPositionY(RUNSPEED_UP_DOWN);
                Player.PlayerAnimation.AtRest = false;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Walking;
            }
        }//end MoveDown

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
        }//end MoveDownRight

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
        }//end MoveDownLeft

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
        }//end MoveRight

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
        }//end MoveLeft

        public override void AtRest()
        {
            // This runs even under a button lock, so resting always resets the frame and state.
            Player.PlayerAnimation.SetCurrentRestFrame();
            Player.PlayerAnimation.AtRest = true;
            Player.PlayerAnimation.PlayerState.MoveState = MoveState.Resting;
        }//end AtRest
        #endregion

        #region Moves
        /// <summary>
        /// The directional pad triggers nothing for this character, but the overrides must still
        /// exist.
        /// </summary>
        public override void LeftDirPadPressed()
        {
             
        }//end LeftDirPadPressed

        public override void UpDirPadPressed()
        {
            
        }//end UpDirPadPressed

        public override void RightDirPadPressed()
        {
            
        }//end RightDirPadPressed

        public override void DownDirPadPressed()
        {
           
        }//end DownDirPadPressed

        #region Cyborg Melee Attacks

        /// <summary>
        /// This method can be called if the player has pressed "A", keyboard 'Z', or does the
        /// action on their control stick which maps to the "A" button.  This method will
        /// assess validity of action, then update the player's current state.
        /// </summary>
        public override void AButtonPressed()
        {
            // Melee attacks are refused while a special defense is active, so the defense's move
            // state and lock are never overwritten.
            if (!Player.Defense.Active)
            {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Kick;
                // The move lock is sized in animation frames, so the kick holds the player for the
                // length of its frame span.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.KickSpace);
            }
        }//end AButtonPressed

        /// <summary>
        /// This method can be called if the player has pressed "X", keyboard 'X', or does the
        /// action on their control stick which maps to the "X" button.  This method will
        /// assess validity of action, then update the player's current state.
        /// </summary>
        public override void XButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.Punch;
                Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.PunchSpace);
            }
        }//end XButtonPressed

        #endregion

        #region Cyborg Special Moves

        /// <summary>
        /// This method can be called if the player has pressed "B", keyboard 'C', or does the
        /// action on their control stick which maps to the "B" button.  This method will
        /// assess validity of action, then update the player's current state.
        /// </summary>
        public override void BButtonPressed()
        {
            if (!Player.Defense.Active)
            { 
                // Mana is only compared here, never deducted, and an equal amount is enough: with
                // Mana 20 and a burn of 20 the move starts.
                if (Player.PlayerData.Mana >= Player.PlayerData.Special1ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special1;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special1FrameSpace);
                }
            }
        }//end BButtonPressed

        /// <summary>
        /// This method can be called if the player has pressed "Y", keyboard 'V', or does the
        /// action on their control stick which maps to the "Y" button.  This method will
        /// assess validity of action, then update the player's current state.
        /// </summary>
        public override void YButtonPressed()
        {
            if (!Player.Defense.Active)
            {
                if (Player.PlayerData.Mana >= Player.PlayerData.Special2ManaBurn)
                {
                    Player.PlayerAnimation.PlayerState.MoveState = MoveState.Special2;
                    Player.PlayerAnimation.PlayerState.MoveLock.SetLock(Player.PlayerAnimation.Special2FrameSpace);
                }
            }
        }//end YButtonPressed
		#endregion
		#endregion	//end of Moves

        #region Special Defense

        /// <summary>
        /// Invoked when the left bumper is pressed by the player.  If the player has
        /// enough mana, and is not already performing a special defense, this method
        /// will take the player's mana, initialize and activate the defense, stop the
        /// player, set the player's current state to special defense, and lock the
        /// player's moves for the duration of the defense.
        /// </summary>
        public override void LeftBumperPressed()
        {
       
            // The defense cannot be restarted while active, so its mana is never taken twice for
            // one activation.
            if (Player.PlayerData.Mana >= Player.PlayerData.DefenseManaBurn && !Player.Defense.Active)
            {
                // Mana is taken before Initialize. The check above guarantees it stays at or above
                // zero, e.g. 30 - 25 leaves 5.
                Player.PlayerData.Mana -= Player.PlayerData.DefenseManaBurn;
                Player.Defense.Initialize();    //This needs to be here so that the set active version will contain the correct durtaion and attributes
                Player.Defense.Active = true;
                // Speed is zeroed through the player's control object, and only LeftTriggerPressed
                // restores it.
                Player.PlayerControl.RunSpeed = 0f;
                Player.Defense.DefenseTexture = Player.PlayerAnimation.DefenseTexture;
                Player.PlayerAnimation.PlayerState.MoveState = MoveState.SpecialDefense;

                // This must follow Initialize, because Duration is read from the freshly
                // initialized defense. The lock is in milliseconds here, unlike the frame-based
                // attack locks.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLockInMilliseconds(Player.Defense.Duration);
            }
        }//end LeftBumperPressed

        /// <summary>
        /// Invoked when the left trigger is pressed by the player.  If the player
        /// is currently using a special defense, this method will update the player's
        /// move lock to zero, set the player's speed back to normal, deactivate the
        /// defense and reset defense time.
        /// </summary>
        public override void LeftTriggerPressed()
        {
            // Nothing happens unless a defense is active, so this never resets speed or the lock
            // during normal movement or attacks.
            if (Player.Defense.Active){
                Player.Defense.TimeLeft = 0f;
                // A zero lock frees the player at once instead of waiting out the rest of the
                // defense duration.
                Player.PlayerAnimation.PlayerState.MoveLock.SetLockInMilliseconds(0);
                // Speed returns to DEFAULT_SPEED no matter what RunSpeed was before the defense.
                Player.PlayerControl.RunSpeed = DEFAULT_SPEED;
                Player.Defense.Active = false;
                Player.Defense.TimeLeft = 0f;
                // Elapsed time is cleared so the next activation starts its timing from zero.
                Player.Defense.TotalDurationElapsed = 0f;
            }
        }//end LeftTriggerPressed
        #endregion

        #region Special Move 3

        /// <summary>
        /// Invoked when the right bumper is pressed by the player.  If the player has
        /// enough mana, and is not performing a special defense, this method
        /// will set the player's current state to special3 and update the player's
        /// move lock with the correct frame space.
        /// </summary>
        public override void RightBumperPressed()
        {

            
            // The third special is blocked during a defense, like the other specials, and its mana
            // is compared but not deducted here.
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
	}//end class
}
