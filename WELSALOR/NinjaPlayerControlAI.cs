/*
 * Computer control for a ninja fighter, driven through HandleInput on each update. It keeps four
 * detection rectangles centred on the player and copies them into the AIManager's moves. Whenever
 * the current move's random duration has elapsed, it picks a new move. It walks toward opponent 0
 * until that move's rectangle overlaps the opponent's body region, then presses the move's button.
 * Separately, a count of opponent projectiles near the player can trigger an emergency defense
 * that presses buttons even while movement is locked, and steering is re-decided only once per 333
 * ms.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class NinjaPlayerControlAI : NinjaPlayerControl
    {
        /// <summary>
        /// Its AIMoves list is indexed by NinjaMoves values, so moves must be added in enum order.
        /// </summary>
        private AIManager aiManager;
        private Rectangle StarsDetectRect;
        private Rectangle SoulDetectRect;
        private Rectangle FireworksDetectRect;
        private Rectangle MeleeDetectRect;

        private NinjaMoves currentNinjaMove = NinjaMoves.Stars;
        private bool shouldDefend = false;

        /// <summary>
        /// The player's current frame grown by 40 pixels on every side. It is used to count nearby
        /// projectiles and to spot an opponent close enough for melee.
        /// </summary>
        private Rectangle projectileSafetyRect;

        #region Direction Change Members
        private bool CanChangeDirection = true; // helps alow the player to change directions
        private float directionChangeDelay = 333; // the delay in milliseconds, 333 = 1/3 of a sec
        private float DirectionChangeElapsed = 0;  // The elapsed time in which the direction change check takes place
        #endregion
        /// <summary>
        /// Shared by the duration, speed, move and facing choices.
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// Milliseconds since the last move choice.
        /// </summary>
        private float ElapsedTime;

        public NinjaPlayerControlAI() { 
        
            aiManager = new AIManager(200);  // sets the attack range AI will try to stay in from current opponent

            FireworksDetectRect = new Rectangle(0, 0, 600, 400);
            StarsDetectRect = new Rectangle(0, 0, 300, 160);
            MeleeDetectRect = new Rectangle(0, 0, 140, 90);
            SoulDetectRect = new Rectangle(0, 0, 380, 220);

            // Added in the NinjaMoves order Stars, Soul, Fireworks, Melee, DefendAttack, so that
            // AIMoves[(int)move] finds the right entry; DefendAttack reuses the Stars rectangle.
            aiManager.AIMoves.Add(new AIMove(100, 500, (int)NinjaMoves.Stars, AIMovements.RunToward, StarsDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 1200, (int)NinjaMoves.Soul, AIMovements.RunToward, SoulDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 300, (int)NinjaMoves.Fireworks, AIMovements.RunToward, FireworksDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 2000, (int)NinjaMoves.Melee, AIMovements.RunToward, MeleeDetectRect));
            aiManager.AIMoves.Add(new AIMove(100, 5500, (int)NinjaMoves.DefendAttack, AIMovements.RunToward, StarsDetectRect));

            // Durations are drawn once here, so each move keeps the same duration for the whole
            // fight.
            foreach (AIMove move in aiManager.AIMoves)
            {
                move.Duration = random.Next((int)move.DurationLowerBound, (int)move.DurationUpperBound);
            }

            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;
        }

        public override void HandleInput(GameTime gameTime)
        {
            // Rectangle is a value type, so moving these fields does not touch the copies held by
            // the AI moves until UpdateCurrentMove copies them across.
            projectileSafetyRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - 40;
            projectileSafetyRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - 40; 
            projectileSafetyRect.Width = this.Player.PlayerAnimation.CurrentFrame.Width + 80;
            projectileSafetyRect.Height = this.Player.PlayerAnimation.CurrentFrame.Height + 80;

            // Each detection rectangle is centred on the point 125 right and 135 down from the
            // player's screen position. Fireworks (600x400) therefore starts 175 left and 65 up,
            // while Melee (140x90) starts 55 right and 90 down.
            FireworksDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((FireworksDetectRect.Width - 250) / 2); 
            FireworksDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((FireworksDetectRect.Height - 270) / 2);

            StarsDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((StarsDetectRect.Width - 250) / 2);
            StarsDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((StarsDetectRect.Height - 270) / 2);

            MeleeDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((MeleeDetectRect.Width - 250) / 2);
            MeleeDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((MeleeDetectRect.Height - 270) / 2);

            SoulDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((SoulDetectRect.Width - 250) / 2);
            SoulDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((SoulDetectRect.Height - 270) / 2);

            UpdateCurrentMove();

            // Only opponent 0's projectiles are counted; more than eight overlapping the safety
            // rectangle sets shouldDefend for this update.
            int damageCount = 0;

            foreach (Projectile proj in this.Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (proj.CollisionArea.Intersects(projectileSafetyRect))
                {
                    damageCount++;
                }
            }

            if (damageCount > 8)
                shouldDefend = true;
            else
                shouldDefend = false;

            // Both timers add the whole milliseconds from this update's elapsed time.
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;

            // Once the current move's duration has passed, both run speeds are re-rolled to 2.0 to
            // 2.5 in steps of 0.1 (Next(20, 26) gives 20 to 25, divided by 10), and a new move is
            // picked.
            if (ElapsedTime > aiManager.GetMove((int)currentNinjaMove).Duration)
            {
                RUNSPEED_LEFT_RIGHT = (float)random.Next(20, 26) / 10.0f;
                RUNSPEED_UP_DOWN = (float)random.Next(20, 26) / 10.0f;             

                // An opponent body already inside the safety rectangle forces Melee. Otherwise,
                // Health 250 with Mana 60 picks randomly among Stars, Soul and Fireworks; Health
                // 150 with Mana above DefenseManaBurn gives DefendAttack; Mana under 100 gives
                // Melee; anything else can be any move except DefendAttack. Health of exactly 200
                // skips both health branches.
                if(projectileSafetyRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion))
                {
                    currentNinjaMove = NinjaMoves.Melee;
                }
                #region Set New Move Based on Health
                else if (this.Player.PlayerData.Health > 200 && this.Player.PlayerData.Mana > 40) //preference given to do an attack
                    currentNinjaMove = (NinjaMoves)random.Next(0, 3);
                else if (this.Player.PlayerData.Health < 200 && this.Player.PlayerData.Mana > this.Player.PlayerData.DefenseManaBurn) // give some more preferance to defense
                    currentNinjaMove = NinjaMoves.DefendAttack;
                else if (this.Player.PlayerData.Mana < 100)
                    currentNinjaMove = NinjaMoves.Melee;
                else
                    currentNinjaMove = (NinjaMoves)random.Next(0, 4);
                #endregion              

                ElapsedTime = 0;
            }

            // CanChangeDirection is true only on the single update where more than 333 ms have
            // built up, and then the timer restarts, so steering is re-decided about three times a
            // second.
            if (DirectionChangeElapsed > directionChangeDelay)
            {
                DirectionChangeElapsed = 0;
                CanChangeDirection = true;
            }
            else
            {
                CanChangeDirection = false;
            }

            // Movement and attacks run only while the player is alive and not move-locked.
            if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked && this.Player.ActiveState == ActiveState.Alive)
            {

                if (!this.Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                {
                    AtRest();
                    // Until the current move's detection rectangle overlaps the opponent's body
                    // region, the AI walks as the move requires; all five configured moves use
                    // RunToward.
                    if (!aiManager.AIMoves[(int)currentNinjaMove].DetectionRect.Intersects(this.Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion) && aiManager.AIMoves[(int)currentNinjaMove].MovementRequired != AIMovements.None)
                    {
                        switch (aiManager.AIMoves[(int)currentNinjaMove].MovementRequired)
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
                        // In range, Melee, Fireworks and Stars first turn to face the opponent,
                        // and DefendAttack presses only when defense is not already active.
                        switch (currentNinjaMove)
                        {
                            case NinjaMoves.Soul:
                                YButtonPressed();
                                break;
                            case NinjaMoves.Melee:
                                // Next(1, 1000) yields 1 to 999, so 301 to 999 press X (699 of 999
                                // outcomes) and the rest press A.
                                int rand = random.Next(1, 1000);
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);

                                if (rand > 300)
                                    XButtonPressed();
                                else
                                    AButtonPressed();
                                break;
                            case NinjaMoves.Fireworks:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                RightBumperPressed();
                                break;
                            case NinjaMoves.DefendAttack:
                                if (!Player.Defense.Active)
                                    LeftBumperPressed();
                                break;
                            case NinjaMoves.Stars:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                BButtonPressed();
                                break;
                        }
                    }
                }
                else
                {
                    AtRest();
                }
            }
            // Sits outside the alive and move-lock check, so emergency defense presses Y and the
            // left bumper whenever shouldDefend is set.
            if (shouldDefend)
            {
                
                YButtonPressed();
                LeftBumperPressed();
            }
        }

        /// <summary>
        /// Steers toward opponent 0 by comparing positions, choosing a diagonal when both axes
        /// differ. When the X positions are equal, no move method is called at all, even if the Y
        /// positions differ. Between steering windows it keeps moving in the current facing.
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
        /// Maps collision flags to moves, checking corner pairs first: Top and Right gives
        /// MoveDownRight, Top alone MoveDown, Right alone MoveRight, and so on. With no flag set it
        /// only sets a random facing from Down through DownLeft inclusive, and the else branch
        /// walks in that facing on later updates.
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
                    Player.PlayerAnimation.CurrentDirection = (Direction)random.Next((int)Direction.Down, (int)Direction.DownLeft + 1);
            }
            else
            {
                switch (Player.PlayerAnimation.CurrentDirection)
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
        /// Copies the freshly positioned rectangles into the moves. This has to happen on each
        /// update because the moves hold their own copies.
        /// </summary>
        public void UpdateCurrentMove()
        {
            aiManager.AIMoves[(int)NinjaMoves.Stars].DetectionRect = StarsDetectRect;
            aiManager.AIMoves[(int)NinjaMoves.Soul].DetectionRect = SoulDetectRect;
            aiManager.AIMoves[(int)NinjaMoves.Fireworks].DetectionRect = FireworksDetectRect;
            aiManager.AIMoves[(int)NinjaMoves.Melee].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[(int)NinjaMoves.DefendAttack].DetectionRect = StarsDetectRect;
        }

        /// <summary>
        /// The values double as AIMoves indices, and Next(0, 3) and Next(0, 4) in HandleInput rely
        /// on Stars, Soul, Fireworks and Melee being 0 to 3.
        /// </summary>
        private enum NinjaMoves
        {
            Stars = 0,
            Soul = 1,
            Fireworks = 2,
            Melee = 3,
            DefendAttack = 4
        }

    }
}
