/*
 * Drives a computer-controlled monkey fighter by calling the same movement and button methods that
 * a human player's input reaches. Each HandleInput call recenters the detection zones on the
 * fighter, copies them into the AIManager's move list through UpdateCurrentMove, and counts the
 * nearby opponent projectiles. Once the current move's randomized duration runs out, it picks a
 * new move from health and mana. While the fighter is alive and no move lock holds, it either
 * walks toward the first opponent until that opponent's body region falls inside the current
 * move's zone, or fires the matching attack. A crowd of projectiles triggers a defensive reaction
 * at the end of the call.
 */
namespace welsalor {
    using Microsoft.Xna.Framework;
    using System;

    internal class MonkeyPlayerControlAI : MonkeyPlayerControl {

        /// <summary>
        /// Holds one AIMove per MonkeyMoves value; each move's list index must equal its enum
        /// value, because HandleInput and UpdateCurrentMove index the list by that number.
        /// </summary>
        AIManager aiManager;

        /// <summary>
        /// Per-move zones in screen space, rebuilt around the fighter on every HandleInput call; a
        /// move fires once the opponent's body region intersects its zone.
        /// </summary>
        Rectangle WrathDetectRect;
        Rectangle TyphoonDetectRect;
        Rectangle ScreamDetectRect;
        Rectangle MeleeDetectRect;
        Rectangle DefendDetectRect;

        /// <summary>
        /// Declaration order fixes the int values 0 to 4, which serve both as AIMoves indexes and
        /// as the random.Next ranges in HandleInput, so reordering changes which moves get picked.
        /// </summary>
        enum MonkeyMoves {
            Scream,
            Typhoon,
            Wrath,
            Melee,
            DefendAttack,
        }

        MonkeyMoves currentMonkeyMove = MonkeyMoves.Scream;

        /// <summary>
        /// Set on each call when more than eight opponent projectiles overlap projectileSafetyRect.
        /// </summary>
        bool shouldDefend = false;

        Rectangle projectileSafetyRect = new Rectangle();

        /// <summary>
        /// CanChangeDirection is true only on the call where DirectionChangeElapsed passes
        /// directionChangeDelay (ms). On other calls the walk methods keep following
        /// CurrentDirection, which limits steering changes to about three a second.
        /// </summary>
        bool CanChangeDirection = true;
        float directionChangeDelay = 333;
        float DirectionChangeElapsed = 0;

        Random random = new Random();

        /// <summary>
        /// Milliseconds spent on currentMonkeyMove, compared against that move's Duration.
        /// </summary>
        float ElapsedTime = 0;

        public MonkeyPlayerControlAI() : base() { 
            aiManager = new AIManager(200);
            WrathDetectRect = new Rectangle(0, 0, 600, 400);
            ScreamDetectRect = new Rectangle(0, 0, 200, 60);
            MeleeDetectRect = new Rectangle(0, 0, 300, 130);
            TyphoonDetectRect = new Rectangle(0, 0, 380, 220);
            DefendDetectRect = new Rectangle(0, 0, 50, 30);

            // Added in MonkeyMoves order so that each list index equals its enum value; every move
            // asks to run toward the opponent before firing.
            aiManager.AIMoves.Add(new AIMove(100, 3400, (int)MonkeyMoves.Scream, AIMovements.RunToward, ScreamDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 1200, (int)MonkeyMoves.Typhoon, AIMovements.RunToward, TyphoonDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 1100, (int)MonkeyMoves.Wrath, AIMovements.RunToward, WrathDetectRect));
            aiManager.AIMoves.Add(new AIMove(500, 2400, (int)MonkeyMoves.Melee, AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 5500, (int)MonkeyMoves.DefendAttack, AIMovements.RunToward, DefendDetectRect));

            // Each Duration is drawn once here from the move's bounds and kept for the
            // controller's life; it is not redrawn when the move is picked again. Random.Next
            // excludes the upper bound.
            foreach(AIMove move in aiManager.AIMoves) {
                move.Duration = random.Next((int)move.DurationLowerBound, (int)move.DurationUpperBound);
            }

            // Overrides the base class's zero speeds so the fighter moves before the first reroll
            // in HandleInput.
            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;


        }

