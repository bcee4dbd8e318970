/*
 * Computer opponent for the mage. Each frame it re-centres its detection rectangles on the mage's
 * screen position and counts the first opponent's projectiles near it. When the current move's
 * timer runs out, it picks a new move from health, mana and distance. If the opponent's body lies
 * outside the chosen move's rectangle it walks toward the opponent; otherwise it calls the
 * matching button method inherited from MagePlayerControl. Steering is re-evaluated only every 333
 * ms, so the walk holds its heading between checks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class MagePlayerControlAI : MagePlayerControl
    {
        /// <summary>
        /// These values double as indices into aiManager.AIMoves, so the constructor must add the
        /// moves in exactly this order.
        /// </summary>
        private enum MageMoves { Wave = 0, Fire = 1, Bats = 2, Melee = 3, DefendAttack = 4}
        private AIManager aiManager;
        /// <summary>
        /// Rectangle is a struct, so the copies handed to each AIMove do not follow later changes
        /// to these fields. UpdateCurrentMove copies them in again every frame.
        /// </summary>
        private Rectangle WaveDetectRect;
        private Rectangle FireDetectRect;            
        private Rectangle BatsDetectRect;
        private Rectangle MeleeDetectRect;
        private MageMoves currentMageMove = MageMoves.Wave;
        private bool shouldDefend = false;
        /// <summary>
        /// The mage's current frame bounds grown by 40 pixels on each side. It is used both to
        /// count incoming projectiles and to decide that the opponent is close.
        /// </summary>
        Rectangle projectileSafetyRect = new Rectangle();
        /// <summary>
        /// True only on the frame where DirectionChangeElapsed passes directionChangeDelay. The
        /// walk helpers pick a new heading only on that frame and otherwise keep the current one.
        /// </summary>
        private bool CanChangeDirection = true;
        private float directionChangeDelay = 333.0f;
        private float DirectionChangeElapsed = 0.0f;
        Random random = new Random();
        /// <summary>
        /// Milliseconds spent on the current move, compared against that move's Duration.
        /// </summary>
        float ElapsedTime = 0.0f;
        public MagePlayerControlAI()
            : base()
        {
            aiManager = new AIManager(200f);
            BatsDetectRect = new Rectangle(0, 0, 600, 400);
            WaveDetectRect = new Rectangle(0, 0, 800,460);
            MeleeDetectRect = new Rectangle(0, 0, 160, 90);
            FireDetectRect = new Rectangle(0, 0, 280, 220);
            aiManager.AIMoves.Add(new AIMove(300f,1000.0f, (int)MageMoves.Wave, AIMovements.RunToward, WaveDetectRect));
            aiManager.AIMoves.Add(new AIMove(100f, 1200.0f, (int)MageMoves.Fire, AIMovements.RunToward, FireDetectRect));
            aiManager.AIMoves.Add(new AIMove(100f,300.0f,(int)MageMoves.Bats,AIMovements.RunToward, BatsDetectRect));
            aiManager.AIMoves.Add(new AIMove(100f,2000.0f,(int)MageMoves.Melee,AIMovements.RunToward, MeleeDetectRect));
            // DefendAttack reuses the wave rectangle, so it counts as in range at the same
            // distance as a wave.
            aiManager.AIMoves.Add(new AIMove(100f, 5500.0f, (int)MageMoves.DefendAttack, AIMovements.RunToward, WaveDetectRect));
            // Each move draws its duration once, here, and it is never redrawn, so a move keeps
            // the same time slice for the whole match. Random.Next excludes the upper bound:
            // bounds 100 and 300 give 100 through 299.
            foreach(AIMove move in aiManager.AIMoves){
                move.Duration = random.Next((int)move.DurationLowerBound,(int)move.DurationUpperBound);            
    
            }
            // Starting step sizes; they are rerolled each time a new move is chosen.
            RUNSPEED_LEFT_RIGHT = 2.2f;
            RUNSPEED_UP_DOWN = 2.2f;
        }
        
        public override void HandleInput(GameTime gameTime)
        {
            // For a 60x90 frame at screen position (400, 300), the box starts at (360, 260) and
            // measures 140x170.
            projectileSafetyRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X-40;
            projectileSafetyRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y-40;
            projectileSafetyRect.Width = this.Player.PlayerAnimation.CurrentFrame.Width+80;
            projectileSafetyRect.Height = this.Player.PlayerAnimation.CurrentFrame.Height+80;
            
            // Each detection rectangle is centred on a 200x200 box at the screen position, with X
            // = x - (W - 200) / 2. The 600-wide bats box gets x - 200 and spans x-200 to x+400.
            // The 160-wide melee box gets x + 20 (and y + 55), so it sits inside the 200 box.
            BatsDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X -(( BatsDetectRect.Width - 200)/2);
            BatsDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((BatsDetectRect.Height - 200) / 2);
            WaveDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((WaveDetectRect.Width - 200) / 2);
            WaveDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((WaveDetectRect.Height - 200) / 2);
            MeleeDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((MeleeDetectRect.Width - 200) / 2);
            MeleeDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((MeleeDetectRect.Height - 200) / 2);
            FireDetectRect.X = (int)this.Player.PlayerAnimation.ScreenPosition.X - ((FireDetectRect.Width - 200) / 2);
            FireDetectRect.Y = (int)this.Player.PlayerAnimation.ScreenPosition.Y - ((FireDetectRect.Height - 200) / 2);
            // Must run after the re-centring above so the AIMove entries test against this frame's
            // rectangles.
            UpdateCurrentMove();
            
            int projectileCollisionCounter = 0;
            // Only Opponents[0] is examined, so the opponent list must hold at least one entry.
            foreach (Projectile projectile in this.Player.Opponents[0].ProjectileManager.ProjectileList)
            {
                if (projectile.CollisionArea.Intersects(projectileSafetyRect))
                {
                    projectileCollisionCounter++;
                }
            }
            // Nine or more overlapping projectiles trigger defending. The flag is recomputed on
            // every frame.
            if (projectileCollisionCounter > 8)
                shouldDefend = true;
            else
                shouldDefend = false;
            ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            DirectionChangeElapsed += gameTime.ElapsedGameTime.Milliseconds;
            // Until the current move's Duration is exceeded, the same move keeps being pursued.
            // After that a new move is chosen and the timer restarts.
            if (ElapsedTime > aiManager.GetMove((int)currentMageMove).Duration)
            {
                // Random.Next(20, 26) yields 20 to 25, so each step becomes 2.0 to 2.5 per move
                // call.
                RUNSPEED_LEFT_RIGHT = (random.Next(20, 26) / 10.0f);
                RUNSPEED_UP_DOWN = (random.Next(20, 26) / 10.0f);
                // When the opponent's body touches the safety box: Fire if mana exceeds 230,
                // otherwise Melee. At range the rules run in order. Health over 200 with mana over
                // 40 picks Wave, Fire or Bats, since Next(0, 3) gives 0 to 2. Health under 200
                // with mana above the burn defends, mana under 100 goes Melee, and the rest pick
                // any of the first four moves. For example, health 150, mana 80 and burn 50 give
                // DefendAttack, while mana 30 gives Melee. Health of exactly 200 skips both health
                // rules.
                if  (projectileSafetyRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion)){
                    if(Player.PlayerData.Mana > 230)
                        currentMageMove = MageMoves.Fire;
                    else
                        currentMageMove = MageMoves.Melee;
                }else if(Player.PlayerData.Health > 200 && Player.PlayerData.Mana > 40)
                    currentMageMove = (MageMoves)random.Next(0, 3);
                else if(Player.PlayerData.Health < 200 && Player.PlayerData.Mana > Player.PlayerData.DefenseManaBurn)
                    currentMageMove = MageMoves.DefendAttack;
                else if(Player.PlayerData.Mana < 100)
                    currentMageMove = MageMoves.Melee;
                else
                    currentMageMove = (MageMoves)random.Next(0, 4);
                ElapsedTime =0.0f;
            }
            // Opens the steering window for a single frame, then starts counting again from zero.
            if(DirectionChangeElapsed > directionChangeDelay){
                DirectionChangeElapsed = 0.0f;
                CanChangeDirection = true;    
            }
            else    	
            {
            	CanChangeDirection = false;	
            }
                
            // Movement and attacks are decided only when no move lock is held and the mage is
            // alive.
            if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked && Player.ActiveState == ActiveState.Alive)
            {
                if (!Player.PlayerAnimation.PlayerState.MoveLock.Locked)
                {
                    // AtRest runs first so that a frame in which no move method is called leaves
                    // the mage resting. A following move call sets Walking again.
                    AtRest();
                    // Walk while the opponent's body lies outside the current move's rectangle.
                    // All five moves are registered with RunToward, so this branch leads to
                    // WalkToward_GetClose.
                    if (!aiManager.AIMoves[(int)currentMageMove].DetectionRect.Intersects(Player.Opponents[0].CollisionManager.CurrentBodyTargetRegion) 
                                && aiManager.AIMoves[(int)currentMageMove].MovementRequired != AIMovements.None)
                    {
                        switch(aiManager.AIMoves[(int)currentMageMove].MovementRequired){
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
                        // Fire maps to Y (Special2), Bats to the right bumper (Special3) and Wave
                        // to B (Special1). Those methods check mana and the defense flag
                        // themselves, so a chosen move can do nothing on a given frame.
                        switch (currentMageMove)
                        {
                            case MageMoves.Fire:
                                YButtonPressed();                                
                                break;
                            case MageMoves.Melee:
                                // r runs from 1 to 999: the 499 values above 500 punch and the 500
                                // others kick. Facing is turned toward the opponent before the
                                // attack.
                                int r = random.Next(1, 1000);
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0],Player);
                                if(r>500)
                                    XButtonPressed();
                                else
                                    AButtonPressed();
                                break;
                            case MageMoves.Bats:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);
                                RightBumperPressed();
                                break;
                            case MageMoves.DefendAttack:
                                if (!Player.Defense.Active)
                                    LeftBumperPressed();
                                break;
                            case MageMoves.Wave:
                                Player.PlayerAnimation.CurrentDirection = AIManager.SetFacingDirection(Player.Opponents[0], Player);                             
                                BButtonPressed();
                                break;
                        }
                    }
                }
                else
                    AtRest();
            }
            // Runs outside the lock and alive check, so it can act during a locked move. Y goes
            // first because once LeftBumperPressed raises the defense, YButtonPressed refuses. If
            // both succeed, the defense's MoveState and SetLock come last.
            if (shouldDefend)
            {
                YButtonPressed();
                LeftBumperPressed();
            }
        }
        /// <summary>
        /// On a steering frame it compares PlayerPosition values: left or right by X, then up, down
        /// or level by Y. For example, opponent (100, 50) against mage (200, 80) gives MoveUpLeft.
        /// Equal X values call no move that frame. On other frames it keeps walking along
        /// CurrentDirection.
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
        /// On a steering frame it reacts to the collision flags, with top and bottom taking
        /// precedence in corners. Top and Right together give MoveDownRight, whose own Right check
        /// leaves X alone, so only the downward step happens. With no flag set it picks a random
        /// heading from Next(0, 8), values 0 to 7 cast to Direction, without moving; later frames
        /// walk it through the switch.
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
        /// Re-copies the field rectangles because Rectangle is a value type. Without this call the
        /// entries would keep the rectangles from construction, anchored at 0,0.
        /// </summary>
        public void UpdateCurrentMove()        
        {
            aiManager.AIMoves[(int)MageMoves.Wave].DetectionRect = WaveDetectRect;
            aiManager.AIMoves[(int)MageMoves.Fire].DetectionRect = FireDetectRect; 
            aiManager.AIMoves[(int)MageMoves.Bats].DetectionRect = BatsDetectRect;
            aiManager.AIMoves[(int)MageMoves.Melee].DetectionRect = MeleeDetectRect;
            aiManager.AIMoves[(int)MageMoves.DefendAttack].DetectionRect = WaveDetectRect;
        }
    }
}
