/*
 * Animates the NJDevil sprite and runs the timing of its attacks. UpdateFrame is called once per
 * update: it picks a texture and source rectangle from the current move state, fires projectiles
 * and spends mana on set ticks, and opens single-tick melee hit windows on the collision manager.
 * A shared tick counter, frameCount, is set back to zero when the state differs from
 * PlayerState.LastState or when it passes that state's frame space, and frames is the sheet
 * column; the sheet row is the direction index times the frame height. LoadContent reads
 * PlayerRef, so PlayerRef must be set before LoadContent runs. During Special2 a randomly chosen
 * piece of the stare texture is also drawn through DrawCustomSprites.
 */
namespace welsalor 
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

	/// <summary>
	/// Animation for the NJDevil character.  Extends PlayerAnimation.  Reads from this animation
	/// object to determine which frame should be displayed for each move state
	/// </summary>
	class NJDevilPlayerAnimation : PlayerAnimation
	{
        private Texture2D breathCustomTexture;       

        /// <summary>
        /// Counts milliseconds during Special2; once it passes timePerCustomFrame (120), it drops
        /// by 120 and a new custom column is picked.
        /// </summary>
        private float customTotalElapsed = 0f;
        /// <summary>
        /// Scale used when drawing the custom piece, so a 20 by 15 source piece is drawn at 10 by
        /// 7.5.
        /// </summary>
        private float customScale = .5f;
        private float timePerCustomFrame;
        private int customFrameCount = 4;
        private int totalCustomFrames;
        /// <summary>
        /// One offset per direction index, added to ScreenPosition in DrawCustomSprites.
        /// </summary>
        private Vector2[] customPosition = new Vector2[8];
        /// <summary>
        /// A 20 by 15 piece of the texture: the row is chosen by team and the column at random.
        /// </summary>
        private Rectangle customRect;
        /// <summary>
        /// Ticks since the current state began or last wrapped; it goes up by one at the end of
        /// each UpdateFrame call.
        /// </summary>
        private int frameCount = 0;
        /// <summary>
        /// Column index into the current sprite sheet; it carries over between states unless a
        /// state sets it.
        /// </summary>
        private int frames = 0;
        

        /// <summary>
        /// One generator per animation, used for projectile arguments and for the custom column.
        /// </summary>
        private Random random;

        /// <summary>
        /// Creates a new NJDevilPlayerAnimation object.
        /// </summary>
        /// <param name="startDirection">Direction for the player to initially face</param>
        public NJDevilPlayerAnimation(Direction startDirection)
        {
            // The animation starts resting, facing the given direction.
            lastDirection = startDirection;
            PlayerState = new PlayerState();
            PlayerState.MoveState = MoveState.Resting;
            random = new Random();
        }//end constructor

		#region Content Management
		/// <summary>
        /// Overridden from PlayerAnimation.LoadContent, loads the textures and sets the
        /// frame-specific variables for the NJDevil animations.
		/// </summary>
		/// <param name="c">The ContentManager object to load the textures with</param>
		public override void LoadContent(ContentManager c)
		{
            // A frame space is a tick count. For example, rest advances a column when frameCount
            // exceeds 22, then resets it to 0 and the end-of-update increment makes it 1, so each
            // rest column stays up for 23 updates.
            WalkFrames = 4;
            RestFrames = 3;
            DefenseFrames = 2;
            RestFrameSpace = 22;
            WalkFrameSpace = 8;
            DefenseFrameSpace = 32;
            KickFrameSpace = 30;
            PunchFrameSpace = 21;
            KnockDownSpace = 16;
            Special1FrameSpace = 32;
            Special2FrameSpace = 16;
            Special3FrameSpace = 27;
            CurrentFrameCount = 2;
            CenterPositionOffsetY = 75;
            FootPosition = new Vector2(130, 235);
            DisplayRect = new Rectangle(0, 0, 260, 260);
            ShadowDisplayRect = new Rectangle(0, 0, 260, 260);
            WalkDisplayRect = new Rectangle(0, 0, 260, 260);
            RestDisplayRect = new Rectangle(0, 0, 260, 260);
            DefenseRect = new Rectangle(0, 0, 260, 260);
            KickRect = new Rectangle(0, 0, 260, 260);
            PunchRect = new Rectangle(0, 0, 260, 260);
            KnockDownRect = new Rectangle(0, 0, 260, 260);
            Special1Rect = new Rectangle(0, 0, 260, 260);
            Special2Rect = new Rectangle(0, 0, 260, 260);
            Special3Rect = new Rectangle(0, 0, 260, 260);
            drawColorOverlay = true;
            // Reads the team through PlayerRef, so the player reference must already be assigned.
            OpacityColor = GameHelper.getDrawColor(PlayerRef.Team);
            FrameSpace = 26;

            Walk = c.Load<Texture2D>("Character\\NJDevil\\NJDevilWalk");
            Rest = c.Load<Texture2D>("Character\\NJDevil\\NJDevilRest");
            Kick = c.Load<Texture2D>("Character\\NJDevil\\NJDevilKick");
            Punch = c.Load<Texture2D>("Character\\NJDevil\\NJDevilHit");
            KnockDown = c.Load<Texture2D>("Character\\NJDevil\\NJDevilDown");
            Special1 = c.Load<Texture2D>("Character\\NJDevil\\NJDevilFly");
            Special2 = c.Load<Texture2D>("Character\\NJDevil\\NJDevilStare");
            Special3 = c.Load<Texture2D>("Character\\NJDevil\\NJDevilPine");
            SpecialDefense = c.Load<Texture2D>("Character\\NJDevil\\Shadow");
            // The shadow and the special defense share one texture, and hasCustomShadow marks that
            // a character-specific shadow is used.
            ShadowTexture = SpecialDefense;
            hasCustomShadow = true;

             // Projectile Textures
            Projectile1 = c.Load<Texture2D>("Projectile\\NJDevilBreath");
            Projectile2 = c.Load<Texture2D>("Projectile\\NJDevilEvilStare");
            Projectile3 = c.Load<Texture2D>("Projectile\\NJDevilNails");
            // The defense is shown with the Special1 texture.
            DefenseTexture = Special1;
            StunnedTexture = c.Load<Texture2D>("Extras\\StunnedAnimation");
            StunnedOffset = new Vector2(125, 75);

            breathCustomTexture = c.Load<Texture2D>("Character\\NJDevil\\Shadow");
            timePerCustomFrame = 120f;
            totalCustomFrames = 4;
            customRect = new Rectangle(0, 0, 20, 15);
            // Picks the team's row: the row is 15 pixels tall, so team value 2 gives Y = 30.
            customRect.Y = 15 * (int)PlayerRef.Team;

            // Offsets are indexed by the integer value of a Direction, in eight entries.
            customPosition[0] = new Vector2(123, 160);
            customPosition[1] = new Vector2(140, 144);
            customPosition[2] = new Vector2(147, 131);
            customPosition[3] = new Vector2(145, 125);
            customPosition[4] = new Vector2(125, 128);
            customPosition[5] = new Vector2(110, 119);
            customPosition[6] = new Vector2(104, 128);
            customPosition[7] = new Vector2(107, 143);
            
            // UpdateFrame clears both flags at the start of every update, so this value only lasts
            // until the first update.
            PlayerRef.CollisionManager.KickActive = true;
            PlayerRef.CollisionManager.PunchActive = false;

            // Base LoadContent runs last, after this class has set every frame value and texture.
            init();
            SetCurrentRestFrame();
            base.LoadContent(c);
		}//end LoadContent

        /// <summary>
        /// Sets the current walk frame based on the move parameter.
        /// </summary>
        /// <param name="move">The current direction that the Player object running in.</param>
        public override void SetCurrentWalkFrame(Direction move)
        {
            // Walking updates the last direction too, so a later rest faces the way the character
            // last walked.
            currentDirection = move;
            lastDirection = move;
        }//end SetCurrentWalkFrame
		
        /// <summary>
        /// Sets the current resting frame based on the move parameter.
        /// </summary>
        /// <param name="move">The last direction that the Player object ran in.</param>
        public override void SetCurrentRestFrame(Direction move)
        {
            // Only the current direction changes, and the parameterless overload below does
            // nothing, so resting keeps whatever currentDirection already holds.
            currentDirection = move;
        }//end SetCurrentRestFrame

        /// <summary>
        /// Sets the current resting frame based on the last direction that the Player
        /// object was running in.
        /// </summary>
        public override void SetCurrentRestFrame()
        {
        }//end SetCurrentRestFrame

		/// <summary>
		/// Updates the current frame.  Depending on the states, this will cycle through different
		/// frames in the animation, setting the DisplayRect, DisplayOrigin, and CurrentFrame
		/// for the NJDevil.
		/// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values</param>
		public override void UpdateFrame(GameTime gameTime)
		{
            // Custom drawing and both melee flags start off each update; only the exact ticks in
            // the cases below turn them back on.
            DrawCustom = false;
            PlayerRef.CollisionManager.PunchActive = false;
            PlayerRef.CollisionManager.KickActive = false;

            // A stun lasts only while the move lock is held; it is cleared once the lock releases.
            if (!PlayerState.MoveLock.Locked)
                PlayerRef.PlayerControl.IsStunned = false;

			switch(PlayerState.MoveState)
			{
				case MoveState.Resting:
                    // On entering rest the counter is set past RestFrameSpace, so the check below
                    // advances the column at once and sets DisplayRect to the rest rectangle.
                    if (PlayerState.LastState != MoveState.Resting)
                        frameCount = RestFrameSpace + 1;

                    if (frameCount > RestFrameSpace)
                    {
                        frameCount = 0;
                        frames++;
                        DisplayRect = RestDisplayRect;
                        // With 3 rest frames the column cycles 0, 1, 2; a column left over from
                        // another state, such as 2, becomes 3 after the increment and wraps to 0.
                        if (frames > RestFrames - 1)
                            frames = 0;
                    }

                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Rest;
                    PlayerState.LastState = MoveState.Resting;
					break;
				case MoveState.Walking:
                    // A stunned walk turns into rest for the next update; the rest of this case
                    // still runs now.
                    if(PlayerRef.PlayerControl.IsStunned)
                        PlayerState.MoveState = MoveState.Resting;
                    // Walking does not reset frameCount on entry, so a counter left high by the
                    // previous state advances the column on the first walking update.
                    if (frameCount > WalkFrameSpace)
                    {
                        frameCount = 0;
                        frames++;
                        DisplayRect = WalkDisplayRect;
                        if (frames > WalkFrames - 1)
                            frames = 0;
                    }

                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Walk;
                    PlayerState.LastState = MoveState.Walking;
                    break;
                case MoveState.KnockDown:
                    // The counter is split into thirds of DefenseSpace: if DefenseSpace were 30,
                    // ticks 0 to 9 show column 0, ticks 10 to 19 column 1, and later ticks column
                    // 2. LastState is not updated here, so the next state compares against the
                    // state before the knockdown.
                    DisplayRect = KnockDownRect;
                    if (frameCount < (DefenseSpace / 3))
                    {
                        frames = 0;
                    }
                    else if (frameCount < (2 * DefenseSpace / 3))
                    {
                        frames = 1;
                    }
                    else
                    {
                        frames = 2;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = KnockDown;
                    break;
                case MoveState.SpecialDefense:
                    if (PlayerState.LastState != MoveState.SpecialDefense)
						frameCount = 0;
                    // Ticks 0 to 11 show column 0 and ticks 12 to 23 column 1; there is no wrap,
                    // so column 2 is held for the rest of the defense.
                    if (frameCount < 12)
						frames = 0;
					else if (frameCount < 24)
						frames = 1;
					else
						frames = 2;
                    DisplayRect = DefenseRect;
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = SpecialDefense;
                    PlayerState.LastState = MoveState.SpecialDefense;
					break;
                case MoveState.Special1:
                    if (PlayerState.LastState != MoveState.Special1)
                        frameCount = 0;
                    // The breath loops: after tick 32 the counter goes back to 0, giving a cycle
                    // of 33 updates.
                    if (frameCount > Special1FrameSpace)
                        frameCount = 0;
                    if (frameCount < 12)
                        frames = 0;
                    else if (frameCount < 24)
                        frames = 1;
                    else
                        frames = 2;
                    // A breath fires on ticks 0, 4, 8 and so on up to 32, which is 9 shots per
                    // 33-update cycle, and each shot spends Special1ManaBurn and adds it to the
                    // stats. A stun is checked only on these ticks.
                    if (frameCount % 4 == 0)
                    {
                        PlayerRef.ProjectileManager.ProjectileList.Add(new NJDevilBreath(PlayerRef, random.Next()));
                        PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special1ManaBurn;
                        PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special1ManaBurn;
                        PlayerRef.PlayerStatData.ShotsFired++;
                        AudioManager.PlayCue("NJDevilBreath");
                        if (PlayerRef.PlayerControl.IsStunned)
                            PlayerState.MoveState = MoveState.Resting;
                    }
                    
                    DisplayRect = Special1Rect;
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Special1;
                    PlayerState.LastState = MoveState.Special1;
                    break;
                case MoveState.Special2:
                    DrawCustom = true;
                    // Uses only the milliseconds part of the elapsed time.
                    customTotalElapsed += gameTime.ElapsedGameTime.Milliseconds;

                    if (customTotalElapsed > timePerCustomFrame)
                    {
                        customTotalElapsed -= timePerCustomFrame;
                        customFrameCount++;
                        customFrameCount %= totalCustomFrames;
                        // The new column is one of X = 0, 20, 40 or 60.
                        customRect.X = 20 * random.Next(0, 4);
                    }
                    if (PlayerState.LastState != MoveState.Special2)
                        frameCount = 0;
                    if (frameCount > Special2FrameSpace)
                        frameCount = 0;
                    DisplayRect = Special2Rect;
                    // Ticks 0 to 7 show column 0 and later ticks column 1. The counter wraps after
                    // 16, so one stare fires per 17-update cycle, on tick 10.
                    if (frameCount < 8)
                    {
                        frames = 0;
                    }
                    else
                    {
                        frames = 1;
                        if (frameCount == 10)
                        {
                            // The third argument comes from the range 28 to 899, because
                            // Random.Next excludes its upper bound.
                            PlayerRef.ProjectileManager.ProjectileList.Add(new NJDevilStare(PlayerRef, 0, random.Next(28, 900)));
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired++;
                            AudioManager.PlayCue("NJDevilStare");
                            
                        }
                        if (PlayerRef.PlayerControl.IsStunned)
                            PlayerState.MoveState = MoveState.Resting;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Special2;
                    PlayerState.LastState = MoveState.Special2;
                    break;
                case MoveState.Special3:
                    if (PlayerState.LastState != MoveState.Special3)
						frameCount = 0;
                    if (frameCount > Special3FrameSpace)
						frameCount = 0;
					DisplayRect = Special3Rect;
					// Ticks 0 to 6 show column 0, ticks 7 to 14 column 1, and ticks 15 to 27
					// column 2 before the wrap.
					if (frameCount < 7)
					{
						frames = 0;
					}
                    else if (frameCount < 15)
                    {
                        frames = 1;
                    }
                    else
                    {
                        frames = 2;
                        if (frameCount == 19)
                        {
                            // Five nails are made on tick 19 with indices 0 to 4. ShotsFired goes
                            // up by five, but mana is spent only once per volley.
                            for (int i = 0; i < 5; i++)
                            {
                                PlayerRef.ProjectileManager.ProjectileList.Add(new NJDevilNails(PlayerRef, i));
                                PlayerRef.PlayerStatData.ShotsFired++;
                            }
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special3ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special3ManaBurn;
                            AudioManager.PlayCue("NJDevilNails");
                            
                        }
                        if (PlayerRef.PlayerControl.IsStunned)
                            PlayerState.MoveState = MoveState.Resting;
                                                                            

                    }
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Special3;
                    PlayerState.LastState = MoveState.Special3;
					break;
                case MoveState.Kick:
                    // On its first six ticks the kick shows column 0 and calls UpdatePosition(3)
                    // each tick.
                    MeleeAttackFrame = 2;
                    // This takes the column from before this update's column is worked out below.
                    CurrentFrameIndex = frames;
                    if (PlayerState.LastState != MoveState.Kick)
					{
						frameCount = 0;
                    }
                    if (frameCount > KickFrameSpace)
						frameCount = 0;
					DisplayRect = KickRect;
					if (frameCount < 6)
					{
						frames = 0;
                        UpdatePosition(3);
                    }
                    else
                    {
                        frames = 1;
                        if (frameCount % 3 == 0)
                        {
                            // Steps the direction index by one, wrapping 7 to 0, on ticks 6, 9 and
                            // so on up to 30, nine steps per cycle. lastDirection is not changed.
                            currentDirection = (Direction)(((int)currentDirection + 1) % 8);
                            
                        }
                        // The kick can hit on tick 12 only, and the flags are cleared on every
                        // other tick.
                        if (frameCount == 12) 
                        {
                            PlayerRef.CollisionManager.KickCanHit = true;
                            PlayerRef.CollisionManager.KickActive = true;
                        }
                        else
                        {
                            PlayerRef.CollisionManager.KickCanHit = false;
                            PlayerRef.CollisionManager.KickActive = false;
                        }
                    }
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Kick;
                    if (PlayerRef.PlayerControl.IsStunned)
                        PlayerState.MoveState = MoveState.Resting;
                    PlayerState.LastState = MoveState.Kick;
                    break;
                case MoveState.Punch:
                    MeleeAttackFrame = 2;
                    CurrentFrameIndex = frames;
                    if (PlayerState.LastState != MoveState.Punch)
					{
						frameCount = 0;
                    }
                    // This is checked before the wrap below, so the punch can hit only on tick 18
                    // of each 22-update cycle.
                    if (frameCount == 18)
                    {
                        PlayerRef.CollisionManager.PunchCanHit = true;
                        PlayerRef.CollisionManager.PunchActive = true;
                    }
                    else
                    {
                        PlayerRef.CollisionManager.PunchCanHit = false;
                        PlayerRef.CollisionManager.PunchActive = false;
                    }
                    if (frameCount > PunchFrameSpace)
						frameCount = 0;
					DisplayRect = PunchRect;
					// Ticks 0 to 6 show column 0, ticks 7 to 15 column 1, and ticks 16 to 21
					// column 2.
					if (frameCount < 7)
						frames = 0;
					else if (frameCount < 16)
					{
						frames = 1;
					}
					else
					{
						frames = 2;
                    }
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Punch;
                    if (PlayerRef.PlayerControl.IsStunned)
                        PlayerState.MoveState = MoveState.Resting;
                    PlayerState.LastState = MoveState.Punch;
					break;

			
			}
            // The lock is updated after the state has been handled; the tick then advances, and
            // base.UpdateFrame runs last.
            PlayerState.MoveLock.UpdateLock(PlayerRef);
			frameCount++;
			base.UpdateFrame(gameTime);
		}//end UpdateFrame

        public override void DrawCustomSprites(SpriteBatch spriteBatch, BattleMap battleMap)
        {
            // Draws the chosen custom piece from the Projectile2 texture at the offset for the
            // current direction, at customScale, with no rotation.
            spriteBatch.Draw(Projectile2, ScreenPosition + customPosition[((int)CurrentDirection)], customRect, Color.White, 0, Vector2.Zero, customScale, SpriteEffects.None, 0);
        }
        public override void PlayHitByMeleeFX()
        {
            // Plays this character's hit sound when it is struck by a melee attack.
            AudioManager.PlayCue("NJDevilHit");
        }
        #endregion
	}
}