        public override void HandleInput(GameTime gameTime) {

            // Padded by 40 px on every side of the current frame. For example, a 100x150 frame
            // gives a 180x230 box that starts 40 px up and left of ScreenPosition.
            projectileSafetyRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - 40;
            projectileSafetyRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - 40;
            projectileSafetyRect.Width = Player.PlayerAnimation.CurrentFrame.Width + 80;
            projectileSafetyRect.Height = Player.PlayerAnimation.CurrentFrame.Height + 80;

            // Centers each zone on a 200x200 area starting at ScreenPosition, with X = pos.X -
            // (W-200)/2. For Wrath (600x400) at ScreenPosition (500,300) this gives X 300 and Y
            // 200, spanning 300-900 by 200-600. Zones smaller than 200 shift inward: Defend
            // (50x30) lands at pos + (75,85).
            WrathDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (WrathDetectRect.Width-200)/2;
            WrathDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (WrathDetectRect.Height-200)/2;

            ScreamDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (ScreamDetectRect.Width-200)/2;
            ScreamDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (ScreamDetectRect.Height-200)/2;

            MeleeDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (MeleeDetectRect.Width-200)/2;
            MeleeDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (MeleeDetectRect.Height-200)/2;

            TyphoonDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (TyphoonDetectRect.Width-200)/2;
            TyphoonDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (TyphoonDetectRect.Height-200)/2;

            DefendDetectRect.X = (int)Player.PlayerAnimation.ScreenPosition.X - (DefendDetectRect.Width-200)/2;
            DefendDetectRect.Y = (int)Player.PlayerAnimation.ScreenPosition.Y - (DefendDetectRect.Height-200)/2;

            // Must follow the repositioning above: Rectangle is a struct, so the AIMove copies
            // stay at their old place until they are copied again.
            UpdateCurrentMove();
            
            // Only the first opponent's projectiles are counted.
            int projectileCount = 0;
            foreach(Projectile p in Player.Opponents[0].ProjectileManager.ProjectileList) {
                if(p.CollisionArea.Intersects(projectileSafetyRect)) {
                    projectileCount++;
                }
            }
            if (projectileCount > 8) shouldDefend = true;
            else shouldDefend = false;

            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            // When the current move's time runs out, both speeds are rerolled to 2.0-2.5
            // (Random.Next(20,26) yields 20 to 25) and a new move is chosen.
            if(ElapsedTime > aiManager.GetMove((int)currentMonkeyMove).Duration) {
                RUNSPEED_LEFT_RIGHT = random.Next(20, 26)/10f;
                RUNSPEED_UP_DOWN = random.Next(20, 26)/10f;

                // Health above 200 with mana above 40 picks Scream, Typhoon or Wrath (values 0 to
                // 2). Health below 200 with enough mana for defense picks DefendAttack. Otherwise,
                // mana below 100 picks Melee, and anything else picks any of the first four.
                // Health of exactly 200 skips the first two branches.
                if(Player.PlayerData.Health > 200 && Player.PlayerData.Mana > 40)
                    currentMonkeyMove = (MonkeyMoves)random.Next(0, 3);
                else if(Player.PlayerData.Health < 200 && Player.PlayerData.Mana > Player.PlayerData.DefenseManaBurn)
                    currentMonkeyMove = MonkeyMoves.DefendAttack;
                else if(Player.PlayerData.Mana < 100)
                    currentMonkeyMove = MonkeyMoves.Melee;
                else
                    currentMonkeyMove = (MonkeyMoves)random.Next(0, 4);

                // Reset to zero rather than reduced, so any overshoot past the duration is
                // dropped.
                ElapsedTime = 0;
            }

            if (DirectionChangeElapsed > directionChangeDelay) {
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            } else {
                CanChangeDirection = false;
            }

            if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive) {

                if(!Player.PlayerAnimation.PlayerState.MoveLock.Locked) {
                    // Resting is set first on each free frame; any walk call below then switches
                    // the state back to Walking.
                    AtRest();
                    // Walk while the opponent's body region lies outside the current move's zone;
                    // once it is inside, fire the move instead.
                    if(!aiManager.AIMoves[(int)currentMonkeyMove].DetectionRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion) && aiManager.AIMoves[(int)currentMonkeyMove].MovementRequired != AIMovements.None) {
                        switch (aiManager.AIMoves[(int)currentMonkeyMove].MovementRequired) {
                            case AIMovements.RunToward:
                                WalkToward_GetClose();
                                break;
                            case AIMovements.RunAroundRandom:
                                WalkAway();
                                break;
                            case AIMovements.RunAwaySafe:
                                WalkAway();
                                break;
                            default:
                                break;
                        }
                    }
                    else {
                        switch(currentMonkeyMove) {
                            case MonkeyMoves.Typhoon:
                                YButtonPressed();
                                break;
                            case MonkeyMoves.Melee:
                                // Values run from 1 to 999. Those above 400 (599 of 999, about
                                // 60%) punch and the rest kick; the fighter is turned to face the
                                // opponent first.
                                int meleeType = random.Next(1, 1000);
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                if (meleeType > 400) XButtonPressed();
                                else AButtonPressed();
                                break;
                            case MonkeyMoves.Wrath:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                RightBumperPressed();
                                break;
                            case MonkeyMoves.DefendAttack:
                                // The press itself also checks mana and defense state, so a
                                // defense starts only when enough mana remains.
                                if (!Player.Defense.Active) LeftBumperPressed();
                                break;
                            case MonkeyMoves.Scream:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                BButtonPressed();
                                break;
                            default:
                                break;
                        }
                    }
                }
                else AtRest();
            }

