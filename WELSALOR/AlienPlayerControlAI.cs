/*
 * Drives a computer-controlled alien fighter by turning game state into the same movement and
 * button calls a human controller would make. HandleInput runs every update. It recentres the
 * detection rectangles on the alien and copies them into the AIManager's move table through
 * UpdateCurrentMove. It counts nearby enemy projectiles and, when the current move's timer
 * expires, picks the next move from distance, health and mana. It then either walks until the
 * opponent's body region enters that move's detection rectangle or fires the move's attack, while
 * WalkToward_GetClose and WalkAway share the CanChangeDirection flag so the heading is re-chosen
 * only a few times per second.
 */
using System;
using Microsoft.Xna.Framework;

namespace welsalor
{
    class AlienPlayerControlAI :  AlienPlayerControl
    {
        /// <summary>
        /// Holds the move table. Entries are looked up by casting an AlienMoves value to an index,
        /// so the Add order in the constructor must match the enum values.
        /// </summary>
        AIManager aiManager;
        Rectangle LaserDetectRect;
        Rectangle DiskDetectRect;
        Rectangle ShipsDetectRect;
        Rectangle MeleeDetectRect;
        Rectangle HideRect;
        /// <summary>
        /// The move being pursued; it starts as Laser and is replaced only when its duration runs
        /// out in HandleInput.
        /// </summary>
        AlienMoves currentAlienMove = AlienMoves.Laser;
        /// <summary>
        /// Set each frame when more than eight opponent projectiles overlap projectileSafetyRect;
        /// it triggers the extra defensive presses at the end of HandleInput.
        /// </summary>
        bool shouldDefend = false;
        /// <summary>
        /// The alien's current frame grown by 40 pixels on every side. It serves both for
        /// projectile counting and as the "opponent is close" test when choosing moves.
        /// </summary>
        Rectangle projectileSafetyRect = new Rectangle();

        enum AlienMoves
        {
            Laser = 0,
            Disk = 1,
            Ships = 2,
            Melee = 3,
            HideAndShips = 4,
            DefendAttack = 5
        }
        /// <summary>
        /// True only on the single frame in which DirectionChangeElapsed passes
        /// directionChangeDelay. The walking methods re-aim on that frame and otherwise keep the
        /// current heading.
        /// </summary>
        bool CanChangeDirection = true;
        /// <summary>
        /// Milliseconds between heading re-evaluations, about three per second.
        /// </summary>
        float directionChangeDelay = 333;
        float DirectionChangeElapsed = 0;
        Random random = new Random();

