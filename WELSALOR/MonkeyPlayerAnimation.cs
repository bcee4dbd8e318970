/*
 * Drives the monkey character's sprite and attacks as a per-call state machine: UpdateFrame counts
 * its own calls in frameCount and, by the current MoveState, picks a sprite sheet, a column
 * (frames) and a row (direction). It fires projectiles, spends mana and opens kick or punch
 * collision at fixed counts. LoadContent must run before UpdateFrame, because it sets the frame
 * spacings, rectangles and textures that every state reads. PlayerRef and TeamColor must be set
 * before LoadContent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace welsalor
{
	/// <summary>
	/// Animation for the monkey player character.
	/// </summary>
	class MonkeyPlayerAnimation : PlayerAnimation
	{
		private float customTotalElapsed = 0.0f;		// Time elapsed before drawing custom sprites
		private float timePerCustomFrame;				// Time per animation of custom sprites
		private int totalCustomFrames;					// Total number of custom frames to display
		private int customFrameCount = 0;				// Count of the current frame
		private Rectangle customRect;					// Display rect for the custom spirte sheet
		/// <summary>
		/// LoadContent fills one entry for each of the eight directions, indexed by the Direction
		/// value cast to int.
		/// </summary>
		private Vector2[] customPosition = new Vector2[8];    // List of custom positions
		private Random random;

		/// <summary>
		/// frameCount counts UpdateFrame calls within the current column or attack cycle; frames is
		/// the sheet column currently shown.
		/// </summary>
		private int frameCount = 0;
		private int frames = 0;

		/// <summary>
		/// The character starts resting, facing startDirection.
		/// </summary>
		public MonkeyPlayerAnimation(Direction startDirection)
		{
			lastDirection = startDirection;
			PlayerState = new PlayerState();
			PlayerState.MoveState = MoveState.Resting;
		}

		public override void LoadContent(ContentManager c)
		{
            random = new Random();
            WalkFrames = 4;
            RestFrames = 3;

            // These spacings are counts of UpdateFrame calls, not milliseconds: walking advances
            // when frameCount exceeds 8, so a new walk column appears every 9 calls, and a rest
            // column every 23 calls.
            RestFrameSpace = 22;
            WalkFrameSpace = 8;
            DefenseFrameSpace = 10;
            KickFrameSpace = 28;
            PunchFrameSpace = 22;
            KnockDownSpace = 16;
            Special1FrameSpace = 10;
            Special2FrameSpace = 22;
            Special3FrameSpace = 27;

			DefenseFrames = 2;

            CurrentFrameCount = 2;

			CenterPositionOffsetY = 75;

            FootPosition = new Vector2(115, 185);

            DisplayRect = new Rectangle(0, 0, 200, 200);
            WalkDisplayRect = new Rectangle(0, 0, 200, 200);
            RestDisplayRect = new Rectangle(0, 0, 200, 200);
            DefenseRect = new Rectangle(0, 0, 200, 200);
            KickRect = new Rectangle(0, 0, 200, 200);
            PunchRect = new Rectangle(0, 0, 200, 200);
            KnockDownRect = new Rectangle(0, 0, 200, 200);
            Special1Rect = new Rectangle(0, 0, 200, 200);
            Special2Rect = new Rectangle(0, 0, 200, 200);
            Special3Rect = new Rectangle(0, 0, 200, 200);
            ShadowDisplayRect = new Rectangle(0, 0, 200, 200);

            FrameSpace = 26;

            // Each sheet name ends in TeamColor, so each team loads its own coloured sheets.
            Walk = c.Load<Texture2D>("Character\\Monkey\\MonkeyWalk" + TeamColor);
            Rest = c.Load<Texture2D>("Character\\Monkey\\MonkeyRest" + TeamColor);
            Kick = c.Load<Texture2D>("Character\\Monkey\\MonkeyKick" + TeamColor);
            Punch = c.Load<Texture2D>("Character\\Monkey\\MonkeyHit" + TeamColor);
            KnockDown = c.Load<Texture2D>("Character\\Monkey\\MonkeyDown" + TeamColor);
            Special1 = c.Load<Texture2D>("Character\\Monkey\\MonkeyScream" + TeamColor);
            Special2 = c.Load<Texture2D>("Character\\Monkey\\MonkeySummon" + TeamColor);
            Special3 = c.Load<Texture2D>("Character\\Monkey\\MonkeyThrow" + TeamColor);

            // Special defense reuses the walk sheet rather than a sheet of its own.
            SpecialDefense = Walk;

            // Load the Projectiles
            Projectile1 = c.Load<Texture2D>("Projectile\\MonkeyScream");
            Projectile2 = c.Load<Texture2D>("Projectile\\MonkeyTyphoon");
            Projectile3 = c.Load<Texture2D>("Projectile\\MonkeyWrath");

            DefenseTexture = c.Load<Texture2D>("Character\\Monkey\\MonkeyRage");
            ShadowTexture = c.Load<Texture2D>("Character\\Monkey\\MonkeyShadow");

            StunnedTexture = c.Load<Texture2D>("Extras\\StunnedAnimation");
            StunnedOffset = new Vector2(105, 70);

            DefenseEffect = c.Load<Effect>("Effects\\MonkeyDefenseEffect");
			// The defense shader starts with zero intensity.
			DefenseEffect.Parameters["Intensity"].SetValue(0f);

			// Special Effect for monkey
			timePerCustomFrame = 120;
			totalCustomFrames = 4;
			customRect = new Rectangle(0, 0, 60, 60);
			customPosition[(int)Direction.Left] = new Vector2(143, 207);
			customPosition[(int)Direction.DownLeft] = new Vector2(232, 187);
			customPosition[(int)Direction.Down] = new Vector2(231, 115);
			customPosition[(int)Direction.DownRight] = new Vector2(199, 61);
			customPosition[(int)Direction.Right] = new Vector2(197, 55);
			customPosition[(int)Direction.UpRight] = new Vector2(18, 102);
			customPosition[(int)Direction.Up] = new Vector2(5, 145);
			customPosition[(int)Direction.UpLeft] = new Vector2(54, 192);

            // Default kick to active and punch to inactive
            PlayerRef.CollisionManager.KickActive = true;
            PlayerRef.CollisionManager.PunchActive = false;

            // The parameterless SetCurrentRestFrame override is empty, so only init does work here
            // before the base class loads.
            init();
            SetCurrentRestFrame();

			base.LoadContent(c);
		}

		/// <summary>
		/// Walking records lastDirection as well as currentDirection; resting only turns the
		/// character.
		/// </summary>
		public override void SetCurrentWalkFrame(Direction move)
		{
			currentDirection = move;
			lastDirection = move;
		}

		public override void SetCurrentRestFrame(Direction move)
		{
			currentDirection = move;
		}

		public override void SetCurrentRestFrame()
		{
		}

		public override void UpdateFrame(GameTime gameTime)
		{
			// Custom drawing and both melee flags are cleared on every call, so only the attack
			// frames below that set them keep them on for that call.
			DrawCustom = false;

            // Default kick and punch to false
            PlayerRef.CollisionManager.PunchActive = false;
            PlayerRef.CollisionManager.KickActive = false;

			// A stun lasts only while the move lock is held.
			if (!PlayerState.MoveLock.Locked)
				PlayerRef.PlayerControl.IsStunned = false;

			switch (PlayerState.MoveState)
			{
				case MoveState.Resting:
					// Entering rest from another state sets frameCount just past RestFrameSpace,
					// so the next check advances the column at once instead of waiting 23 calls.
					if (PlayerState.LastState != MoveState.Resting)
						frameCount = RestFrameSpace + 1;
					// Change to new frame
					if (frameCount > RestFrameSpace)
					{
						frameCount = 0;
						frames++;
						DisplayRect = RestDisplayRect;
						// Go back to first frame
						if (frames > RestFrames - 1)
							frames = 0;
					}
					// The source rectangle's column is width times frames and its row is height
					// times direction; with frames 2 and a direction value of 3 on 200x200 rects,
					// the source corner is (400, 600).
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Rest;
					PlayerState.LastState = MoveState.Resting;
					break;
				case MoveState.Walking:
					// A stunned walker switches to resting, but this call still shows the walk
					// frame; rest takes over on the next call.
					if (PlayerRef.PlayerControl.IsStunned)
						PlayerState.MoveState = MoveState.Resting;
					// Change to new frame
					if (frameCount > WalkFrameSpace)
					{
						frameCount = 0;
						frames++;
						DisplayRect = WalkDisplayRect;
						// Go back to first frame
						if (frames > WalkFrames - 1)
							frames = 0;
					}
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Walk;
					PlayerState.LastState = MoveState.Walking;
					break;
				case MoveState.KnockDown:
					DisplayRect = KnockDownRect;
					// Knockdown does not reset frameCount, so the column depends on the count
					// carried in: the first third of DefenseSpace shows column 0, the second third
					// column 1, and anything later column 2.
					if (frameCount < DefenseSpace / 3)
						frames = 0;
					else if (frameCount < 2 * DefenseSpace / 3)
						frames = 1;
					else
						frames = 2;
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = KnockDown;
					break;
				// Special defense only records the state; the sheet, rectangle and column stay as
				// they were.
				case MoveState.SpecialDefense:
					PlayerState.LastState = MoveState.SpecialDefense;
					break;
				case MoveState.Special1:
					if (PlayerState.LastState != MoveState.Special1)
						frameCount = 0;
					// Past Special1FrameSpace the count drops back to 4, not 0, so it loops
					// through 4 to 10 on column 1; the scream at count 6 repeats every 7 calls for
					// as long as the state lasts.
					if (frameCount > Special1FrameSpace)
						frameCount = 4;
					DisplayRect = Special1Rect;
					if (frameCount < 4)
					{
						frames = 0;
					}
					else
					{
						frames = 1;
						if (frameCount == 6)
						{
							PlayerRef.ProjectileManager.ProjectileList.Add(new MonkeyScream(PlayerRef, random.Next()));
							PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special1ManaBurn;
							PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special1ManaBurn;
							PlayerRef.PlayerStatData.ShotsFired++;
							AudioManager.PlayCue("MonkeyScreech");
						}
						if (PlayerRef.PlayerControl.IsStunned)
							PlayerState.MoveState = MoveState.Resting;
					}
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Special1;
					PlayerState.LastState = MoveState.Special1;
					break;
				case MoveState.Special2:
					// The Special2 cycle runs from 0 to 22, 23 calls; column 1 starts at 10 and
					// the cast happens once at 12.
					if (PlayerState.LastState != MoveState.Special2)
						frameCount = 0;
					// Change to new frame
					if (frameCount > Special2FrameSpace)
						frameCount = 0;
					DisplayRect = Special2Rect;
					if (frameCount < 10)
					{
						frames = 0;
					}
					else
					{
						frames = 1;
						if (frameCount == 12)
						{
							// Three typhoons are spawned with indices 0 to 2; ShotsFired rises by
							// four per cast, once per projectile and once after the loop.
							for (int i = 0; i < 3; i++)
							{
								PlayerRef.ProjectileManager.ProjectileList.Add(new MonkeyTyphoon(PlayerRef, i));
								PlayerRef.PlayerStatData.ShotsFired++;
							}
                            AudioManager.PlayCue("MonkeyTyphoon");
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special2ManaBurn;
							PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special2ManaBurn;
							PlayerRef.PlayerStatData.ShotsFired++;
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
					// The Special3 cycle runs from 0 to 27, 28 calls: column 0 for 0 to 9, column
					// 1 for 10 to 19 with the throw at 17, and column 2 from 20; a stun is checked
					// only in column 2.
					if (PlayerState.LastState != MoveState.Special3)
						frameCount = 0;
					// Change to new frame
					if (frameCount > Special3FrameSpace)
						frameCount = 0;
					DisplayRect = Special3Rect;
					if (frameCount < 10)
					{
						frames = 0;
					}
					else if (frameCount < 20)
					{
						frames = 1;
						if (frameCount == 17)
						{
							PlayerRef.ProjectileManager.ProjectileList.Add(new MonkeyWrath(PlayerRef, 0));
							PlayerRef.ProjectileManager.ProjectileList.Add(new MonkeyWrath(PlayerRef, 2));
							PlayerRef.ProjectileManager.ProjectileList.Add(new MonkeyWrath(PlayerRef, 4));
							PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special3ManaBurn;
							PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special3ManaBurn;
							PlayerRef.PlayerStatData.ShotsFired++;
							AudioManager.PlayCue("MonkeyWrath");
						}
					}
					else
					{
						frames = 2;
						if (PlayerRef.PlayerControl.IsStunned)
							PlayerState.MoveState = MoveState.Resting;
					}
					DisplayRectX = DisplayRect.Width * frames;
					DisplayRectY = (int)currentDirection * DisplayRect.Height;
					CurrentFrame = Special3;
					PlayerState.LastState = MoveState.Special3;
					break;
				case MoveState.Kick:
					MeleeAttackFrame = 2;
					// CurrentFrameIndex takes the column from the previous call, before this call
					// updates frames.
					CurrentFrameIndex = frames;
					if (PlayerState.LastState != MoveState.Kick)
					{
						frameCount = 0;
					}
					// Change to new frame
					if (frameCount > KickFrameSpace)
						frameCount = 0;
					DisplayRect = KickRect;
					if (frameCount < 10)
					{
						frames = 0;
					}
					else if (frameCount < 22)
					{
						frames = 1;
					}
					else
					{
						frames = 2;
						UpdatePosition(6);
						// The kick can hit only on counts 22 and 27; on the other column 2 calls
						// both flags are turned off.
						if (frameCount == 22 || frameCount == 27)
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
					// Change to new frame
					if (frameCount > PunchFrameSpace)
						frameCount = 0;
					DisplayRect = PunchRect;
					if (frameCount < 6)
					{
						frames = 0;
						UpdatePosition(4);
					}
					else if (frameCount < 14)
					{
						frames = 1;
                        PlayerRef.CollisionManager.PunchActive = true;
                        UpdatePosition(3);
					}
					else
					{
						// Only count 14 lets the punch hit; later counts close it until the next
						// cycle.
						if (frameCount == 14)
						{
							PlayerRef.CollisionManager.PunchCanHit = true;
							PlayerRef.CollisionManager.PunchActive = true;
						}
						else
						{
							PlayerRef.CollisionManager.PunchCanHit = false;
							PlayerRef.CollisionManager.PunchActive = false;
						}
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
			// The move lock is updated before frameCount rises, so the next call sees the stun
			// state that this update leaves.
			PlayerState.MoveLock.UpdateLock(PlayerRef);
			frameCount++;
			base.UpdateFrame(gameTime);
		}

		public override void DrawCustomSprites(SpriteBatch spriteBatch, BattleMap battleMap)
		{
		}

		/// <summary>
		/// Plays the monkey's own cue when it is hit by a melee attack.
		/// </summary>
		public override void PlayHitByMeleeFX()
		{
			AudioManager.PlayCue("MonkeyHit");
		}
	}
}
