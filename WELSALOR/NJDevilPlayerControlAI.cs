/*
 * Drives a computer-controlled NJDevil fighter by turning game state into the same movement and
 * button calls a controller would make. Each HandleInput call re-centres the detection boxes on
 * the fighter's screen position and copies them into the AIManager move list. It then counts
 * nearby opponent projectiles and, once the current move's timer runs out, picks a new move from
 * proximity, health and mana. Finally it either walks as the move's movement type says (every move
 * here is RunToward) until that move's box touches the opponent's body region, or presses the
 * move's button; a crowd of projectiles adds forced defend presses.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class NJDevilPlayerControlAI : NJDevilPlayerControl
    {
        #region Enums

        /// <summary>
        /// The numeric values 0–4 double as indexes into aiManager.AIMoves and GetMove, so this
        /// order must match the order in which the constructor adds the moves.
        /// </summary>
        private enum NJDevilMoves
        {
            Breath,
            Stare,
            Nails,
            Melee,
            DefendAttack
        };

        #endregion

        #region Declarations

        private AIManager aiManager;
        /// <summary>
        /// Starts as Breath so the first frames have a valid move index before any timer has
        /// expired.
        /// </summary>
        private NJDevilMoves currentDevilMove = NJDevilMoves.Breath;
        private Rectangle BreathDetectRect;
        private Rectangle StareDetectRect;
        private Rectangle NailsDetectRect;
        private Rectangle MeleeDetectRect;
        private bool shouldDefend = false;
        /// <summary>
        /// Rebuilt every frame as the current animation frame grown by 40 pixels on each side; it
        /// serves both for counting projectiles and as the close-range test when a move is chosen.
        /// </summary>
        private Rectangle projectileSafetyRect = new Rectangle();
        /// <summary>
        /// True only on the single frame in which DirectionChangeElapsed passes
        /// directionChangeDelay; the walk methods re-aim only on that frame and keep the current
        /// heading on all others.
        /// </summary>
        private bool CanChangeDirection = true;
        private float directionChangeDelay = 333;   // 1/3 of a second
        private float DirectionChangeElapsed = 0;
        private Random random = new Random();

        /// <summary>
        /// Milliseconds since the last move choice, compared against the current move's Duration.
        /// </summary>
        private float ElapsedTime = 0;

        #endregion

        #region Constructor
        public NJDevilPlayerControlAI()
        {
            aiManager = new AIManager(200.0f);
            // Only sizes are set here; HandleInput positions the boxes every frame.
            NailsDetectRect = new Rectangle(0, 0, 500, 300);
            BreathDetectRect = new Rectangle(0, 0, 300, 160);
            MeleeDetectRect = new Rectangle(0, 0, 180, 90);
            StareDetectRect = new Rectangle(0, 0, 380, 220);
            // Insertion order must follow NJDevilMoves: Breath, Stare, Nails, Melee, DefendAttack.
            // DefendAttack reuses the Breath box.
            aiManager.AIMoves.Add(new AIMove(100, 500, 0, AIMovements.RunToward, BreathDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 1200, 1, AIMovements.RunToward, StareDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 300, 2, AIMovements.RunToward, NailsDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 2000, 3, AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 5500, 4, AIMovements.RunToward, BreathDetectRect));
            foreach (AIMove move in aiManager.AIMoves)
            {
                // Each move's duration is drawn once per instance and never rerolled. Random.Next
                // excludes its upper bound, so bounds of 100 and 500 give a duration of 100–499
                // ms.
                move.Duration = (float)random.Next((int)move.DurationLowerBound, (int)move.DurationUpperBound);
            }
            // Starting speed; HandleInput rerolls both speeds to 2.0–2.5 whenever it chooses a new
            // move.
            RUNSPEED_LEFT_RIGHT = 2.20f;
            RUNSPEED_UP_DOWN = 2.20f;

        }

        #endregion

        public override void HandleInput(GameTime gameTime)
        {
            // Grows the current frame by 40 px on each side: a 100×120 frame at (300, 200) gives a
            // 180×200 box at (260, 160).
            projectileSafetyRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - 40;
            projectileSafetyRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - 40;
            projectileSafetyRect.Width = this.Player.PlayerAnimation.CurrentFrame.Width + 80;
            projectileSafetyRect.Height = this.Player.PlayerAnimation.CurrentFrame.Height + 80;

            // Centres each box on a 200×200 area anchored at the screen position. The Nails box
            // (500×300) goes to X − 150, Y − 50, and the smaller Melee box (180×90) sits inside at
            // X + 10, Y + 55.
            NailsDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((NailsDetectRect.Width - 200) / 2);
            NailsDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((NailsDetectRect.Height - 200) / 2);
            BreathDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((BreathDetectRect.Width - 200) / 2);
            BreathDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((BreathDetectRect.Height - 200) / 2);
            MeleeDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((MeleeDetectRect.Width - 200) / 2);
            MeleeDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((MeleeDetectRect.Height - 200) / 2);
            StareDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((StareDetectRect.Width - 200) / 2);
            StareDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((StareDetectRect.Height - 200) / 2);
            
            // Must run after the boxes are repositioned. Rectangle is a value type, so the move
            // list holds copies that see the new positions only when they are reassigned.
            UpdateCurrentMove();
            int projectilesAbout = 0;
            // Counts only the first opponent's projectiles, and only those whose collision area
            // touches the safety box.
            foreach (Projectile p in this.Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (p.CollisionArea.Intersects(projectileSafetyRect))
                {
                    projectilesAbout++;
                }
            }
            // Nine or more nearby projectiles trigger the defend presses at the end of this
            // method. The flag is recomputed every frame, so it clears as soon as the count drops.
            if (projectilesAbout > 8)
                shouldDefend = true;
            else
                shouldDefend = false;
            // ElapsedGameTime.Milliseconds is the whole-millisecond part of the frame time, so the
            // fraction is dropped each frame.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
            // An opponent body inside the safety box picks Nails when mana is above 200, otherwise
            // Melee. Failing that, health above 200 with mana above 40 picks at random among
            // Breath, Stare and Nails (Next(0,3) yields 0–2). Mana under 100 forces Melee, and
            // every other case picks among the first four moves. For example, health 150 with mana
            // 120 falls through to the last branch.
            if (ElapsedTime > aiManager.GetMove((int)currentDevilMove).Duration)
            {
                // Next(20, 26) yields 20–25, so the speeds range from 2.0 to 2.5.
                RUNSPEED_LEFT_RIGHT = random.Next(20, 26)/10.0f;
                RUNSPEED_UP_DOWN = random.Next(20, 26)/10.0f;
                if (projectileSafetyRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion))
                {
                    if (this.Player.PlayerData.Mana > 200)
                        currentDevilMove = NJDevilMoves.Nails;
                    else
                        currentDevilMove = NJDevilMoves.Melee;
                }
                else if (this.Player.PlayerData.Health > 200 && this.Player.PlayerData.Mana > 40)
                    currentDevilMove = (NJDevilMoves)random.Next(0, 3);
                else if (this.Player.PlayerData.Mana < 100)
                    currentDevilMove = NJDevilMoves.Melee;
                else
                    currentDevilMove = (NJDevilMoves)random.Next(0, 4);
                // Reset only when a move is chosen, so the new move runs for its full duration.
                ElapsedTime = 0;
            }
            // Pulses CanChangeDirection: true on the one frame after more than 333 ms have built
            // up, false on every other frame.
            if (DirectionChangeElapsed > directionChangeDelay)
            {
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            }
            else
            {
                CanChangeDirection = false;
            }
            // Movement and attacks wait until the move lock is released and the fighter is alive;
            // the defend presses below do not wait for either.
            if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked && this.Player.ActiveState == ActiveState.Alive)
            {
                if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                {
                    // AtRest runs on every unlocked, living frame before any movement or attack
                    // call.
                    AtRest();
                    // The fighter moves until the current move's detection box overlaps the
                    // opponent's body region. Once the box overlaps, or the move needs no
                    // movement, the move's button is pressed instead.
                    if (!aiManager.AIMoves[(int)currentDevilMove].DetectionRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion)
                        && aiManager.AIMoves[(int)currentDevilMove].MovementRequired != AIMovements.None)
                    {
                        switch (aiManager.AIMoves[(int)currentDevilMove].MovementRequired)
                        {
                            case AIMovements.RunToward:
                                WalkToward_GetClose();
                                break;
                            case AIMovements.RunAroundRandom:
                                WalkAway();
                                break;
                            case AIMovements.RunAwaySafe:
                                WalkAway();
                                break;
                        }
                    }
                    else
                    {
                        switch (currentDevilMove)
                        {
                            case NJDevilMoves.Stare:
                                YButtonPressed();
                                break;
                            case NJDevilMoves.Melee:
                                // Next(1, 1000) gives 1–999. Values 501–999 (499 of them) press X
                                // and 1–500 (500 of them) press A, so the odds are roughly even.
                                int meleeType = random.Next(1, 1000);
                                // Turns to face the opponent before the attack so it is aimed at
                                // them; Nails and Breath do the same.
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);
                                if (meleeType > 500)
                                    XButtonPressed();
                                else
                                    AButtonPressed();
                                break;
                            case NJDevilMoves.Nails:
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);
                                RightBumperPressed();
                                break;
                            case NJDevilMoves.DefendAttack:
                                if (!this.Player.Defense.Active)
                                    LeftBumperPressed();
                                break;
                            case NJDevilMoves.Breath:
                                this.Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(this.Player.Opponents[0], this.Player);
                                BButtonPressed(); 
                                break;

                        }
                    }
                }
                else
                    AtRest();
            }
            // Runs after the move logic whatever it did, so these presses can be added on top of
            // an attack in the same frame, even while the fighter is locked or not alive.
            if (shouldDefend)
            {
                YButtonPressed();
                LeftBumperPressed();
            }
        }

        /// <summary>
        /// On the direction-change frame, picks one of eight headings toward the opponent's
        /// PlayerPosition from the signs of the X and Y differences; when the X values are equal,
        /// no move call is made. Between those frames it keeps moving along CurrentDirection, so
        /// the heading changes at most about three times a second.
        /// </summary>
        public void WalkToward_GetClose()
        {
            if (CanChangeDirection)
            {
                if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.X < this.Player.PlayerAnimation.PlayerPosition.X)
                {
                    if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < this.Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpLeft();
                    else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > this.Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownLeft();
                    else
                        MoveLeft();
                }
                else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.X > this.Player.PlayerAnimation.PlayerPosition.X)
                {
                    if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < this.Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpRight();
                    else if (this.Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > this.Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownRight();
                    else
                        MoveRight();
                }
            }
            else
            {
                // Continues the current heading, in the same way as WalkAway.
                switch (this.Player.PlayerAnimation.CurrentDirection)
                {
                    case Direction.Down:
                        MoveDown();
                        break;
                    case Direction.Up:
                        MoveUp();
                        break;
                    case Direction.Right:
                        MoveRight();
                        break;
                    case Direction.Left:
                        MoveLeft();
                        break;
                    case Direction.UpLeft:
                        MoveUpLeft();
                        break;
                    case Direction.UpRight:
                        MoveUpRight();
                        break;
                    case Direction.DownLeft:
                        MoveDownLeft();
                        break;
                    case Direction.DownRight:
                        MoveDownRight();
                        break;
                }
            }
        }

        /// <summary>
        /// On the direction-change frame, picks a heading from the collision flags. Corner pairs
        /// are tested before single sides, so a corner contact wins. With no contact it only sets a
        /// random facing from 0–7 and makes no move call that frame; the following frames move
        /// along that facing through the switch below.
        /// </summary>
        public void WalkAway()
        {
            if (CanChangeDirection)
            {
                if (this.Player.CollisionManager.Top && this.Player.CollisionManager.Right)
                    MoveDownRight();
                else if (this.Player.CollisionManager.Bottom && this.Player.CollisionManager.Right)
                    MoveUpRight();
                else if (this.Player.CollisionManager.Top && this.Player.CollisionManager.Left)
                    MoveDownLeft();
                else if (this.Player.CollisionManager.Bottom && this.Player.CollisionManager.Left)
                    MoveUpLeft();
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
                    case Direction.Down:
                        MoveDown();
                        break;
                    case Direction.Up:
                        MoveUp();
                        break;
                    case Direction.Right:
                        MoveRight();
                        break;
                    case Direction.Left:
                        MoveLeft();
                        break;
                    case Direction.UpLeft:
                        MoveUpLeft();
                        break;
                    case Direction.UpRight:
                        MoveUpRight();
                        break;
                    case Direction.DownLeft:
                        MoveDownLeft();
                        break;
                    case Direction.DownRight:
                        MoveDownRight();
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the freshly positioned boxes into the move list. The indexes follow the enum
        /// order, and DefendAttack at index 4 reuses the Breath box.
        /// </summary>
        public void UpdateCurrentMove()
        {
            aiManager.AIMoves[0].DetectionRect = BreathDetectRect;
            aiManager.AIMoves[1].DetectionRect = StareDetectRect;
            aiManager.AIMoves[2].DetectionRect = NailsDetectRect;
            aiManager.AIMoves[3].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[4].DetectionRect = BreathDetectRect;
        }


    }
}
