/*
 * Drives a computer-controlled cyborg fighter by pressing its buttons and movement calls on the
 * player's behalf. Each HandleInput call moves a set of detection rectangles to the fighter's
 * position, copies them into the AIManager's move list, and counts the first opponent's
 * projectiles near the body to decide whether to defend. Timers then decide when a new move is
 * picked from distance, health and mana, and when the walking direction may change. The fighter
 * then walks with WalkToward_GetClose or WalkAway until the current move's rectangle reaches the
 * opponent, or presses the button tied to that move.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace welsalor
{
    class CyborgPlayerControlAI : CyborgPlayerControl
    {
        #region Variable Declarations

        AIManager aiManager;

        /// <summary>
        /// Detection rectangles for each attack. Their sizes are fixed in the constructor, and
        /// their positions are recomputed around the fighter on every HandleInput call.
        /// </summary>
        Rectangle FlameThrowerDetectRect;
        Rectangle RocketDetectRect;
        Rectangle SonicDetectRect;
        Rectangle MeleeDetectRect;
        //Attack Rects
        enum CyborgMoves { FlameThrower = 0, Rocket, Sonic, Melee, DefendAttack };
        /// <summary>
        /// The move the fighter is working toward. It changes only once ElapsedTime passes that
        /// move's Duration.
        /// </summary>
        CyborgMoves currentCyborgMove = CyborgMoves.FlameThrower;

        bool shouldDefend = false;
        /// <summary>
        /// Area around the fighter's body. It is used both to count incoming projectiles and to
        /// test whether the opponent is at close range.
        /// </summary>
        Rectangle projectileSafetyRect = new Rectangle(0, 0, 0, 0);


        /// <summary>
        /// CanChangeDirection is true for a single frame each time DirectionChangeElapsed passes
        /// directionChangeDelay (333 ms). In every other frame, the walking methods repeat the
        /// current direction.
        /// </summary>
        bool CanChangeDirection = true;
        float directionChangeDelay = 333;
        float DirectionChangeElapsed = 0;

        Random random = new Random();
        /// <summary>
        /// Milliseconds since the current move was chosen.
        /// </summary>
        float ElapsedTime = 0;
        #endregion

        #region Constructor
        public CyborgPlayerControlAI()
            : base()
        {
            aiManager = new AIManager(200);
            SonicDetectRect = new Rectangle(0, 0, 150, 120);
            FlameThrowerDetectRect = new Rectangle(0, 0, 500, 160);
            MeleeDetectRect = new Rectangle(0, 0, 150, 120);
            RocketDetectRect = new Rectangle(0, 0, 520, 480);

            // Rectangle is a value type, so each move stores its own copy of the rectangle given
            // here. UpdateCurrentMove replaces these copies each frame.
            aiManager.AIMoves.Add(new AIMove(3000, 4000, (int)(CyborgMoves.FlameThrower), AIMovements.RunToward, FlameThrowerDetectRect));
            aiManager.AIMoves.Add(new AIMove(1500, 5000, (int)(CyborgMoves.Rocket), AIMovements.RunToward, RocketDetectRect));
            aiManager.AIMoves.Add(new AIMove(1000, 2500, (int)(CyborgMoves.Melee), AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(200, 1000, (int)(CyborgMoves.Sonic), AIMovements.RunToward, SonicDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 5500, (int)(CyborgMoves.DefendAttack), AIMovements.RunToward, FlameThrowerDetectRect));

            foreach (AIMove move in aiManager.AIMoves)
            {
                // Duration is drawn once per move and is not re-rolled later. It ranges from
                // DurationLowerBound up to, but not including, DurationUpperBound; for example,
                // bounds of 3000 and 4000 give 3000–3999 ms.
                move.Duration = random.Next((int)move.DurationLowerBound, (int)move.DurationUpperBound);
            }
            // Starting run speeds. HandleInput re-rolls them to between 2.0 and 2.5 at each move
            // change.
            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;
        }
        #endregion


        #region AIControl


        public override void HandleInput(GameTime gameTime) 
        {
            #region AI Detection

            // The safety rectangle starts 50 px left of and 130 px above ScreenPosition. It is 100
            // px narrower and 130 px shorter than the current animation frame.
            projectileSafetyRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - 50;
            projectileSafetyRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - 130;
            projectileSafetyRect.Width = Player.PlayerAnimation.CurrentFrame.Width - 100;
            projectileSafetyRect.Height = Player.PlayerAnimation.CurrentFrame.Height - 130;


            // Each detection rectangle is centred on ScreenPosition plus (150, 225), because X =
            // pos.X − (W − 300)/2 puts its middle at pos.X + 150. For Sonic, W = 150 gives X =
            // pos.X + 75, and H = 120 gives Y = pos.Y + 165.
            SonicDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (SonicDetectRect.Width - 300) / 2;
            SonicDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (SonicDetectRect.Height - 450) / 2;

            FlameThrowerDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (FlameThrowerDetectRect.Width - 300) / 2;
            FlameThrowerDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (FlameThrowerDetectRect.Height - 450) / 2;

            MeleeDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (MeleeDetectRect.Width - 300) / 2;
            MeleeDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (MeleeDetectRect.Height - 450) / 2;

            RocketDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (RocketDetectRect.Width - 300) / 2;
            RocketDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (RocketDetectRect.Height - 450) / 2;

            // The move list holds copies of the rectangles, so the freshly placed ones must be
            // pushed in before the intersection tests below.
            UpdateCurrentMove();
            
            int Count = 0;

            // Only the first opponent is considered anywhere in this controller.
            foreach (Projectile p in Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (p.CollisionArea.Intersects(projectileSafetyRect))
                {
                    Count++;
                }
            }

            // Nine or more overlapping projectiles turn defending on. The flag is recomputed on
            // every call.
            if (Count > 8)
                shouldDefend = true;
            else
                shouldDefend = false;
            #endregion

            #region Timers and Movement logic

            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
            // A new move is chosen only after the current move's Duration has elapsed. The speeds
            // are re-rolled at the same point: random.Next(20, 26) yields 20–25, giving 2.0–2.5.
            if (ElapsedTime > aiManager.GetMove((int)currentCyborgMove).Duration)        
            {
                RUNSPEED_LEFT_RIGHT = random.Next(20, 26) / 10.0f;
                RUNSPEED_UP_DOWN = random.Next(20, 26) / 10.0f;


                // The checks run in order, so close range wins. If the opponent's body is inside
                // the safety rectangle, the fighter uses Sonic when mana is above 450 and Melee
                // otherwise. Otherwise, health above 200 with mana above 40 picks random.Next(0,
                // 2), which is 0 or 1, meaning FlameThrower or Rocket. Health of exactly 200 fails
                // both health tests and falls through to the mana checks.
                if (projectileSafetyRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion))
                {
                    if (Player.PlayerData.Mana > 450)
                        currentCyborgMove = CyborgMoves.Sonic;
                    else
                        currentCyborgMove = CyborgMoves.Melee;
                }
                else if (Player.PlayerData.Health > 200 && Player.PlayerData.Mana > 40)
                    currentCyborgMove = (CyborgMoves)(random.Next(0, 2));

                else if (Player.PlayerData.Health < 200 && Player.PlayerData.Mana > Player.PlayerData.DefenseManaBurn)
                    currentCyborgMove = CyborgMoves.DefendAttack;

                else if (Player.PlayerData.Mana < 100)
                    currentCyborgMove = CyborgMoves.Melee;

                else
                    currentCyborgMove = (CyborgMoves)(random.Next(0, 2));

                // Restarts timing for the chosen move, even when the same move is picked again.
                ElapsedTime = 0;
            }

            if (DirectionChangeElapsed > directionChangeDelay)
            {
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            }
            else
            {
                CanChangeDirection = false;
            }
            #endregion

            #region Character Control
            // Nothing is driven while the move lock is held or the fighter is not alive, apart
            // from the defend presses further down.
            if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
            {
                    

                    if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                    {
                        // AtRest runs on every unlocked frame, before any movement or button call
                        // below.
                        AtRest();

                        // The fighter walks until the current move's detection rectangle touches
                        // the opponent's body region, then attacks. A move whose MovementRequired
                        // is None attacks straight away.
                        if (!aiManager.AIMoves[(int)currentCyborgMove].DetectionRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion) 
                            && aiManager.AIMoves[(int)currentCyborgMove].MovementRequired != AIMovements.None)
                        {
                            switch (aiManager.AIMoves[(int)currentCyborgMove].MovementRequired)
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
                            switch (currentCyborgMove)
                            {
                                case CyborgMoves.Rocket:
                                    YButtonPressed();
                                    break;
                                case CyborgMoves.Melee:

                                    int r;
                                    // random.Next(1, 1000) yields 1–999, so X is pressed for
                                    // 501–999 and A for 1–500, close to an even split.
                                    r = random.Next(1, 1000);
                                    Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);

                                    if (r > 500)
                                        XButtonPressed();
                                    else
                                        AButtonPressed();
                                    break;
                                case CyborgMoves.Sonic:
                                    RightBumperPressed();
                                    break;
                                case CyborgMoves.DefendAttack:
                                    // Starts a defense only when none is already running.
                                    if (!Player.Defense.Active)
                                        LeftBumperPressed();
                                    break;
                                case CyborgMoves.FlameThrower:
                                    // Turns toward the opponent before firing, so the flame goes
                                    // their way.
                                    Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);

                                    BButtonPressed();
                                    break;
                            }
                        }
                    }
                    else
                        AtRest();
            }

            // Runs even while locked or not alive, and in addition to any press made above.
            if (shouldDefend)
            {
                YButtonPressed();
                LeftBumperPressed();
            }
            #endregion
        }
        #endregion

        #region Movement Methods
        /// <summary>
        /// On a frame where a direction change is allowed, steps toward the first opponent's
        /// PlayerPosition in one of eight directions, comparing X first and then Y. When the X
        /// values are equal, neither branch runs and no step is taken that frame. On other frames,
        /// it keeps moving along CurrentDirection.
        /// </summary>
        public void WalkToward_GetClose()
        {

            if (CanChangeDirection)
            {
                if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X < Player.PlayerAnimation.PlayerPosition.X)//left
                {
                    if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpLeft();
                    else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownLeft();
                    else
                        MoveLeft();
                }

                else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X > Player.PlayerAnimation.PlayerPosition.X)//right
                {
                    if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpRight();
                    else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownRight();
                    else
                        MoveRight();
                }
            }
            else
            {
                switch (Player.PlayerAnimation.CurrentDirection)
                {
                    case Direction.Down: MoveDown();
                        break;
                    case Direction.Up: MoveUp();
                        break;
                    case Direction.Right: MoveRight();
                        break;
                    case Direction.Left: MoveLeft();
                        break;
                    case Direction.UpLeft: MoveUpLeft();
                        break;
                    case Direction.UpRight: MoveUpRight();
                        break;
                    case Direction.DownLeft: MoveDownLeft();
                        break;
                    case Direction.DownRight: MoveDownRight();
                        break;
                }
            }

        }

        /// <summary>
        /// Reacts to the collision manager's Top, Bottom, Left and Right flags, checking the
        /// two-flag corner cases first. Top maps to a downward step and Bottom to an upward one,
        /// while Right or Left steps the same way. With no flag set, it only sets one of eight
        /// random directions without stepping, and later frames walk that way until the next
        /// allowed change.
        /// </summary>
        public void WalkAway()
        {


            if (CanChangeDirection)
            {

                if (Player.CollisionManager.Top && Player.CollisionManager.Right)
                    MoveDownRight();
                else if (Player.CollisionManager.Bottom && Player.CollisionManager.Right)
                    MoveUpRight();
                else if (Player.CollisionManager.Top && Player.CollisionManager.Left)
                    MoveDownLeft();
                else if (Player.CollisionManager.Bottom && Player.CollisionManager.Left)
                    MoveUpLeft();
                else if (Player.CollisionManager.Top)
                    MoveDown();
                else if (Player.CollisionManager.Bottom)
                    MoveUp();
                else if (Player.CollisionManager.Right)
                    MoveRight();
                else if (Player.CollisionManager.Left)
                    MoveLeft();
                else
                    Player.PlayerAnimation.CurrentDirection = (Direction)random.Next(0, 8);
            }
            else
            {
                switch (Player.PlayerAnimation.CurrentDirection)
                {
                    case Direction.Down: MoveDown();
                        break;
                    case Direction.Up: MoveUp();
                        break;
                    case Direction.Right: MoveRight();
                        break;
                    case Direction.Left: MoveLeft();
                        break;
                    case Direction.UpLeft: MoveUpLeft();
                        break;
                    case Direction.UpRight: MoveUpRight();
                        break;
                    case Direction.DownLeft: MoveDownLeft();
                        break;
                    case Direction.DownRight: MoveDownRight();
                        break;
                }
            }

        }

        /// <summary>
        /// Copies the repositioned rectangles into the move list by index. Index 4, the defend
        /// move, reuses the flame-thrower rectangle.
        /// </summary>
        public void UpdateCurrentMove()
        {
            aiManager.AIMoves[0].DetectionRect = FlameThrowerDetectRect;
            aiManager.AIMoves[1].DetectionRect = RocketDetectRect;
            aiManager.AIMoves[2].DetectionRect = SonicDetectRect;
            aiManager.AIMoves[3].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[4].DetectionRect = FlameThrowerDetectRect;

        }
        #endregion
    }
}
