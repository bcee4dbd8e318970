/*
 * Drives the Mage's sprite sheets and special attacks from a counter that advances once per
 * UpdateFrame call. UpdateFrame runs the case for PlayerState.MoveState: each case picks a sheet,
 * a column from frames and a row from currentDirection. It compares frameCount against fixed
 * values to spawn projectiles, open one-update melee hit windows and charge mana. frameCount is
 * reset when an attack state is newly entered and wraps at that state's frame space, so an attack
 * that stays in its state repeats each cycle. Stun is cleared whenever the move lock is free;
 * while it holds, it sends the current action to Resting on the next update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// Animation of the Mage character: clones (B), fire balls (Y) and bats (RB).
    /// </summary>
    class MagePlayerAnimation : PlayerAnimation
    {
        /// <summary>
        /// One generator serves the whole animation, and its values are passed to each clone and
        /// bat.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// frameCount counts UpdateFrame calls since the current state began or last wrapped.
        /// frames is the sheet column; every state shares it and it is not reset between states.
        /// </summary>
        int frameCount = 0, frames = 0;

        /// <summary>
        /// Starts in the resting state, with lastDirection set to startDirection.
        /// </summary>
        public MagePlayerAnimation(Direction startDirection)
        {
            lastDirection = startDirection;
            PlayerState = new PlayerState();
            PlayerState.MoveState = MoveState.Resting;
        }

        #region Content
        public override void LoadContent(ContentManager c)
        {
            // These are the column counts of the looping sheets: with 3 walk and rest columns,
            // frames cycles 0, 1, 2, 0.
            WalkFrames = 3;
            RestFrames = 3;
            DefenseFrames = 2;

            // Attack states wrap when frameCount exceeds their value, so Kick at 28 repeats every
            // 29 updates; Rest and Walk instead change column when it is exceeded.
            RestFrameSpace = 22;
            WalkFrameSpace = 8;
            DefenseFrameSpace = 10;
            KickFrameSpace = 28;
            PunchFrameSpace = 24;
            KnockDownSpace = 16;
            Special1FrameSpace = 24;
            Special2FrameSpace = 22;
            Special3FrameSpace = 26;
            CurrentFrameCount = 2;

            CenterPositionOffsetY = 75;
            // The foot sits at x 93, half of the 186-pixel frame width, which is the horizontal
            // centre of each cell.
            FootPosition = new Vector2(93, 170);
            // Every sheet shares the same 186 by 195 cell, so a column is 186 pixels wide and a
            // row is 195 pixels high.
            DisplayRect = new Rectangle(0, 0, 186, 195);
            WalkDisplayRect = new Rectangle(0, 0, 186, 195);
            RestDisplayRect = new Rectangle(0, 0, 186, 195);
            DefenseRect = new Rectangle(0, 0, 186, 195);
            KickRect = new Rectangle(0, 0, 186, 195);
            PunchRect = new Rectangle(0, 0, 186, 195);
            KnockDownRect = new Rectangle(0, 0, 186, 195);
            Special1Rect = new Rectangle(0, 0, 186, 195);
            Special2Rect = new Rectangle(0, 0, 186, 195);
            Special3Rect = new Rectangle(0, 0, 186, 195);

            FrameSpace = 6;

            // TeamColor is appended to each character sheet path, so it must be set before
            // LoadContent. The projectile and stun sheets are the same for all teams.
            Walk = c.Load<Texture2D>("Character\\Mage\\MageWalk" + TeamColor);
            Rest = c.Load<Texture2D>("Character\\Mage\\MageRest" + TeamColor);
            // Special defense reuses the walk sheet, and the fire ball cast reuses the clone cast
            // sheet.
            SpecialDefense = Walk;
            Kick = c.Load<Texture2D>("Character\\Mage\\MageKick" + TeamColor);
            Punch = c.Load<Texture2D>("Character\\Mage\\MagePunch" + TeamColor);
            KnockDown = c.Load<Texture2D>("Character\\Mage\\MageDown" + TeamColor);
            Special1 = c.Load<Texture2D>("Character\\Mage\\MageCast" + TeamColor);
            Special2 = Special1;
            Special3 = c.Load<Texture2D>("Character\\Mage\\MageSummon" + TeamColor);
            Projectile1 = c.Load<Texture2D>("Projectile\\MageClone");
            Projectile2 = c.Load<Texture2D>("Projectile\\MageFireBall");
            Projectile3 = c.Load<Texture2D>("Projectile\\MageBats");
            StunnedTexture = c.Load<Texture2D>("Extras\\StunnedAnimation");
            StunnedOffset = new Vector2(70, 30);

            init();

            base.LoadContent(c);
        }

        /// <summary>
        /// Only records the facing; the next UpdateFrame applies the row it selects.
        /// </summary>
        public override void SetCurrentWalkFrame(Direction move)
        {
            currentDirection = move;
            lastDirection = move;
        }
        #endregion

        #region Update
        public override void UpdateFrame(GameTime gameTime)
        {
            // The hit flags are cleared at the start of each update, so the melee cases below keep
            // them true for exactly one update.
            PlayerRef.CollisionManager.PunchActive = false;
            PlayerRef.CollisionManager.KickActive = false;

            DrawCustom = false;

            // Stun lasts only while the move lock holds; the cases below read it to fall back to
            // Resting.
            if (!PlayerState.MoveLock.Locked)
                PlayerRef.PlayerControl.IsStunned = false;

            switch (PlayerState.MoveState)
            {
                case MoveState.Resting:
                    // Forcing frameCount past RestFrameSpace makes the check below advance the
                    // column at once when resting starts.
                    if (PlayerState.LastState != MoveState.Resting)
                        frameCount = RestFrameSpace + 1;

                    // After a reset, frameCount reaches 23 before the next step, so each rest
                    // column shows for 23 updates.
                    if (frameCount > RestFrameSpace)
                    {
                        frameCount = 0;
                        frames++;
                        DisplayRect = RestDisplayRect;
                        if (frames > RestFrames - 1)
                            frames = 0;
                    }

                    // Selects the cell's column and row: frames 2 facing direction 3 gives X 372
                    // and Y 585.
                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Rest;
                    PlayerState.LastState = MoveState.Resting;
                    break;
                case MoveState.Walking:
                    // The switch to Resting takes effect only on the next update, so this update
                    // still draws a walk frame; the attack cases work the same way.
                    if (PlayerRef.PlayerControl.IsStunned)
                        PlayerState.MoveState = MoveState.Resting;

                    // Walking does not reset frameCount on entry, so the first step can come at
                    // once or sooner than the usual 9-update spacing.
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
                    DisplayRect = KnockDownRect;

                    // Picks a column by thirds of DefenseSpace, using integer division. For a
                    // DefenseSpace of 30, columns 0, 1 and 2 cover 0 to 9, 10 to 19, and 20 on.
                    // frameCount is not reset here, and LastState is left as it was.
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
                // Only records the state; the sheet, rect and column stay as the previous update
                // left them.
                case MoveState.SpecialDefense:
                    PlayerState.LastState = MoveState.SpecialDefense;
                    break;
                case MoveState.Special1:
                    if (PlayerState.LastState != MoveState.Special1)
                        frameCount = 0;

                    // Wraps after 24, so while Special1 holds the cycle is 25 updates long and the
                    // clones are cast again in each cycle.
                    if (frameCount > Special1FrameSpace)
                        frameCount = 0;

                    DisplayRect = Special1Rect;

                    if (frameCount < 10)
                        frames = 0;
                    else
                    {
                        frames = 1;

                        // Casts once per cycle, at 12: three clones, one cue, one Special1ManaBurn
                        // charge and three shots counted. No mana check is made here.
                        if (frameCount == 12)
                        {
                            for (int i = 0; i < 3; i++)
                                PlayerRef.ProjectileManager.ProjectileList.Add(new MageSpecial1Clone(PlayerRef, random.Next()));
                            AudioManager.PlayCue("MageClone");
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special1ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special1ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 3;
                        }

                        // Stun is checked only from frameCount 10 on, so a stun that still holds
                        // at 10 or 11 ends the cast before the clones appear at 12.
                        if (PlayerRef.PlayerControl.IsStunned)
                            PlayerState.MoveState = MoveState.Resting;
                    }

                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Special1;
                    PlayerState.LastState = MoveState.Special1;
                    break;
                case MoveState.Special2:
                    if (PlayerState.LastState != MoveState.Special2)
                        frameCount = 0;

                    if (frameCount > Special2FrameSpace)
                        frameCount = 0;

                    DisplayRect = Special2Rect;

                    // Special2FrameSpace / 3 is 7, so column 0 covers 0 to 6, and the fire balls
                    // at 4 come before any stun check.
                    if (frameCount < Special2FrameSpace / 3)
                    {
                        frames = 0;
                        if (frameCount == 4)
                        {
                            // The six fire balls get 0, 2, 4, 6, 8 and 10 as their second
                            // argument.
                            for (int i = 0; i < 6; i++)
                                PlayerRef.ProjectileManager.ProjectileList.Add(new MageFireBall(PlayerRef, i * 2));
                            AudioManager.PlayCue("MageFireBall");
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special2ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 6;
                        }
                    }
                    else
                    {
                        frames = 1;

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

                    // Bats come at 18, after the stun check starts at 12, so a stun that holds
                    // between 12 and 17 cancels them. The cycle is 27 updates long.
                    if (frameCount < 12)
                        frames = 0;
                    else
                    {
                        frames = 1;
                        if (frameCount == 18)
                        {
                            for (int i = 0; i < 6; i++)
                                PlayerRef.ProjectileManager.ProjectileList.Add(new MageBats(PlayerRef, random.Next()));
                            AudioManager.PlayCue("MageBats");
                            PlayerRef.PlayerData.Mana -= PlayerRef.PlayerData.Special3ManaBurn;
                            PlayerRef.PlayerStatData.ManaUsed += PlayerRef.PlayerData.Special3ManaBurn;
                            PlayerRef.PlayerStatData.ShotsFired += 6;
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
                    MeleeAttackFrame = 2;
                    // Takes the previous update's column, because frames is recomputed only
                    // further below.
                    CurrentFrameIndex = frames;

                    if (PlayerState.LastState != MoveState.Kick)
                        frameCount = 0;

                    // The kick can hit only in the single update where frameCount is 20, which
                    // falls inside column 2.
                    if (frameCount == 20)
                    {
                        PlayerRef.CollisionManager.KickCanHit = true;
                        PlayerRef.CollisionManager.KickActive = true;
                    }
                    else
                    {
                        PlayerRef.CollisionManager.KickCanHit = false;
                        PlayerRef.CollisionManager.KickActive = false;
                    }

                    if (frameCount > KickFrameSpace)
                        frameCount = 0;

                    DisplayRect = KickRect;

                    // Columns change at 9 and 18; UpdatePosition(3) is called on each of the 11
                    // updates from 18 to 28.
                    if (frameCount < 9)
                        frames = 0;
                    else if (frameCount < 18)
                        frames = 1;
                    else
                    {
                        frames = 2;
                        UpdatePosition(3);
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
                        frameCount = 0;

                    // The punch hits at 18 only. Its columns change at 8 and 16, it repeats every
                    // 25 updates, and UpdatePosition(2) runs from 16 to 24.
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

                    if (frameCount < 8)
                        frames = 0;
                    else if (frameCount < 16)
                        frames = 1;
                    else
                    {
                        frames = 2;
                        UpdatePosition(2);
                    }

                    DisplayRectX = DisplayRect.Width * frames;
                    DisplayRectY = (int)currentDirection * DisplayRect.Height;
                    CurrentFrame = Punch;

                    if (PlayerRef.PlayerControl.IsStunned)
                        PlayerState.MoveState = MoveState.Resting;

                    PlayerState.LastState = MoveState.Punch;
                    break;
            }

            // The lock is updated after the state logic, and frameCount is incremented after that,
            // so each case above sees the count from before this update's increment.
            PlayerState.MoveLock.UpdateLock(PlayerRef);

            frameCount++;

            base.UpdateFrame(gameTime);
        }
        #endregion

        #region Visual FX
        /// <summary>
        /// Only plays the hit cue.
        /// </summary>
        public override void PlayHitByMeleeFX()
        {
            AudioManager.PlayCue("MageHit");
        }
        #endregion
    }
}