        /// <summary>
        /// Milliseconds spent on the current move, compared against that move's Duration.
        /// </summary>
        float ElapsedTime = 0;
        public AlienPlayerControlAI()
            : base()
        {
            aiManager = new AIManager(200);

            // Only the sizes are set here; positions are set every frame in HandleInput. HideRect
            // is never repositioned, so it stays a fixed 1280 by 720 area at the origin.
            ShipsDetectRect = new Rectangle(0, 0, 800, 400);
            LaserDetectRect = new Rectangle(0, 0, 800, 400);
            MeleeDetectRect = new Rectangle(0, 0, 100, 90);
            DiskDetectRect = new Rectangle(0, 0, 180, 80);
            HideRect = new Rectangle(0, 0, 1280, 720);

            // Each AIMove gets a duration range in milliseconds, its enum index, the walking style
            // used while out of range, and the rectangle that counts as in range. Laser and
            // DefendAttack share LaserDetectRect.
            aiManager.AIMoves.Add(new AIMove(1000, 6000, (int)AlienMoves.Laser, AIMovements.RunToward, LaserDetectRect));
            aiManager.AIMoves.Add(new AIMove(300, 1000, (int)AlienMoves.Disk, AIMovements.RunToward, DiskDetectRect));
            aiManager.AIMoves.Add(new AIMove(300, 1000, (int)AlienMoves.Ships, AIMovements.RunToward, ShipsDetectRect));
            aiManager.AIMoves.Add(new AIMove(1200, 3000, (int)AlienMoves.Melee, AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(1500, 4000, (int)AlienMoves.HideAndShips, AIMovements.RunAwaySafe, HideRect));
            aiManager.AIMoves.Add(new AIMove(1000, 5500, (int)AlienMoves.DefendAttack, AIMovements.RunToward, LaserDetectRect));
            // Durations are drawn once here, so each move keeps the same length for the life of
            // this controller. For Laser it falls between 1000 and 5999 ms, because the upper
            // bound of Random.Next is exclusive.
            foreach (AIMove cur in aiManager.AIMoves)
            {
                cur.Duration = random.Next((int)cur.DurationLowerBound, (int)cur.DurationUpperBound);
            }

            // Starting speeds; they are re-rolled between 2.0 and 2.5 whenever a move expires.
            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;
        }

        public override void HandleInput(GameTime gameTime)
        {
            // The safety box is the current frame plus a 40 pixel margin. For example, an 80 by
            // 120 frame becomes a 160 by 200 box starting 40 pixels up and left of ScreenPosition.
            projectileSafetyRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - 40;
            projectileSafetyRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - 40;
            projectileSafetyRect.Width = Player.PlayerAnimation.CurrentFrame.Width + 80;
            projectileSafetyRect.Height = Player.PlayerAnimation.CurrentFrame.Height + 80;

            // Each detection rectangle is centred on the point 100,100 from ScreenPosition, the
            // middle of a 200 by 200 box. For the 800-wide ships box, X = pos.X - 300, spanning
            // pos.X - 300 to pos.X + 500. For the 100-wide melee box the offset turns negative: X
            // = pos.X + 50, spanning pos.X + 50 to pos.X + 150.
            ShipsDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (ShipsDetectRect.Width - 200) / 2;
            ShipsDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (ShipsDetectRect.Height - 200) / 2;
            LaserDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (LaserDetectRect.Width - 200) / 2;
            LaserDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (LaserDetectRect.Height - 200) / 2;
            MeleeDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (MeleeDetectRect.Width - 200) / 2;
            MeleeDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (MeleeDetectRect.Height - 200) / 2;
            DiskDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (DiskDetectRect.Width - 200) / 2;
            DiskDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (DiskDetectRect.Height - 200) / 2;
            // This call must follow the repositioning. Rectangle is a value type, so the AIMove
            // entries hold their own copies and would keep stale positions without this refresh.
            UpdateCurrentMove();

            int count = 0;
            // Only the first opponent's projectiles are counted.
            foreach (Projectile cur in Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (cur.CollisionArea.Intersects(projectileSafetyRect))
                    count++;
            }
            if (count > 8)
                shouldDefend = true;
            else
                shouldDefend = false;

            // Both timers add up the millisecond component of the frame time.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
            // When the move expires, the speeds and the next move are re-chosen and the timer
            // restarts.
            if (ElapsedTime > aiManager.GetMove((int)currentAlienMove).Duration)
            {
                // Random.Next(20, 26) yields 20 to 25, giving speeds from 2.0 to 2.5 in steps of
                // 0.1.
                RUNSPEED_LEFT_RIGHT = random.Next(20, 26) / 10f;
                RUNSPEED_UP_DOWN = random.Next(20, 26) / 10f;
                // If the opponent's body is inside the safety box, the choice is Disk when mana is
                // above 100 and the opponent is not defending, otherwise Melee. Farther away,
                // health above 200 with mana above 40 picks Laser, Disk or Ships at random, since
                // Next(0, 3) gives 0 to 2. Otherwise mana below 100 forces Melee, and anything
                // else is random again. Example: health 150 and mana 60 give Melee; health 150 and
                // mana 120 give a random ranged move. HideAndShips and DefendAttack are never
                // chosen here.
                if (projectileSafetyRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion))
                {
                    if (Player.PlayerData.Mana > 100 && !Player.Opponents[0].Defense.Active)
                    {
                        currentAlienMove = AlienMoves.Disk;
                    }
                    else
                        currentAlienMove = AlienMoves.Melee;
                }
                else if (Player.PlayerData.Health > 200 && Player.PlayerData.Mana > 40)
                    currentAlienMove = (AlienMoves)random.Next(0, 3);
                else if (Player.PlayerData.Mana < 100)
                    currentAlienMove = AlienMoves.Melee;
                else
                    currentAlienMove = (AlienMoves)random.Next(0, 3);
                ElapsedTime = 0 ;
            }

            // At roughly 16 ms per frame, 333 ms is passed on about the 21st frame, so about one
            // frame in 21 gets CanChangeDirection.
            if (DirectionChangeElapsed > directionChangeDelay)
            {
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            }
            else
            {
                CanChangeDirection = false;
            }

            // Movement and attacks are skipped while the alien is move-locked or not alive; the
            // defend check below still runs.
            if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
            {
                if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                {
                    // AtRest is called before any movement or button call each frame. While the
                    // opponent's body region lies outside the current move's detection rectangle
                    // the alien walks; once it is inside, the move's attack fires instead.
                    AtRest();
                    //random moving
                    if (!aiManager.AIMoves[(int)currentAlienMove].DetectionRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion) &&
                        aiManager.AIMoves[(int)currentAlienMove].MovementRequired != AIMovements.None)
                    {
                        // RunAwaySafe, used only by HideAndShips, also presses the right bumper
                        // while walking away.
                        switch (aiManager.AIMoves[(int)currentAlienMove].MovementRequired)
                        {
                            case AIMovements.RunToward:
                                WalkToward_GetClose();
                                break;
                            case AIMovements.RunAroundRandom:
                                WalkAway();
                                break;
                            case AIMovements.RunAwaySafe:
                                RightBumperPressed();
                                WalkAway();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                        switch (currentAlienMove)
                        {
                            // Cases where aiming matters turn the alien toward the opponent first;
                            // Disk and DefendAttack keep the current facing.
                            case AlienMoves.Disk:
                                YButtonPressed();
                                break;
                            case AlienMoves.Melee:
                                // Next(1, 1000) gives 1 to 999. Values 501 to 999 (499 of them)
                                // press X and 1 to 500 press A, close to an even split.
                                int checkMove = random.Next(1, 1000);
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                if (checkMove > 500)
                                    XButtonPressed();
                                else
                                    AButtonPressed();
                                break;
                            case AlienMoves.Ships:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                RightBumperPressed();
                                break;
                            // The left bumper is pressed only while the alien's own defense is
                            // off, so it is not re-triggered each frame.
                            case AlienMoves.DefendAttack:
                                if(!Player.Defense.Active)
                                    LeftBumperPressed();
                                break;
                            case AlienMoves.Laser:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                BButtonPressed();
                                break;
                            default:
                                break;
                        }
                }
                else
                    AtRest();
            }
            // This runs regardless of lock or alive state and after the chosen action, so a
            // projectile swarm adds the Y and left bumper presses on top of it.
            if (shouldDefend)
            {
                YButtonPressed();
                LeftBumperPressed();
            }
        }

        /// <summary>
        /// On a re-aim frame it steps diagonally or straight toward the opponent's PlayerPosition;
        /// when the X values are equal, no move call is made that frame. Between re-aims it keeps
        /// moving in CurrentDirection.
        /// </summary>
        public void WalkToward_GetClose()
        {
            if (CanChangeDirection)
            {
                if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X < Player.PlayerAnimation.PlayerPosition.X)
                {
                    if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpLeft();
                    else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownLeft();
                    else
                        MoveLeft();
                }
                else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X > Player.PlayerAnimation.PlayerPosition.X)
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
                    case (Direction.Down):
                        MoveDown();
                        break;
                    case (Direction.Up):
                        MoveUp();
                        break;
                    case (Direction.Right):
                        MoveRight();
                        break;
                    case (Direction.Left):
                        MoveLeft();
                        break;
                    case (Direction.UpLeft):
                        MoveUpLeft();
                        break;
                    case (Direction.UpRight):
                        MoveUpRight();
                        break;
                    case (Direction.DownLeft):
                        MoveDownLeft();
                        break;
                    case (Direction.DownRight):
                        MoveDownRight();
                        break;
                    default:
                        break;
                }

            }

        }
        /// <summary>
        /// On a re-aim frame it reacts to the collision flags in a fixed priority, corner pairs
        /// first and then single edges. With no flag set it only assigns a random facing from
        /// Direction values 0 to 7, without moving; the following frames then walk that way through
        /// the switch below.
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
                    case (Direction.Down):
                        MoveDown();
                        break;
                    case (Direction.Up):
                        MoveUp();
                        break;
                    case (Direction.Right):
                        MoveRight();
                        break;
                    case (Direction.Left):
                        MoveLeft();
                        break;
                    case (Direction.UpLeft):
                        MoveUpLeft();
                        break;
                    case (Direction.UpRight):
                        MoveUpRight();
                        break;
                    case (Direction.DownLeft):
                        MoveDownLeft();
                        break;
                    case (Direction.DownRight):
                        MoveDownRight();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Copies the freshly positioned rectangles into the move table. HideAndShips is not
        /// refreshed and keeps HideRect as built.
        /// </summary>
        public void UpdateCurrentMove()
        {
            aiManager.AIMoves[(int)AlienMoves.Laser].DetectionRect = LaserDetectRect;
            aiManager.AIMoves[(int)AlienMoves.Disk].DetectionRect = DiskDetectRect;
            aiManager.AIMoves[(int)AlienMoves.Ships].DetectionRect = ShipsDetectRect;
            aiManager.AIMoves[(int)AlienMoves.Melee].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[(int)AlienMoves.DefendAttack].DetectionRect = LaserDetectRect;
        }
    }
}
