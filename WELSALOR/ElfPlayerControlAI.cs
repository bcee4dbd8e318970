/*
 * Drives the Elf character from code instead of a gamepad, reusing the button and move handlers
 * inherited from ElfPlayerControl. Each frame HandleInput re-centres the detection rectangles on
 * the player's screen position and copies them into the AIManager moves. It counts the first
 * opponent's projectiles near the player to decide on defending. When the current move's duration
 * has passed, it picks a new move from proximity, health and mana. Then it either walks, or fires
 * the matching button handler. The ElfMoves values double as indexes into aiManager.AIMoves, so
 * their order must match the order the moves are added.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    internal class ElfPlayerControlAI : ElfPlayerControl
    {

        //AI Field
        AIManager aiManager;
        /// <summary>
        /// Order matters: the int value indexes AIMoves. random.Next(0, 3) picks only Arrows,
        /// Leaves or Fireflys, and random.Next(0, 4) adds Melee; DefendAttack is reached only by
        /// the health check.
        /// </summary>
        enum ElfMoves { Arrows, Leaves, Fireflys, Melee, DefendAttack };
        ElfMoves currentElfMove = ElfMoves.Arrows;
        bool shouldDefend = false;
        Rectangle ArrowsDetectRect;
        Rectangle LeavesDetectRect;
        Rectangle FireflysDetectRect;
        Rectangle MeleeDetectRect;

        /// <summary>
        /// Player's current frame grown by 40 on every side, rebuilt each frame. It is used both to
        /// count threatening projectiles and to tell whether the opponent is close.
        /// </summary>
        Rectangle projectileSafetyRect = new Rectangle();


        /// <summary>
        /// CanChangeDirection is true for a single frame each time DirectionChangeElapsed passes
        /// directionChangeDelay (milliseconds). On the other frames the walk methods keep repeating
        /// the current direction.
        /// </summary>
        bool CanChangeDirection = true;
        float directionChangeDelay = 333;
        float DirectionChangeElapsed = 0;

        Random random = new Random();


        /// <summary>
        /// Represent Time elapsed since the last ai change
        /// </summary>
        float ElapsedTime = 0;

        public ElfPlayerControlAI()
        {
            aiManager = new AIManager(200);
            // Only sizes are set here; X and Y are recomputed every frame in HandleInput.
            FireflysDetectRect = new Rectangle(0, 0, 400, 300);
            ArrowsDetectRect = new Rectangle(0, 0, 1200, 500);
            MeleeDetectRect = new Rectangle(0, 0, 200, 90);
            LeavesDetectRect = new Rectangle(0, 0, 180, 100);


            // The fifth entry reuses the arrows rectangle, and the list index of each entry
            // matches an ElfMoves value.
            aiManager.AIMoves.Add(new AIMove(100, 500, 0, AIMovements.RunToward, ArrowsDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 800, 1, AIMovements.RunToward, LeavesDetectRect));
            aiManager.AIMoves.Add(new AIMove(300, 1000, 2, AIMovements.RunToward, FireflysDetectRect));
            aiManager.AIMoves.Add(new AIMove(500, 2000, 3, AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(2000, 5000, 4, AIMovements.RunToward, ArrowsDetectRect));

            foreach (AIMove move in aiManager.AIMoves)
            {
                // Random.Next excludes its upper bound, and each duration is drawn once here and
                // not redrawn later.
                move.Duration = random.Next((int)move.DurationLowerBound, (int)move.DurationUpperBound);
            }

            // Starting speed. It is re-rolled to 2.0 to 2.5 in steps of 0.1 each time the move
            // changes.
            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;
        }


        public override void HandleInput(GameTime gameTime)
        {

            // Example: screen position (300, 200) with a 64x96 frame gives a rectangle at (260,
            // 160), sized 144x176.
            projectileSafetyRect.X = (int)(this.Player.PlayerAnimation.ScreenPosition.X) - 40;
            projectileSafetyRect.Y = (int)(this.Player.PlayerAnimation.ScreenPosition.Y) - 40;
            projectileSafetyRect.Width = this.Player.PlayerAnimation.CurrentFrame.Width + 80;
            projectileSafetyRect.Height = this.Player.PlayerAnimation.CurrentFrame.Height + 80;

            //Update Move Rectangle To Reflect The Position of the player
            FireflysDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((FireflysDetectRect.Width - 200) / 2);
            FireflysDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((FireflysDetectRect.Height - 200) / 2);

            ArrowsDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((ArrowsDetectRect.Width - 200) / 2);
            ArrowsDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((ArrowsDetectRect.Height - 200) / 2);

            MeleeDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((MeleeDetectRect.Width - 200) / 2);
            MeleeDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((MeleeDetectRect.Height - 200) / 2);

            LeavesDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((LeavesDetectRect.Width - 200) / 2);
            LeavesDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((LeavesDetectRect.Height - 200) / 2);

            //Update the detection rectangles of the moves
            UpdateCurrentMove();

            //Should the Elf player defend
            int count = 0;

            // Only the first opponent's projectiles are considered; more than 8 overlapping the
            // safety rectangle sets shouldDefend for this frame.
            foreach (Projectile p in this.Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (p.CollisionArea.Intersects(projectileSafetyRect))
                {
                    count++;
                }
            }
            if (count > 8)
                shouldDefend = true;
            else
                shouldDefend = false;


            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            #region AI Changes
            //Time To Change the AI Behavoirs
            if (ElapsedTime > aiManager.GetMove((int)currentElfMove).Duration)
            {


                // random.Next(20, 26) yields 20 to 25, so speed becomes 2.0 to 2.5.
                RUNSPEED_LEFT_RIGHT = random.Next(20, 26) / 10f;
                RUNSPEED_UP_DOWN = random.Next(20, 26) / 10f;

                //Change The current AI 
                if (projectileSafetyRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion))
                {
                    // Opponent close: Leaves if mana is above 250, else Melee. Otherwise, with
                    // health above 200 and mana above 40, a random ranged move is chosen. Health
                    // below 200 with enough mana for defence gives DefendAttack. Health exactly
                    // 200 skips both of those branches and falls through to the mana test.
                    if (this.Player.PlayerData.Mana > 250)
                        currentElfMove = ElfMoves.Leaves;
                    else
                        currentElfMove = ElfMoves.Melee;
                }
                else if (this.Player.PlayerData.Health > 200 && this.Player.PlayerData.Mana > 40)
                {
                    currentElfMove = (ElfMoves)random.Next(0, 3);
                }
                else if (this.Player.PlayerData.Health < 200 && this.Player.PlayerData.Mana > this.Player.PlayerData.DefenseManaBurn)
                {
                    currentElfMove = ElfMoves.DefendAttack;
                }
                else if (this.Player.PlayerData.Mana < 100)
                    currentElfMove = ElfMoves.Melee;
                else
                {
                    currentElfMove = (ElfMoves)random.Next(0, 4);
                }
                // The timer resets only when a new move is picked, so a move lasts its Duration.
                ElapsedTime = 0;
            }


            if (DirectionChangeElapsed > directionChangeDelay)
            {
                // Resetting here makes the next direction choice wait another full delay.
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            }
            else
            {
                CanChangeDirection = false;
            }
            #endregion

            #region AI Actions
            if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked && this.Player.ActiveState == ActiveState.Alive)
            {
                if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                {
                    // Resting is applied first each frame, so the walk or attack calls below
                    // override MoveState and the frame.
                    AtRest();
                    //Is time to walk toward or away. And the opponent is not in critcal Range
                    if (!aiManager.AIMoves[(int)currentElfMove].DetectionRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion)
                        && aiManager.AIMoves[(int)currentElfMove].MovementRequired != AIMovements.None)
                    {
                        // Walking happens only while the opponent's body lies outside the current
                        // move's detection rectangle. Every move is added with RunToward, so this
                        // path leads to WalkToward_GetClose.
                        switch (aiManager.AIMoves[(int)currentElfMove].MovementRequired)
                        {
                            case AIMovements.RunToward: WalkToward_GetClose(); break;
                            case AIMovements.RunAroundRandom: WalkAway(); break;
                            case AIMovements.RunAwaySafe: WalkAway(); break;
                        }
                    }
                    else
                    {
                        switch (currentElfMove)
                        {
                            case ElfMoves.Leaves: this.YButtonPressed(); break;
                            case ElfMoves.Melee:
                                // Next(1, 1000) gives 1 to 999, so a punch is chosen for 499 of
                                // 999 values and a kick for the rest.
                                int rand = random.Next(1, 1000);
                                // The player turns to face the opponent before the attack starts
                                // its move lock.
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);


                                if (rand > 500)
                                    this.XButtonPressed();
                                else
                                    this.AButtonPressed();
                                break;
                            case ElfMoves.Fireflys:
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);
                                this.RightBumperPressed();
                                break;
                            // LeftBumperPressed itself checks mana, spends DefenseManaBurn and
                            // sets the defence move lock.
                            case ElfMoves.DefendAttack: if (!this.Player.Defense.Active)
                                    this.LeftBumperPressed();
                                break;
                            case ElfMoves.Arrows:
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);
                                this.BButtonPressed();
                                break;
                        }
                    }
                }
                else
                    this.AtRest();
            }
            #endregion

            // This runs whether or not a move lock is set or the player is alive. YButtonPressed
            // comes first because it does nothing once Defense.Active has been set by
            // LeftBumperPressed.
            if (shouldDefend)
            {
                YButtonPressed();
                this.LeftBumperPressed();
            }
        }

        /// <summary>
        /// Compares PlayerPosition, not ScreenPosition, against the opponent. On a direction frame
        /// with equal X positions, neither branch runs and the player does not move that frame.
        /// </summary>
        public void WalkToward_GetClose()
        {
            if (CanChangeDirection)
            {
                if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.X < (this.Player.PlayerAnimation.PlayerPosition.X))
                {
                    if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < (this.Player.PlayerAnimation.PlayerPosition.Y))
                        MoveUpLeft();
                    else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > (this.Player.PlayerAnimation.PlayerPosition.Y))
                        MoveDownLeft();
                    else
                        MoveLeft();
                }
                else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.X > (this.Player.PlayerAnimation.PlayerPosition.X))
                {
                    if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < (this.Player.PlayerAnimation.PlayerPosition.Y))
                        MoveUpRight();
                    else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > (this.Player.PlayerAnimation.PlayerPosition.Y))
                        MoveDownRight();
                    else
                        MoveRight();
                }
            }
            else
            {

                // Between direction changes, it keeps walking the way CurrentDirection already
                // points.
                switch (this.Player.PlayerAnimation.CurrentDirection)
                {
                    case Direction.Down: MoveDown(); break;
                    case Direction.Up: MoveUp(); break;
                    case Direction.Right: MoveRight(); break;
                    case Direction.Left: MoveLeft(); break;
                    case Direction.UpLeft: MoveUpLeft(); break;
                    case Direction.UpRight: MoveUpRight(); break;
                    case Direction.DownLeft: MoveDownLeft(); break;
                    case Direction.DownRight: MoveDownRight(); break;
                }
            }
        }

        /// <summary>
        /// Corner cases are tested before single edges, so two flagged sides are matched first.
        /// When no edge is flagged, only a random CurrentDirection is set this frame; the switch
        /// below walks it on later frames.
        /// </summary>
        public void WalkAway()
        {
            if (CanChangeDirection)
            {
                //If predicted area for the neXt frame is the end of the screen, walk the opposite way
                if (this.Player.CollisionManager.Top && this.Player.CollisionManager.Right)
                    MoveDownRight(); //Go Down right
                else if (this.Player.CollisionManager.Bottom && this.Player.CollisionManager.Right)
                    MoveUpRight(); //Go Up Right
                else if (this.Player.CollisionManager.Top && this.Player.CollisionManager.Left)
                    MoveDownLeft(); //Go Down Left
                else if (this.Player.CollisionManager.Bottom && (this.Player.CollisionManager.Left))
                    MoveUpLeft(); //Go Up Left
                else if (this.Player.CollisionManager.Top)
                    MoveDown();
                else if (this.Player.CollisionManager.Bottom)
                    MoveUp();
                else if (this.Player.CollisionManager.Right)
                    MoveRight();
                else if (this.Player.CollisionManager.Left)
                    MoveLeft();
                else
                    this.Player.PlayerAnimation.CurrentDirection = (Direction)random.Next(0, 8);
            }
            else
            {
                switch (this.Player.PlayerAnimation.CurrentDirection)
                {
                    case Direction.Down: MoveDown(); break;
                    case Direction.Up: MoveUp(); break;
                    case Direction.Right: MoveRight(); break;
                    case Direction.Left: MoveLeft(); break;
                    case Direction.UpLeft: MoveUpLeft(); break;
                    case Direction.UpRight: MoveUpRight(); break;
                    case Direction.DownLeft: MoveDownLeft(); break;
                    case Direction.DownRight: MoveDownRight(); break;
                }
            }
        }


        /// <summary>
        /// Updates the Current Move to Reflect the position of the opponents and player Yhis should be call for each finished ocurrence of the player move
        /// </summary>
        public void UpdateCurrentMove()
        {
            // Rectangle is a value type, so the moves hold copies. They must be reassigned after
            // every re-centring, by index matching ElfMoves.
            aiManager.AIMoves[0].DetectionRect = ArrowsDetectRect;

            aiManager.AIMoves[1].DetectionRect = LeavesDetectRect;

            aiManager.AIMoves[2].DetectionRect = FireflysDetectRect;

            aiManager.AIMoves[3].DetectionRect = MeleeDetectRect;

            aiManager.AIMoves[4].DetectionRect = ArrowsDetectRect;
        }

    }
}
