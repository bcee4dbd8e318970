/*
 * Drives the Alien fighter's sprite animation one update at a time. LoadContent sets frame counts,
 * per-state frame delays, sheet rectangles and team-colored textures. UpdateFrame then switches on
 * PlayerState.MoveState to pick the sprite-sheet cell, fire specials and open melee hit windows.
 * Two counters, frameCount and frames, are shared by every state. A branch resets frameCount when
 * PlayerState.LastState shows it has just been entered, and frameCount grows once at the end of
 * each update, so a branch sees 0 on its first update. Special1 also runs a time-based animation
 * of a 60×60 laser-origin sprite, which DrawCustomSprites draws at a per-direction spot around the
 * player.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace welsalor
{
    #region Alien

    /// <summary>
    /// Animation of the Alien character.
    /// </summary>
    class AlienPlayerAnimation : PlayerAnimation
    {
        /// <summary>
        /// Sheet for the laser-origin effect: cells are 60×60, with one column per frame and one
        /// row per team (see customRect).
        /// </summary>
        private Texture2D laserCustomTexture;
        private float timePerCustomFrame;
        private int totalCustomFrames;
        private Rectangle customRect;
        /// <summary>
        /// Milliseconds gathered toward the next laser-origin frame; the remainder past
        /// timePerCustomFrame carries over instead of being dropped.
        /// </summary>
        private float customTotalElapsed = 0f;
        /// <summary>
        /// Current laser-origin frame, kept in 0..totalCustomFrames-1 by the modulo in UpdateFrame.
        /// </summary>
        private int customFrameCount = 0;
        /// <summary>
        /// Supplies the per-projectile integers passed to AlienSaturnBalls and AlienSaucer.
        /// </summary>
        private Random random = new Random();

        // For AlienLaser original position.
        private Vector2[] customPosition = new Vector2[8];
        /// <summary>
        /// Ball texture loaded with the other projectiles; public so code outside this class can
        /// read it.
        /// </summary>
        public Texture2D SaturnBalls;
       
        /// <summary>
        /// Updates spent in the current frame or state; shared by all states and incremented after
        /// the switch.
        /// </summary>
        int frameCount = 0;
        /// <summary>
        /// Column index into the current sheet. It is not reset on a state change, so Rest and Walk
        /// resume from whatever value the last state left.
        /// </summary>
        int frames = 0;

       

        #region Initialization

        /// <summary>
        /// Starts facing startDirection in a fresh PlayerState set to Resting; textures and sizes
        /// come later from LoadContent.
        /// </summary>
        public AlienPlayerAnimation(Direction startDirection)
        {
            lastDirection = startDirection;
            PlayerState = new PlayerState();
            PlayerState.MoveState = MoveState.Resting;
        }

        /// <summary>
        /// Loads the sprites for the character
        /// </summary>
        /// <param name="c"></param>
        public override void LoadContent(ContentManager c)
        {
            // Cells per row in the Walk, Rest and Defense sheets; Rest and Walk wrap frames at
            // these counts.
            WalkFrames = 4;
            RestFrames = 3;
            DefenseFrames = 2;

            // Set Rest frame pause amount
            RestFrameSpace = 22;

            // Set Walk frame pause amount
            WalkFrameSpace = 8;
            
            // Set Defense frame pause amount
            DefenseFrameSpace = 10;
            
            // Set Kick frame pause amount
            KickFrameSpace = 28;
            
            // Set Punch frame pause amount
            PunchFrameSpace = 24;
            
            // Frame Pause Amount for Knockown
            KnockDownSpace = 16;

            // Frame Pause Amount for Special1
            Special1FrameSpace = 16;

            // Frame Pause Amount for Special2
            Special2FrameSpace = 29;

            // Frame Pause Amount for Special3
            Special3FrameSpace = 21;

            // We'll handle the animating
            CurrentFrameCount = 2;
            CenterPositionOffsetY = 75;
            FootPosition = new Vector2(75, 135);

            // All sheets use 141×166 cells except the knock-down sheet, whose cells are 166 wide.
            // DisplayRectX and DisplayRectY multiply these sizes by frame and direction.
            DisplayRect = new Rectangle(0, 0, 141, 166);
            WalkDisplayRect = new Rectangle(0, 0, 141, 166);
            RestDisplayRect = new Rectangle(0, 0, 141, 166);
            DefenseRect = new Rectangle(0, 0, 141, 166);
            KickRect = new Rectangle(0, 0, 141, 166);
            PunchRect = new Rectangle(0, 0, 141, 166);
            KnockDownRect = new Rectangle(0, 0, 166, 166);

            Special1Rect = new Rectangle(0, 0, 141, 166);
            Special2Rect = new Rectangle(0, 0, 141, 166);
            Special3Rect = new Rectangle(0, 0, 141, 166);

            FrameSpace = 6;

            // Load all of the textures
            Walk = c.Load<Texture2D>("Character\\Alien\\AlienWalk" + TeamColor);
            // Character sheets take the TeamColor suffix in their asset name; the defense egg does
            // not, so every team shares it.
            Rest = c.Load<Texture2D>("Character\\Alien\\AlienRest" + TeamColor);
            DefenseTexture = c.Load<Texture2D>("Character\\Alien\\AlienDefenseEgg");
            Kick = c.Load<Texture2D>("Character\\Alien\\AlienKick" + TeamColor);
            Punch = c.Load<Texture2D>("Character\\Alien\\AlienPunch" + TeamColor);
            KnockDown = c.Load<Texture2D>("Character\\Alien\\AlienDown" + TeamColor);
            Special1 = c.Load<Texture2D>("Character\\Alien\\AlienLaser" + TeamColor);
            Special2 = c.Load<Texture2D>("Character\\Alien\\AlienSaturnDisk" + TeamColor);
            // Special3 reuses the SaturnDisk sheet rather than loading its own.
            Special3 = Special2;

            // Only the saucer projectile is team-colored; the laser, disk and ball textures are
            // shared by all teams.
            Projectile1 = c.Load<Texture2D>("Projectile\\AlienLaser");
            Projectile2 = c.Load<Texture2D>("Projectile\\AlienSaturnDisk");
            Projectile3 = c.Load<Texture2D>("Projectile\\AlienSaucer" + TeamColor);
            SaturnBalls = c.Load<Texture2D>("Projectile\\AlienSaturnBalls");

            StunnedTexture = c.Load<Texture2D>("Extras\\StunnedAnimation");
            StunnedOffset = new Vector2(72, 8);

            DefenseEffect = c.Load<Effect>("Effects\\BrightBlur");
            // The loaded effect must declare a parameter named Intensity, since XNA's parameter
            // lookup yields null for an unknown name.
            DefenseEffect.Parameters["Intensity"].SetValue(1f);


            // Load AlienLaser Animation
            laserCustomTexture = c.Load<Texture2D>(@"Projectile\AlienLaserOrigin");
            // Compared against summed ElapsedGameTime milliseconds, so the laser-origin sprite
            // shows each of its 4 frames for at least 120 ms whatever the frame rate.
            timePerCustomFrame = 120f;
            totalCustomFrames = 4;
            customRect = new Rectangle(0, 0, 60, 60);
            // Row chosen by team, 60 pixels per team value. PlayerRef must already be assigned
            // when LoadContent runs.
            customRect.Y = 60 * (int)PlayerRef.Team;

            // This original position marks circle about Alien player.
            customPosition[0] = new Vector2(47, 84);
            // One offset per Direction value, indexed by (int)currentDirection in
            // DrawCustomSprites, so the array needs a slot for every direction.
            customPosition[1] = new Vector2(82, 74);
            customPosition[2] = new Vector2(95, 45);
            customPosition[3] = new Vector2(73, 27);
            customPosition[4] = new Vector2(51, 19);
            customPosition[5] = new Vector2(23, 25);
            customPosition[6] = new Vector2(-5, 46);
            customPosition[7] = new Vector2(14, 71);

            // These calls run only after every field above is assigned.
            init();
            SetCurrentRestFrame();
            base.LoadContent(c);
        }

        /// <summary>
        /// Sets the current animation to Walk
        /// </summary>
        /// <param name="move"></param>
        public override void SetCurrentWalkFrame(Direction move)
        {
            // Walking updates both directions; rest calls change only currentDirection, so
            // lastDirection keeps the last walking direction.
            currentDirection = move;
            lastDirection = move;
        }

        /// <summary>
        /// Sets the current animation to Rest
        /// </summary>
        /// <param name="move"></param>
        public override void SetCurrentRestFrame(Direction move)
        {
            // Only turns the facing; lastDirection is left as the last walking direction.
            currentDirection = move;
        }

        /// <summary>
        /// Sets the current animation to Rest
        /// </summary>
        public override void SetCurrentRestFrame()
        {
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Update the player animation for the class
        /// </summary>
        /// <param name="gameTime">GameTime makes things FPS independent</param>
        public override void UpdateFrame(GameTime gameTime)
        {
            // Set DrawCustomSprites to false.
            DrawCustom = false;

            // Both melee flags are cleared on every update, so they stay true only on an update
            // where the Kick or Punch branch sets them.
            PlayerRef.CollisionManager.KickActive = false;
            PlayerRef.CollisionManager.PunchActive = false;

            // Stun is lifted once the move lock is released. UpdateLock runs after the switch, so
            // the lock checked here is the one left by the previous update.
            if (PlayerState.MoveLock.Locked == false)
                PlayerRef.PlayerControl.IsStunned = false;

            switch (PlayerState.MoveState)
            {
                // Set wait Frame and Movement, when player get resting.
                case MoveState.Resting:
                        // On entering Rest, frameCount is pushed past RestFrameSpace so the first
                        // rest update advances the frame and switches DisplayRect at once. With
                        // RestFrameSpace 22, each rest frame then lasts 23 updates, and frames
                        // cycles 0, 1, 2 because RestFrames is 3.
                        if (PlayerState.LastState != MoveState.Resting)
                        frameCount = RestFrameSpace + 1;
                    if (frameCount > RestFrameSpace)
                    {
                        frameCount = 0;
                        ++frames;
                        DisplayRect =RestDisplayRect;

                        if (frames > RestFrames - 1)
                            frames = 0;
                    }
                    // Column comes from the frame index and row from the facing, since the sheet
                    // holds one row per direction.
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Rest;
                    PlayerState.LastState = MoveState.Resting;
                    break;

                // When player start walking.
                case MoveState.Walking:
                        // A stunned walker is sent back to Resting, but this update still draws a
                        // walk frame; the Rest branch takes over on the next update.
                        if (PlayerRef.PlayerControl.IsStunned) PlayerState.MoveState = MoveState.Resting;
                        // There is no entry reset here, so the first walk frame change depends on
                        // the count carried from the previous state. After that, with
                        // WalkFrameSpace 8, a frame advances every 9 updates.
                        if (frameCount > WalkFrameSpace)
                        {
                            frameCount = 0;
                            ++frames;
                            DisplayRect = WalkDisplayRect;

                            if (frames > WalkFrames - 1)
                                frames = 0;
                        }
                        DisplayRectX = DisplayRect.Width * frames;
                        DisplayRectY = (int)currentDirection * DisplayRect.Height;
                        CurrentFrame = Walk;
                        PlayerState.LastState = MoveState.Walking;
                        break;

                // When player is knocked down.
                case MoveState.KnockDown:

                        // The knock-down pose splits the inherited DefenseSpace into three equal
                        // spans, so frameCount picks frames 0, 1 and 2 as it grows. This branch
                        // does not reset frameCount, and LastState is left as it was.
                        DisplayRect = KnockDownRect;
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

                // When player is defensing with special Item.
                case MoveState.SpecialDefense:

                    // Only the state is recorded; this branch makes no frame or texture changes.
                    PlayerState.LastState = MoveState.SpecialDefense;
                    break;

                // When Alien using his Special writh Laser
                case MoveState.Special1:

                    #region Original AlienLaser Animation
                        // Read how much time in ms since last update
                        float timeDelta = gameTime.ElapsedGameTime.Milliseconds;

                        // Mark drawing for AlienLaser custom animation.
                        DrawCustom = true;

                        // add time since last frame
                        customTotalElapsed += timeDelta;

                        // Time-based, unlike the sprite frames. With 16 ms updates the sum passes
                        // 120 after 8 updates, reaching 128; the frame then advances and 8 ms
                        // carry into the next count. The modulo wraps the 4 frames, and X moves 60
                        // pixels per frame.
                        if (customTotalElapsed > timePerCustomFrame)
                        {
                            customTotalElapsed -= timePerCustomFrame;
                            customFrameCount = (customFrameCount + 1) % totalCustomFrames;
                            customRect.X = 60 * customFrameCount;
                        } 
                    #endregion

                        // frameCount restarts at 0 only on entry. customTotalElapsed and
                        // customFrameCount are not reset, so the laser-origin animation resumes
                        // where it stopped.
                        if (PlayerState.LastState != MoveState.Special1)
                            frameCount = 0;

                        // Past the windup, the count loops over 9..16 instead of returning to 0.
                        // With Special1FrameSpace 16, frame 0 shows for counts 0..7 and frame 1
                        // from 8 on. A laser fires at count 12: once after the windup, then every
                        // 8 updates while the state lasts.
                        if (frameCount > Special1FrameSpace)
                            frameCount = Special1FrameSpace / 2 + 1;

                        DisplayRect = Special1Rect;

                        if (frameCount < Special1FrameSpace / 2)
                            frames = 0;
                        else
                        {
                            frames = 1;

                            if (frameCount == Special1FrameSpace / 2 + 4)
                            {
                                // Each shot adds one AlienLaser and takes Special1ManaBurn from
                                // mana. It also adds that burn to ManaUsed and one to ShotsFired.
                                PlayerRef.ProjectileManager.ProjectileList.Add(new AlienLaser(PlayerRef));
                                PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special1ManaBurn;
                                PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special1ManaBurn;
                                PlayerRef.PlayerStatData.ShotsFired++;
                            }

                            // A stun ends the special only once past the windup; during frame 0
                            // the special keeps running.
                            if (PlayerRef.PlayerControl.IsStunned) PlayerState.MoveState = MoveState.Resting;
                        }

                        DisplayRectX = DisplayRect.Width * frames;
                        DisplayRectY = (int)currentDirection * DisplayRect.Height;
                        CurrentFrame = Special1;

                        PlayerState.LastState = MoveState.Special1;

                    break;

                // When Alien using his Special2 with SaturnDisk.
                case MoveState.Special2:

                        if (PlayerState.LastState != MoveState.Special2)
                            frameCount = 0;

                        // Unlike Special1, the count returns to 0, so the whole 30-update cycle
                        // repeats, windup included. Frame 0 covers counts 0..8 (29/3 = 9), and the
                        // volley fires at count 4 of every cycle.
                        if (frameCount > Special2FrameSpace)
                            frameCount = 0;

                        DisplayRect = Special2Rect;

                        if (frameCount < Special2FrameSpace / 3)
                        {
                            frames = 0;

                            if (frameCount == 4)
                            {
                                PlayerRef.ProjectileManager.ProjectileList.Add(new AlienSaturnDisk(PlayerRef));
                                // Each volley is one disk plus 17 balls, with mana charged and
                                // ShotsFired raised once for the whole volley. Each ball gets
                                // random.Next(i*2, i*99): 0 for i = 0, since Next returns the
                                // lower bound when both bounds match, and 2 to 98 for i = 1.
                                for (int i = 0; i < 17; i++)
                                    PlayerRef.ProjectileManager.ProjectileList.Add(new AlienSaturnBalls(PlayerRef, random.Next(i * 2, i * 99)));
                                PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special2ManaBurn;
                                PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special2ManaBurn;
                                PlayerRef.PlayerStatData.ShotsFired++;
                                AudioManager.PlayCue("AlienDisk");
                            }
                        }
                        else
                        {
                            frames = 1;

                            if (PlayerRef.PlayerControl.IsStunned) PlayerState.MoveState = MoveState.Resting;
                        }

                        DisplayRectX = DisplayRect.Width * frames;
                        DisplayRectY = (int)currentDirection * DisplayRect.Height;
                        CurrentFrame = Special2;

                        PlayerState.LastState = MoveState.Special2;
                        break;

                // When Alien using his Special3 with Saucers.
                case MoveState.Special3:

                        if (PlayerState.LastState != MoveState.Special3)
                            frameCount = 0;

                        // Same cycle shape as Special2 with Special3FrameSpace 21: 22 updates per
                        // cycle, frame 0 for counts 0..6, and the volley at count 2.
                        if (frameCount > Special3FrameSpace)
                            frameCount = 0;

                        DisplayRect = Special3Rect;

                        if (frameCount < Special3FrameSpace / 3)
                        {
                            frames = 0;

                            if (frameCount == 2)
                            {
                                // ShotsFired rises in the for-iterator, so each of the 7 saucers
                                // counts as one shot, while mana is charged once per volley. The
                                // random argument for saucer i runs from i*54 up to i*907 - 1,
                                // which gives 0 for the first saucer.
                                for (int i = 0; i < 7; i++, PlayerRef.PlayerStatData.ShotsFired++)
                                    PlayerRef.ProjectileManager.ProjectileList.Add(new AlienSaucer(PlayerRef, random.Next(i * 54, i * 907)));
                                PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special3ManaBurn;
                                PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special3ManaBurn;
                            }
                        }
                        else
                        {
                            frames = 1;

                            if (PlayerRef.PlayerControl.IsStunned) PlayerState.MoveState = MoveState.Resting;
                        }

                        DisplayRectX = DisplayRect.Width * frames;
                        DisplayRectY = (int)currentDirection * DisplayRect.Height;
                        CurrentFrame = Special3;

                        PlayerState.LastState = MoveState.Special3;
                        break;

                // When Alien get that status with Kick
                case MoveState.Kick:
                        // MeleeAttackFrame is fixed at 2, the same index as the frame in which
                        // this branch opens the hit window.
                        MeleeAttackFrame = 2;
                        // Assigned before frames is updated below, so it holds the frame chosen on
                        // the previous update.
                        CurrentFrameIndex = frames;

                        if (PlayerState.LastState != MoveState.Kick)
                            frameCount = 0;

                        // With KickFrameSpace 28 the kick loops every 29 updates: frame 0 for
                        // counts 0..9, frame 1 for 10..18 with UpdatePosition(4) on each of those
                        // updates, and frame 2 for 19..28.
                        if (frameCount > KickFrameSpace)
                            frameCount = 0;

                        DisplayRect = KickRect;

                        if (frameCount < 10)
                        {
                            frames = 0;

                        }

                        else if (frameCount < 19)
                        {
                            frames = 1;
                            UpdatePosition(4);
                        }
                        else
                        {
                            frames = 2;
                            // This assignment is overridden just below. Only count 22 leaves
                            // KickActive and KickCanHit true, so the kick can land on one update
                            // per cycle.
                            PlayerRef.CollisionManager.KickActive = true;

                            if (frameCount == 22)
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

                        // The stun check comes after the frame is chosen, so a stunned kick still
                        // shows this frame and returns to Resting on the next update.
                        if (PlayerRef.PlayerControl.IsStunned)
                            PlayerState.MoveState = MoveState.Resting;

                        PlayerState.LastState = MoveState.Kick;
                    break;

                // When Alien get that status with Punch
                case MoveState.Punch:

                        MeleeAttackFrame = 2;
                        CurrentFrameIndex = frames;

                        if (PlayerState.LastState != MoveState.Punch)
                            frameCount = 0;

                        // With PunchFrameSpace 24 the punch loops every 25 updates: frame 0 for
                        // counts 0..8, frame 1 for 9..18, and frame 2 for 19..24 with
                        // UpdatePosition(3). The hit flags are set only at count 20.
                        if (frameCount > PunchFrameSpace)
                            frameCount = 0;

                        DisplayRect = PunchRect;

                        if (frameCount < 9)
                        {
                            frames = 0;

                        }

                        else if (frameCount < 19)
                        {
                            frames = 1;

                        }
                        else
                        {
                            UpdatePosition(3);
                            frames = 2;
                            if (frameCount == 20)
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
                            PlayerState.MoveState = MoveState.Resting;

                        PlayerState.LastState = MoveState.Punch;

                    break;
            }

            // The lock update runs after the switch for every state, and frameCount grows
            // afterwards, so a count reset inside a branch reads 1 on the next update.
            PlayerState.MoveLock.UpdateLock(PlayerRef);
            frameCount++;
            base.UpdateFrame(gameTime);
        }

        /// <summary>
        /// To draw custom sprites for Alien Class.
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="battleMap"></param>
        public override void DrawCustomSprites(SpriteBatch spriteBatch,BattleMap battleMap)
        {
            // Gets custom position by the origin of player.
            Vector2 customPlayerPosition = customPosition[(int)currentDirection] + PlayerPosition + battleMap.Offset;

            // The position is the per-direction offset plus the player's position and the map
            // offset. customRect carries the team row and the current laser frame set in
            // UpdateFrame.
            spriteBatch.Draw(laserCustomTexture, customPlayerPosition, customRect, Color.White);
        }
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Plays the Alien's own hit sound cue.
        /// </summary>
        public override void PlayHitByMeleeFX()
        {
            AudioManager.PlayCue("AlienHit");
        }
        #endregion
    }
    #endregion

}
