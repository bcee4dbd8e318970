/*
 * Handles one player's collision work: keeping them out of blocked map tiles, the screen edge and
 * other players while they move, and detecting punch, kick, projectile, defense and power-up
 * contacts, which it hands to CombatManager. The blocking checks set four direction flags (right,
 * left, top, bottom) that they only ever turn true. The ChangeCharacterPosition methods read those
 * flags to cancel each one-pixel or 0.4-pixel step, so resetDirectionValues has to clear them
 * between moves. Edges are the player's position plus hitAreaOffset and the hit area's size.
 * battleMapRef and playerManager are public fields that canMove and IsCollidingWith dereference,
 * so they must be assigned before movement checks run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace welsalor
{
    public class CollisionManager
    {
        /// <summary>
        /// Player whose animation position, tile, state and data every check reads.
        /// </summary>
        Player playerReference;
        
        //Melee attack region for a characters melee attacks
        public Rectangle CurrentBodyTargetRegion;
        /// <summary>
        /// Rebuilt from punchRegion or kickRegion on each combat check. Opponents'
        /// CurrentBodyTargetRegion is only read in this class, so it has to be kept current before
        /// the combat, projectile and power-up checks run.
        /// </summary>
        public Rectangle CurrentMeleeAttackRegion;

        //some flags for collision detection
        private bool top;
        private bool bottom;
        private bool right;
        private bool left;
        /// <summary>
        /// The diagonal flags are set only through their properties; no check in this class raises
        /// them.
        /// </summary>
        private bool topLeft;
        private bool topRight;
        private bool bottomLeft;
        private bool bottomRight;

        /// <summary>
        /// Tile grid read by canMove and destroyProjectile; a cell holding 1 counts as blocked.
        /// </summary>
        public BattleMap battleMapRef;
        /// <summary>
        /// Source of the players that IsCollidingWith tests for overlap.
        /// </summary>
        public PlayerManager playerManager;

        //Players hit area
        private Rectangle hitArea;

        //Offset for the before copying the next run of collision detection code
        private Vector2 hitAreaOffset;

        /// <summary>
        /// True when a player is hit
        /// </summary>
        public bool IsHit = false;
        /// <summary>
        /// A punch or a kick needs both its Active and its CanHit flag true before
        /// IsCombatCollidingWith builds an attack rectangle; the slayer's contact hit uses the kick
        /// pair.
        /// </summary>
        public bool PunchActive = true;
        public bool KickActive = true;
        public bool PunchCanHit = true;
        public bool KickCanHit = true;

        //This is for the classes that need animation movement back.
        private MoveLock combatLock = new MoveLock();

        //These are the targetable region of a character THESE VALUES SHOULD NOT BE CHANGED
        //This bodyTargetRegion (bounding rectangle) represents where the character can be hit
        //Should check for collisions in this list of bounding boxes for the THE CHARACTER being targeted
        private Rectangle[] bodyTargetRegion = new Rectangle[8];

        //However Punches and Kicks are bounding boxes that need to be checked for collisions against from the characters attacking
        //Should be proximal to the sprite itself
        private Rectangle[] punchRegion = new Rectangle[8];
        /// <summary>
        /// Each array holds one rectangle per direction, indexed by the Direction value cast to
        /// int. X and Y are offsets from the player position, because IsCombatCollidingWith adds
        /// them to it.
        /// </summary>
        private Rectangle[] kickRegion = new Rectangle[8];

        /// <summary>
        /// Only the player is stored here. battleMapRef, playerManager and the region contents are
        /// filled in afterwards, and the three region arrays start out as eight default rectangles
        /// each.
        /// </summary>
        public CollisionManager(Player player)
        {
            playerReference = player;
            CurrentBodyTargetRegion = new Rectangle();
            CurrentMeleeAttackRegion = new Rectangle();
        }

        #region Hit Area Properties
        public Rectangle HitArea
        {
            get { return hitArea; }
            set { hitArea = value; }
        }
        /// <summary>
        /// These write-only setters move the stored hit area, but the edge properties below read
        /// only its Width and Height and place it by hitAreaOffset instead.
        /// </summary>
        public int HitAreaX
        {
            set { hitArea.X = value; }
        }

        public int HitAreaY
        {
            set { hitArea.Y = value; }
        }

        public Vector2 HitAreaOffset
        {
            get { return hitAreaOffset; }
            set { hitAreaOffset = value; }
        }

        public Rectangle[] BodyTargetRegion
        {
            get { return bodyTargetRegion; }
            set { bodyTargetRegion = value; }
        }

        public Rectangle[] PunchRegion
        {
            get { return punchRegion; }
            set { punchRegion = value; }
        }

        public Rectangle[] KickRegion
        {
            get { return kickRegion; }
            set { kickRegion = value; }
        }



        #endregion

        #region Individual Values for screen
        /// <summary>
        /// World-space edges: the player position plus hitAreaOffset, with Right and Bottom also
        /// adding the hit area's size. Example: position X 100, offset X 8 and width 24 give
        /// LeftHit 108 and RightHit 132.
        /// </summary>
        public float LeftHit
        {
            get { return playerReference.PlayerAnimation.PlayerPosition.X + hitAreaOffset.X; }
        }

        public float RightHit
        {
            get { return playerReference.PlayerAnimation.PlayerPosition.X + hitArea.Width + hitAreaOffset.X; }
        }

        public float TopHit
        {
            get { return playerReference.PlayerAnimation.PlayerPosition.Y + hitAreaOffset.Y; }
        }

        public float BottomHit
        {
            get { return playerReference.PlayerAnimation.PlayerPosition.Y + hitArea.Height + hitAreaOffset.Y; }
        }
        #endregion

        #region "Individual Values for Screen"
        /// <summary>
        /// The same edges measured from the animation's screen position; IsCollidingWithViewBuffer
        /// compares them with the viewport's title-safe area.
        /// </summary>
        public float ScreenLeftHit
        {
            get { return playerReference.PlayerAnimation.ScreenPositionX + hitAreaOffset.X; }
        }

        public float ScreenRightHit
        {
            get { return playerReference.PlayerAnimation.ScreenPositionX + hitArea.Width + hitAreaOffset.X; }
        }

        public float ScreenTopHit
        {
            get { return playerReference.PlayerAnimation.ScreenPositionY + hitAreaOffset.Y; }
        }

        public float ScreenBottomHit
        {
            get { return playerReference.PlayerAnimation.ScreenPositionY + hitArea.Height + hitAreaOffset.Y; }
        }
        #endregion
        
        #region Bounding Rectangle Values
        /// <summary>
        /// Sets blocking flags against each player in playerManager whose hit box overlaps this
        /// one. The inequalities are strict, so boxes that only share an edge do not count. On
        /// overlap, if this box's left edge lies left of the other's left edge, the other player is
        /// on the right and right is blocked. Example: this box spans 10..40 on X and the other
        /// 30..60, so they overlap; 10 &lt; 30 sets right, and 40 is not beyond 60, so left stays
        /// clear. Slayers skip the test.
        /// </summary>
        public void IsCollidingWith()
        {
            if (!playerReference.IsSlayer)
            {
                for (int i = 0; i < playerManager.Players.Count; i++)
                {
                    if (RightHit > playerManager.Players[i].CollisionManager.LeftHit &&
                        LeftHit < playerManager.Players[i].CollisionManager.RightHit &&
                        BottomHit > playerManager.Players[i].CollisionManager.TopHit &&
                        TopHit < playerManager.Players[i].CollisionManager.BottomHit)
                    {
                        
                        if (LeftHit < playerManager.Players[i].CollisionManager.LeftHit &&
                            LeftHit < playerManager.Players[i].CollisionManager.RightHit) right = true;

                        if (RightHit > playerManager.Players[i].CollisionManager.LeftHit &&
                        RightHit > playerManager.Players[i].CollisionManager.RightHit) left = true;

                        // Vertically, a top edge above the other's top edge means the other player
                        // is below, which blocks bottom; a bottom edge below the other's bottom
                        // edge blocks top.
                        if (TopHit < playerManager.Players[i].CollisionManager.TopHit &&
                        TopHit < playerManager.Players[i].CollisionManager.BottomHit) bottom = true;

                        if (BottomHit > playerManager.Players[i].CollisionManager.BottomHit &&
                        BottomHit > playerManager.Players[i].CollisionManager.TopHit) top = true;

                    }
                }
            }
        }

        //This includes space countered by Hitarea (kick vs punch)
        public void IsCombatCollidingWith(List<Player> opponents, Vector2 offset)
        {
            // For each opponent, the punch or kick rectangle for the current facing is placed at
            // position plus offset and tested against that opponent's body region. Each overlap
            // calls ResolveMeleeAttack once, so several opponents can be hit in one call. Example:
            // position (100,200), zero offset and punchRegion[2] = (30,10,20,15) give an attack
            // rectangle at (130,210) that is 20 by 15.
            for (int i = 0; i < opponents.Count; i++)
            {
                Direction direction = playerReference.PlayerAnimation.CurrentDirection;
                Vector2 playerPos = playerReference.PlayerAnimation.PlayerPosition + offset;
                PlayerState playerState = playerReference.PlayerAnimation.PlayerState;

                // Non-slayers can hit only in the Punch or Kick move state; any other state
                // matches no case in the switch and checks nothing.
                if(!playerReference.IsSlayer)
                {
                    switch (playerState.MoveState)
                    {
                        case(MoveState.Punch):
                            if(PunchActive && PunchCanHit)
                            {
                                CurrentMeleeAttackRegion.X = (int)playerPos.X + punchRegion[((int)direction)].X;
                                CurrentMeleeAttackRegion.Y = (int)playerPos.Y + punchRegion[((int)direction)].Y;
                                CurrentMeleeAttackRegion.Width = punchRegion[((int)direction)].Width;
                                CurrentMeleeAttackRegion.Height = punchRegion[((int)direction)].Height;

                                if (CurrentMeleeAttackRegion.Intersects(opponents[i].CollisionManager.CurrentBodyTargetRegion))
                                {
                                    CombatManager.ResolveMeleeAttack(playerReference, opponents[i] , playerReference.PlayerData.PunchDamage, playerReference.PlayerData.MeleeStunFactor);
                                }
                            }
                            break;
                        case(MoveState.Kick):
                            if (KickActive && KickCanHit)
                            {
                                CurrentMeleeAttackRegion.X = (int)playerPos.X + kickRegion[((int)direction)].X;
                                CurrentMeleeAttackRegion.Y = (int)playerPos.Y + kickRegion[((int)direction)].Y;
                                CurrentMeleeAttackRegion.Width = kickRegion[((int)direction)].Width;
                                CurrentMeleeAttackRegion.Height = kickRegion[((int)direction)].Height;


                                if (CurrentMeleeAttackRegion.Intersects(opponents[i].CollisionManager.CurrentBodyTargetRegion))
                                {
                                    CombatManager.ResolveMeleeAttack(playerReference, opponents[i], playerReference.PlayerData.KickDamage, playerReference.PlayerData.MeleeStunFactor);
                                }
                            }
                            break;
                    }
                }
                // In Slayer games the slayer has no attack rectangle. Its own body region touching
                // an opponent's body region deals kick damage, gated by the kick flags.
                if (GameProperties.gameType == GameType.Slayer)
                {
                    if (playerReference.IsSlayer)
                    {
                        if (KickActive && KickCanHit)
                        {
                            if (CurrentBodyTargetRegion.Intersects(opponents[i].CollisionManager.CurrentBodyTargetRegion))
                            {
                                CombatManager.ResolveMeleeAttack(playerReference, opponents[i], playerReference.PlayerData.KickDamage, playerReference.PlayerData.MeleeStunFactor);
                            }
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Tests each projectile of this player against each opponent's body region. Only IsActive
        /// gates a hit in this loop, so a projectile overlapping two opponents resolves against
        /// both and is marked HasCollided.
        /// </summary>
        public void IsProjectileCollidingWith(List<Player> opponents)
        {
            
             //This will be for projectiles
             
             for (int i = 0; i < playerReference.ProjectileManager.ProjectileList.Count; i++)
             {
                 for (int z = 0; z < opponents.Count; z++)
                 {
                     if (playerReference.ProjectileManager.ProjectileList[i].IsActive && playerReference.ProjectileManager.ProjectileList[i].CollisionArea.Intersects(opponents[z].CollisionManager.CurrentBodyTargetRegion))
                     {
                         CombatManager.ResolveProjectileAttack(playerReference, opponents[z], playerReference.ProjectileManager.ProjectileList[i]);
                         playerReference.ProjectileManager.ProjectileList[i].HasCollided = true;

                     }

                 }

             }
             
        }

        /// <summary>
        /// Checks each opponent's body region against this player's DefenseArea, but only while the
        /// defense is both Active and DamageActive. Each overlap calls ResolveDefensiveAttack once
        /// per opponent per call.
        /// </summary>
        public void IsDefenseCollidingWith(List<Player> opponents)
        {
            for (int i = 0; i < opponents.Count; i++)
            {
                
                //If you are defending, go ahead and check to see if you are close.
                if(playerReference.Defense.Active && playerReference.Defense.DamageActive) 
                {

                    if (opponents[i].CollisionManager.CurrentBodyTargetRegion.Intersects(playerReference.Defense.DefenseArea))
                    {
                        CombatManager.ResolveDefensiveAttack(playerReference, opponents[i], playerReference.Defense);
                        
                    }  
                }
            }
            
        }

        /// <summary>
        /// A power-up whose hit rectangle overlaps this player's body region refills mana to
        /// MaxMana and has its PowerUpActive set to false.
        /// </summary>
        public void IsCollidingWithPowerUps(List<PowerUp> powerUps, SlayerManager slayerManager)
        {
            for (int i = 0; i < powerUps.Count; i++)
            {
                if (powerUps[i].HitRectangle.Intersects(CurrentBodyTargetRegion))
                {
                    playerReference.PlayerData.Mana = playerReference.MaxMana;
                    powerUps[i].PowerUpActive = false;
                }
            }
        }

        #endregion

        #region View Centering
        /// <summary>
        /// Blocks any side where the screen-space hit box comes within 20 pixels of the viewport's
        /// title-safe area. Example: with a title-safe Right of 1200, a ScreenRightHit of 1185 is
        /// beyond 1180, so right is set. Slayers skip this check.
        /// </summary>
        public void IsCollidingWithViewBuffer()
        {
            if (!playerReference.IsSlayer)
            {
                if (ScreenRightHit > GraphicsData.VPort.TitleSafeArea.Right - 20)
                {
                    right = true;
                }

                if (ScreenLeftHit < GraphicsData.VPort.TitleSafeArea.Left + 20)
                {
                    left = true;
                }

                if (ScreenTopHit < GraphicsData.VPort.TitleSafeArea.Top + 20)
                {
                    top = true;
                }

                if (ScreenBottomHit > GraphicsData.VPort.TitleSafeArea.Bottom - 20)
                {
                    bottom = true;
                }
            }
        }
        #endregion

        #region collision data

        /// <summary>
        /// Looks at the four tiles orthogonally next to the current tile and blocks each direction
        /// whose neighbour holds 1. CurrentTile must be at least one cell inside every edge of
        /// CollisionData, or the ±1 lookups throw IndexOutOfRangeException.
        /// </summary>
        public void canMove()
        {
            if (!playerReference.IsSlayer) // Slayer moves around on the top screen.
            {
                int x = (int)playerReference.PlayerAnimation.CurrentTile.X;
                int y = (int)playerReference.PlayerAnimation.CurrentTile.Y;

                if (battleMapRef.CollisionData[x, y - 1] == 1) top = true;
                if (battleMapRef.CollisionData[x, y + 1] == 1) bottom = true;
                if (battleMapRef.CollisionData[x + 1, y] == 1) right = true;
                if (battleMapRef.CollisionData[x - 1, y] == 1) left = true;
            }
        }
        #endregion

        #region Projectile Collision Detection
        /// <summary>
        /// Returns true when a projectile in currentTile should be destroyed, which happens when
        /// any orthogonal neighbour is blocked. A blocked tile above is ignored for downward
        /// directions unless another neighbour is also blocked. Example: with only the tile above
        /// blocked, direction Down returns false, while direction Right returns true.
        /// </summary>
        public bool destroyProjectile(Vector2 currentTile, Direction direction)
        {

            int x;
            int y;
            //Checks for out of bounds tile data exceptions
            x = (int)currentTile.X;
            y = (int)currentTile.Y;

            // Coordinates on or beyond the outer ring are replaced by 1 so the ±1 lookups stay
            // inside the array. Example: with 40 columns, an x of 0 or 39 becomes 1, and the
            // projectile is judged by the tiles around column 1.
            if (x < 1 || x > battleMapRef.CollisionData.GetLength(0) - 2) x = 1;
            if (y < 1 || y > battleMapRef.CollisionData.GetLength(1) - 2) y = 1;


            try
            {
                if (battleMapRef.CollisionData[x, y - 1] == 1)
                {
                    //If Up is blocked and it my direction is to go up
                    switch(direction)
                    {
                        // Down, DownLeft and DownRight break out of the switch and go on to the
                        // neighbour test below; every other direction returns true at once.
                        case Direction.Down:
                            break;
                        case Direction.DownLeft:
                            break;
                        case Direction.DownRight:
                            break;
                        default:
                            return true;
                    }

                    return battleMapRef.CollisionData[x, y + 1] == 1 || battleMapRef.CollisionData[x + 1, y] == 1 || battleMapRef.CollisionData[x - 1, y] == 1;
                    
                }
                if (battleMapRef.CollisionData[x, y + 1] == 1)
                {
           
                    return true;
                }
                if (battleMapRef.CollisionData[x + 1, y] == 1)
                {
           
                    return true;
                }
                if (battleMapRef.CollisionData[x - 1, y] == 1)
                {
             
                    return true;
                }               
            }
            catch (Exception e)
            {
                // Any exception in the lookups prints its stack trace and counts as a collision,
                // so the projectile is destroyed.
                Console.Write(e.StackTrace);
                return true;
            }
            // All four neighbours are open.
            return false;
        }
        #endregion

        #region move player sprite over map
        //this moves the character over the tile map if the player is colliding with a tile
        public void ChangeCharacterPositionX(int xChange)
        {
            // Moves one pixel per step and re-runs the tile, screen-buffer and player checks
            // before each step. Flags are only ever raised here, so once right is blocked the
            // remaining steps leave the position alone but still recompute the tile. An xChange of
            // zero takes the else branch, whose loop runs no steps.
            if (xChange > 0)
            {
                for (int i = 0; i < xChange; i++)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!right) playerReference.PlayerAnimation.PlayerPositionX += 1;
                    // The tile column comes from the foot point: the sum is truncated to int and
                    // then integer-divided by TileSize. Example: X 100.6, FootPosition.X 16 and
                    // TileSize 32 give 116 / 32 = 3.
                    playerReference.PlayerAnimation.CurrentTileX = (int)(playerReference.PlayerAnimation.PlayerPosition.X + playerReference.PlayerAnimation.FootPosition.X) / GraphicsData.TileSize;
                }
            }
            else
            {
                for (int i = 0; i > xChange; i--)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!left) playerReference.PlayerAnimation.PlayerPositionX -= 1;
                    playerReference.PlayerAnimation.CurrentTileX = (int)(playerReference.PlayerAnimation.PlayerPosition.X + playerReference.PlayerAnimation.FootPosition.X) / GraphicsData.TileSize;
                }
            }

        }

        /// <summary>
        /// The tile, buffer and player checks run once before either loop. After that, the downward
        /// loop re-checks only the tile map at each pixel, while the upward loop re-runs all three
        /// checks at each pixel.
        /// </summary>
        public void ChangeCharacterPositionY(int yChange)
        {

            canMove();
            IsCollidingWithViewBuffer();
            IsCollidingWith();
            if (yChange > 0)
            {
                for (int i = 0; i < yChange; i++)
                {
                    canMove();
                    if (!bottom) playerReference.PlayerAnimation.PlayerPositionY += 1;
                    playerReference.PlayerAnimation.CurrentTileY = (int)(playerReference.PlayerAnimation.PlayerPosition.Y + playerReference.PlayerAnimation.FootPosition.Y) / GraphicsData.TileSize;
                }
            }
            else
            {
                for (int i = 0; i > yChange; i--)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!top) playerReference.PlayerAnimation.PlayerPositionY -= 1;
                    playerReference.PlayerAnimation.CurrentTileY = (int)(playerReference.PlayerAnimation.PlayerPosition.Y + playerReference.PlayerAnimation.FootPosition.Y) / GraphicsData.TileSize;
                }
            }

        }

        /// <summary>
        /// Float overload that moves in 0.4-pixel steps until i reaches xChange, so the distance
        /// moved can exceed xChange. Example: an xChange of 1.0 runs steps at i = 0, 0.4 and 0.8,
        /// which moves 1.2 pixels if nothing blocks.
        /// </summary>
        public void ChangeCharacterPositionX(float xChange)
        {
            if (xChange > 0)
            {
                for (float i = 0; i < xChange; i += .4f)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!right) playerReference.PlayerAnimation.PlayerPositionX += .4f;
                    playerReference.PlayerAnimation.CurrentTileX = (int)(playerReference.PlayerAnimation.PlayerPosition.X + playerReference.PlayerAnimation.FootPosition.X) / GraphicsData.TileSize;
                }
            }
            else
            {
                for (float i = 0; i > xChange; i -= .4f)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!left) playerReference.PlayerAnimation.PlayerPositionX -= .4f;
                    playerReference.PlayerAnimation.CurrentTileX = (int)(playerReference.PlayerAnimation.PlayerPosition.X + playerReference.PlayerAnimation.FootPosition.X) / GraphicsData.TileSize;
                }
            }

        }

        /// <summary>
        /// Works like the int overload: the three checks run up front, downward steps re-check only
        /// the tile map, and upward steps re-run all three, with each step 0.4 pixels.
        /// </summary>
        public void ChangeCharacterPositionY(float yChange)
        {
            canMove();
            IsCollidingWithViewBuffer();
            IsCollidingWith();
            if (yChange > 0)
            {
                for (float i = 0; i < yChange; i += .4f)
                {
                    canMove();
                    if (!bottom) playerReference.PlayerAnimation.PlayerPositionY += .4f;
                    playerReference.PlayerAnimation.CurrentTileY = (int)(playerReference.PlayerAnimation.PlayerPosition.Y + playerReference.PlayerAnimation.FootPosition.Y) / GraphicsData.TileSize;
                }
            }
            else
            {
                for (float i = 0; i > yChange; i -= .4f)
                {
                    canMove();
                    IsCollidingWithViewBuffer();
                    IsCollidingWith();
                    if (!top) playerReference.PlayerAnimation.PlayerPositionY -= .4f;
                    playerReference.PlayerAnimation.CurrentTileY = (int)(playerReference.PlayerAnimation.PlayerPosition.Y + playerReference.PlayerAnimation.FootPosition.Y) / GraphicsData.TileSize;
                }
            }
        }
        #endregion

        #region Flag Properties
        public bool Top
        {
            get { return top; }
            set { top = value; }
        }

        public bool Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        public bool Right
        {
            get { return right; }
            set { right = value; }
        }

        public bool Left
        {
            get { return left; }
            set { left = value; }
        }

        public bool TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }

        public bool TopRight
        {
            get { return topRight; }
            set { topRight = value; }
        }

        public bool BottomLeft
        {
            get { return bottomLeft; }
            set { bottomLeft = value; }
        }

        public bool BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }

        /// <summary>
        /// Clears all eight flags. The ChangeCharacterPosition methods never clear them, so this
        /// has to run between moves or earlier blocks keep applying.
        /// </summary>
        public void resetDirectionValues()
        {
            top = false;
            bottom = false;
            right = false;
            left = false;
            topLeft = false;
            topRight = false;
            bottomLeft = false;
            bottomRight = false;
        }
        #endregion
    }
}