            // Runs regardless of the lock and alive checks above. Y is pressed before the bumper
            // because the bumper sets Defense.Active and the Y press requires it to be off. When
            // both succeed, the defense overwrites the move state and lock set by Y.
            if(shouldDefend) {
                YButtonPressed();
                LeftBumperPressed();
                // ElapsedTime is not reset, so this choice lasts only until the elapsed time
                // passes DefendAttack's duration.
                currentMonkeyMove = MonkeyMoves.DefendAttack;
            }
        }
        
        


        /// <summary>
        /// When steering is allowed, picks one of eight moves toward the first opponent by
        /// comparing positions; at equal X nothing moves this frame, even if Y differs. Between
        /// steering ticks it keeps walking along CurrentDirection.
        /// </summary>
        public void WalkToward_GetClose() {

            if (CanChangeDirection) {
                if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X < Player.PlayerAnimation.PlayerPosition.X) {

                    if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpLeft();
                    else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownLeft();
                    else
                        MoveLeft();

                } else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.X > Player.PlayerAnimation.PlayerPosition.X) {

                    if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y < Player.PlayerAnimation.PlayerPosition.Y)
                        MoveUpRight();
                    else if (Player.Opponents[0].PlayerAnimation.PlayerPosition.Y > Player.PlayerAnimation.PlayerPosition.Y)
                        MoveDownRight();
                    else
                        MoveRight();
                }
            } else {
                switch (Player.PlayerAnimation.CurrentDirection) {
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
        /// On a steering tick, chooses a move from which collision sides are set. With none set, it
        /// only picks a random direction, which later frames then follow through the switch below.
        /// </summary>
        public void WalkAway() {
            
            
                if (CanChangeDirection) {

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
                else {
                    switch (Player.PlayerAnimation.CurrentDirection) {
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
        /// Copies the freshly placed zones into the AIMoves entries at indexes 0 to 4, matching the
        /// MonkeyMoves order.
        /// </summary>
        public void UpdateCurrentMove() {
            aiManager.AIMoves[0].DetectionRect = ScreamDetectRect;
            aiManager.AIMoves[1].DetectionRect = TyphoonDetectRect;
            aiManager.AIMoves[2].DetectionRect = WrathDetectRect;
            aiManager.AIMoves[3].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[4].DetectionRect = DefendDetectRect;

        }
    
    }
}
