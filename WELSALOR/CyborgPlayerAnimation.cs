/*
 * Drives a Cyborg fighter's sprite animation as a per-call state machine and fires its attacks at
 * fixed points in that animation. LoadContent reads the player's team and collision manager, so
 * PlayerRef must be set before it runs. It fills in frame spacings, 300x300 cell rectangles and
 * textures before init and the base load. Each UpdateFrame call branches on PlayerState.MoveState
 * and compares the shared frameCount tick with that state's thresholds to pick a sprite-sheet
 * column. It spawns projectiles or opens melee hit windows on exact ticks, then updates the move
 * lock and increments frameCount. DrawCustomSprites overlays a separately timed flame animation
 * while the flame attack holds its firing pose.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace welsalor
{
    internal class CyborgPlayerAnimation : PlayerAnimation
    {
        /// <summary>
        /// Flame overlay sheet drawn over the body during Special1; its cell is chosen by
        /// customRect, which advances on elapsed milliseconds rather than on frameCount.
        /// </summary>
        private Texture2D flameCustomTexture;
        /// <summary>
        /// Milliseconds accumulated toward the next flame cell; the surplus over timePerCustomFrame
        /// is carried into the next cell rather than dropped.
        /// </summary>
        private float customTotalElapsed = 0;
        private float timePerCustomFrame;
        private int totalCustomFrames;
        private int customFrameCount = 0;
        private Rectangle customRect;

        /// <summary>
        /// True while Special1 is in its second (firing) pose; DrawCustomSprites draws the flame
        /// only when this is set.
        /// </summary>
        private bool lastFrameFlame = false;
        /// <summary>
        /// Per-direction pixel offset of the flame overlay from PlayerPosition, indexed by
        /// (int)currentDirection, so it needs one entry for each of the eight directions.
        /// </summary>
        private Vector2 [] customPosition = new Vector2[8];

        /// <summary>
        /// Ticks spent in the current move state; branches reset it on entry and compare it to
        /// thresholds, and UpdateFrame increments it once at the end of each call.
        /// </summary>
        int frameCount = 0;
        /// <summary>
        /// Sheet column shown, multiplied by the cell width to get DisplayRectX; shared by every
        /// state, so it carries over between states.
        /// </summary>
        int frames = 0;
        /// <summary>
        /// Source of the seeds passed to spawned flame and rocket projectiles.
        /// </summary>
        Random random;

        public CyborgPlayerAnimation(Direction startDirection)
        {
            random = new Random();
            lastDirection = startDirection;
            this.PlayerState = new PlayerState();
            this.PlayerState.MoveState = MoveState.Resting;
        }

        public override void LoadContent(ContentManager c)
        {
            WalkFrames = 4;
            RestFrames = 3;
            DefenseFrames = 2;
            RestFrameSpace = 22;
            WalkFrameSpace = 8;
            DefenseFrameSpace = 10;
            KickFrameSpace = 24;
            PunchFrameSpace = 35;
            KnockDownSpace = 16;
            ShadowDisplayRect = new Rectangle(0, 0, 300, 300);
            // The FrameSpace values are tick counts used as thresholds in UpdateFrame; for example
            // Special2FrameSpace 29 makes that attack loop every 30 calls.
            Special1FrameSpace = 8;
            Special2FrameSpace = 29;
            Special3FrameSpace = 27;

            CurrentFrameCount = 2;
            CenterPositionOffsetY = 75;
            FootPosition = new Vector2(150, 275);

            DisplayRect = new Rectangle(0, 0, 300, 300);

            WalkDisplayRect = new Rectangle(0, 0, 300, 300);
            RestDisplayRect = new Rectangle(0, 0, 300, 300);
            DefenseRect = new Rectangle(0, 0, 300, 300);
            KickRect = new Rectangle(0, 0, 300, 300);
            PunchRect = new Rectangle(0, 0, 300, 300);
            KnockDownRect = new Rectangle(0, 0, 300, 300);
            Special1Rect = new Rectangle(0, 0, 300, 300);
            Special2Rect = new Rectangle(0, 0, 300, 300);
            Special3Rect = new Rectangle(0, 0, 300, 300);

            drawColorOverlay = true;
            // PlayerRef is dereferenced here and below, so it must be assigned before LoadContent
            // is called.
            OpacityColor = GameHelper.getDrawColor(PlayerRef.Team);
            FrameSpace = 26;
            Walk = c.Load<Texture2D>(@"Character\Cyborg\CyborgWalk");
            Rest = c.Load<Texture2D>(@"Character\Cyborg\CyborgRest");
            Kick = c.Load<Texture2D>(@"Character\Cyborg\CyborgKick");
            Punch = c.Load<Texture2D>(@"Character\Cyborg\CyborgPunch");
            KnockDown = c.Load<Texture2D>(@"Character\Cyborg\CyborgDown");
            Special1 = c.Load<Texture2D>(@"Character\Cyborg\CyborgFlameThrower");
            // Flame and rocket attacks share one sheet; UpdateFrame shows columns 0-1 of it for
            // Special1 and 0-2 for Special2.
            Special2 = Special1;
            Special3 = c.Load<Texture2D>(@"Character\Cyborg\CyborgFists");
            SpecialDefense = c.Load<Texture2D>(@"Character\Cyborg\CyborgDefense");
            Projectile1 = (c.Load<Texture2D>(@"Projectile\CyborgFlameOrigin"));
            Projectile2 = (c.Load<Texture2D>(@"Projectile\CyborgRocket"));
            Projectile3 = (c.Load<Texture2D>(@"Projectile\CyborgEarthShaker"));

            DefenseTexture = c.Load<Texture2D>(@"Character\Cyborg\CyborgDefenseTexture");
            StunnedTexture = c.Load<Texture2D>(@"Extras\StunnedAnimation");
            StunnedOffset = new Vector2(140, 94);
            ShadowTexture = c.Load<Texture2D>(@"Character\Cyborg\CyborgShadow");

            hasCustomShadow = true;

            // Same asset name as Projectile1, so the ContentManager hands back its cached texture.
            flameCustomTexture = c.Load<Texture2D>(@"Projectile\CyborgFlameOrigin");
            // 120 ms per cell over 4 cells of 60x60 gives a 480 ms flame loop.
            timePerCustomFrame = 120;
            totalCustomFrames = 4;
            customRect = new Rectangle(0, 0, 60, 60);
            customPosition[0] = new Vector2(143, 207);
            customPosition[1] = new Vector2(232, 187);
            customPosition[2] = new Vector2(231, 115);
            customPosition[3] = new Vector2(199, 61);
            customPosition[4] = new Vector2(97, 55);
            customPosition[5] = new Vector2(18, 102);
            customPosition[6] = new Vector2(5, 145);
            customPosition[7] = new Vector2(54, 192);


            // Starting melee flags; UpdateFrame clears PunchActive on every call and sets the kick
            // flags only during kicks.
            PlayerRef.CollisionManager.KickActive = true;
            PlayerRef.CollisionManager.PunchActive = false;
            
            // Runs after every spacing, rectangle and texture above is in place: init first, then
            // the resting frame, then the base load.
            init();
            SetCurrentRestFrame();
            base.LoadContent(c);
        }
        /// <summary>
        /// Walking records the direction as both current and last; resting with a direction changes
        /// only the current one.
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

        /// <summary>
        /// Has no body here, so the call at the end of LoadContent changes nothing for this
        /// character.
        /// </summary>
        public override void SetCurrentRestFrame()
        {
        }

        /// <summary>
        /// Advances the animation one tick. DrawCustom and PunchActive are cleared first so only
        /// the active branch can raise them again on this call.
        /// </summary>
        public override void UpdateFrame(GameTime gameTime)
        {
            DrawCustom = false;
            PlayerRef.CollisionManager.PunchActive = false;
            // Stun only persists while the move lock is held; the action branches below drop back
            // to Resting when stunned.
            if (!this.PlayerState.MoveLock.Locked)
                PlayerRef.PlayerControl.IsStunned = false;
            switch (this.PlayerState.MoveState)
            {
                case MoveState.Resting:
                    // Entering from another state sets the tick past the threshold, so the first
                    // rest call advances the column at once instead of waiting 23 ticks.
                    if (this.PlayerState.LastState != MoveState.Resting)
                        frameCount = RestFrameSpace + 1;
                    // With RestFrameSpace 22 the column advances every 23 calls (reset to 0, then
                    // the end-of-call increment), cycling 0, 1, 2.
                    if (frameCount > RestFrameSpace)
                    {
                        frameCount = 0;
                        frames++;
                        DisplayRect = RestDisplayRect;
                        if (frames > RestFrames - 1)
                            frames = 0;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Rest;
                    this.PlayerState.LastState = MoveState.Resting;
                    break;
                case MoveState.Walking:
                    if (PlayerRef.PlayerControl.IsStunned)
                        this.PlayerState.MoveState = MoveState.Resting;
                    // frameCount is not reset on entering Walking, so the first column change
                    // depends on the tick carried over; afterwards columns 0-3 advance every 9
                    // calls.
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
                    this.PlayerState.LastState = MoveState.Walking;
                    break;
                case MoveState.KnockDown:

                    // Splits DefenseSpace into thirds to pick columns 0, 1, 2; frameCount is not
                    // reset here, so the tick carries in from the previous state.
                    DisplayRect = KnockDownRect;
                    if (frameCount < (DefenseSpace / 3))
                        frames = 0;
                    else if (frameCount < (2 * DefenseSpace / 3))
                        frames = 1;
                    else
                        frames = 2;

                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = KnockDown;
                    break;
                case MoveState.SpecialDefense:
                    if (this.PlayerState.LastState != MoveState.SpecialDefense)
                        frameCount = 0;
                    // With DefenseFrameSpace 10, column 0 shows for ticks 0-4, then column 1 is
                    // held.
                    if (frameCount < DefenseFrameSpace / 2)
                        frames = 0;
                    else
                        frames = 1;
                    DisplayRect = DefenseRect;
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = SpecialDefense;
                    this.PlayerState.LastState = MoveState.SpecialDefense;
                    break;
                #region special1
                case MoveState.Special1:
                    DrawCustom = true;
                    // The flame overlay timer runs on elapsed game time, independent of the
                    // tick-based body animation.
                    customTotalElapsed += (float)gameTime.ElapsedGameTime.Milliseconds;
                    if (customTotalElapsed > timePerCustomFrame)
                    {
                        customTotalElapsed -= timePerCustomFrame; //restart timer
                        //advance the frame count
                        customFrameCount++;
                        //if we are at the total frame account, reset back to 0
                        customFrameCount %= totalCustomFrames;
                        // Cell x is 60 times the index, for example index 3 gives x 180.
                        customRect.X = customRect.Width * customFrameCount;
                    }
                    if (this.PlayerState.LastState != MoveState.Special1)
                        frameCount = 0;
                    // Once past 8, the tick jumps back to 5 so the firing pose is held: ticks 0-3
                    // show column 0, tick 4 onwards column 1.
                    if (frameCount > Special1FrameSpace)
                        frameCount = (Special1FrameSpace / 2) + 1;
                    DisplayRect = Special1Rect;
                    if (frameCount < Special1FrameSpace / 2)
                    {
                        lastFrameFlame = false;
                        frames = 0;
                    }
                    else
                    {
                        lastFrameFlame = true;
                        frames = 1;

                        // Fires on tick 8 (8/2 + 4). While held, the tick cycles 5, 6, 7, 8, so
                        // the two flame projectiles, the mana cost and one shot count repeat every
                        // 4 calls.
                        if (frameCount == (Special1FrameSpace / 2) + 4)
                        {
                            PlayerRef.ProjectileManager.ProjectileList.Add(new CyborgFlameThrower(PlayerRef));
                            PlayerRef.ProjectileManager.ProjectileList.Add(new CyborgFlameThrower(PlayerRef, random.Next()));
                            AudioManager.PlayCue("CyborgFlameThrower");
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special1ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special1ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 1;
                            // In this state stun is checked only on the firing tick.
                            if (PlayerRef.PlayerControl.IsStunned)
                                this.PlayerState.MoveState = MoveState.Resting;
                        }
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Special1;
                    this.PlayerState.LastState = MoveState.Special1;
                    break;
                #endregion
                case MoveState.Special2:
                    if (this.PlayerState.LastState != MoveState.Special2)
                        frameCount = 0;
                    // Loops every 30 calls (ticks 0-29); with 29/6 = 4 and 29/3 = 9 the columns
                    // are 0 for ticks 0-3, 1 for 4-8 and 2 for 9-29.
                    if (frameCount > Special2FrameSpace)
                        frameCount = 0; 
                    DisplayRect = Special2Rect;
                    if (frameCount < Special2FrameSpace / 6)
                        frames = 0;
                    else if (frameCount < Special2FrameSpace / 3)
                    {
                        frames = 1;
                        // Moves by -7 on ticks 4 and 5 only, the ticks below 9 - 3 = 6.
                        if (frameCount < Special2FrameSpace / 3 - 3)
                            UpdatePosition(-7);
                    }
                    else
                    {
                        frames = 2;
                        #region custom_frames_special2
                        // Launch tick is 12. Each of the five rockets gets its index and a seed in
                        // [i*100, i*3652); for i = 0 both bounds are 0 and Random.Next returns 0.
                        // Mana and ShotsFired are charged once for the whole volley.
                        if (frameCount == (Special2FrameSpace / 3) + 3)
                        {
                            for (int i = 0; i < 5; i++)
                                PlayerRef.ProjectileManager.ProjectileList.Add(new CyborgRocket(PlayerRef, random.Next(i * 100, i * 3652), i));
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 1;
                            AudioManager.PlayCue("CyborgBlast");
                        }
                        #endregion
                        if (PlayerRef.PlayerControl.IsStunned)
                            this.PlayerState.MoveState = MoveState.Resting;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
        
                    CurrentFrame = Special2;
                    this.PlayerState.LastState = MoveState.Special2;
                    break;
                case MoveState.Special3:
                    if (this.PlayerState.LastState != MoveState.Special3)
                        frameCount = 0;
                    // Loops every 28 calls: column 0 for ticks 0-7, 1 for 8-15 and 2 for 16-27,
                    // with the projectile on tick 20.
                    if (frameCount > Special3FrameSpace)
                        frameCount = 0; 
                    DisplayRect = Special3Rect;
                    if (frameCount < 8)
                        frames = 0;
                    else if (frameCount < 16)
                    {
                        frames = 1;
                    }
                    else
                    {
                        frames = 2;
                        if (frameCount == 20)
                        {
                            PlayerRef.ProjectileManager.ProjectileList.Add(new CyborgEarthShaker(PlayerRef));
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special3ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special3ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 1;
                            AudioManager.PlayCue("CyborgSonic");
                        }
                        if (PlayerRef.PlayerControl.IsStunned)
                            this.PlayerState.MoveState = MoveState.Resting;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Special3;
                    this.PlayerState.LastState = MoveState.Special3;
                    break;
                case MoveState.Kick:
                    // CurrentFrameIndex takes frames before this call updates it, so it lags the
                    // shown column by one call.
                    MeleeAttackFrame = 2;
                    CurrentFrameIndex = frames;
                    if (this.PlayerState.LastState != MoveState.Kick)
                    {
                        frameCount = 0;
                    }
                    // Loops every 25 calls; ticks 0-11 show column 0 and move the player by 3 each
                    // call, ticks 12-24 show column 1.
                    if (frameCount > KickFrameSpace)
                        frameCount = 0;
                    DisplayRect = KickRect;
                    if (frameCount < (KickFrameSpace / 2))
                    {
                        frames = 0;
                        UpdatePosition(3);
                        // The kick can land only on tick 1, and every other wind-up tick clears
                        // both flags, so each cycle opens a single one-call hit window. Entry sets
                        // the tick to 0, so this is the second call of the kick.
                        if (frameCount == 1)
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
                    else
                    {
                        frames = 1;
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Kick;
                    if (PlayerRef.PlayerControl.IsStunned)
                        this.PlayerState.MoveState = MoveState.Resting;
                    this.PlayerState.LastState = MoveState.Kick;
                    break;
                case MoveState.Punch:
                    MeleeAttackFrame = 2;
                    CurrentFrameIndex = frames;
                    if (this.PlayerState.LastState != MoveState.Punch)
                    {
                        frameCount = 0;
                    }
                    // Loops every 36 calls: column 0 for ticks 0-5, 1 for 6-11 and 2 for 12-35,
                    // with the single punch hit window on tick 15.
                    if (frameCount > PunchFrameSpace)
                        frameCount = 0;
                    DisplayRect = PunchRect;
                    if (frameCount < 6)
                        frames = 0;
                    else if (frameCount < 12)
                    {
                        frames = 1;
                    }
                    else
                    {
                        frames = 2;
                        if (frameCount == 15)
                        {
                            PlayerRef.CollisionManager.PunchCanHit = true;
                            PlayerRef.CollisionManager.PunchActive = true;
                        }
                        else
                        {
                            PlayerRef.CollisionManager.PunchCanHit = false;
                            PlayerRef.CollisionManager.PunchActive = false;
                        }
                    }
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Punch;
                    if (PlayerRef.PlayerControl.IsStunned)
                        this.PlayerState.MoveState = MoveState.Resting;
                    this.PlayerState.LastState = MoveState.Punch;
                    break;
            }
            // The move lock is updated after the state branch, then the tick advances for the next
            // call.
            this.PlayerState.MoveLock.UpdateLock(PlayerRef);
            frameCount++;
            base.UpdateFrame(gameTime);
        }

        /// <summary>
        /// Draws one 60x60 flame cell, untinted, at the direction's offset from PlayerPosition plus
        /// the map offset, whenever lastFrameFlame is set.
        /// </summary>
        public override void DrawCustomSprites(SpriteBatch spriteBatch, BattleMap battleMap)
        {
            if (lastFrameFlame)
            {
                spriteBatch.Draw(flameCustomTexture, customPosition[(int)currentDirection] + PlayerPosition + battleMap.Offset, customRect, Color.White);
            }
        }

        /// <summary>
        /// Plays the Cyborg's own hit sound when struck by a melee attack.
        /// </summary>
        public override void PlayHitByMeleeFX()
        {
            AudioManager.PlayCue("CyborgHit");
        }
    }
}
