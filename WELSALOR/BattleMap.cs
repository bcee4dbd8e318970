/*
 * Holds one battle arena's map. It loads the arena's MapData and a matching background animation,
 * then turns that data into a pixel size, a starting scroll offset, four edge scroll regions and a
 * collision grid, and scrolls the map offset and the animation's offset together. The expected
 * order is a constructor, then setUpBattleMap or setUpSlayerBattleMap, which assign both mapData
 * and battleMapAnimation, then SetCollisionData, which reads both and sets IsLoaded. Reset, the
 * Scroll methods and UnloadContent all dereference battleMapAnimation, so one of the setup methods
 * must run first. Offsets are kept at or below zero: 0 is the top or left limit and -(map size -
 * view size) the bottom or right limit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using welsalor_data;

namespace welsalor
{
    public class BattleMap
    {
        #region Public constants
        /// <summary>
        /// Edge length of one collision cell in pixels; SetCollisionData multiplies the map's cell
        /// counts by it, so a map 64 cells wide is 1280 pixels wide.
        /// </summary>
        public const int TileSize = 20;
        #endregion

        #region Private constants
        /// <summary>
        /// Start at 1280x720 but are overwritten from GraphicsData.VPort in both constructors; the
        /// scroll regions and the ScrollDown and ScrollRight limits use these viewport values.
        /// </summary>
        private int viewWidth = 1280;
        private int viewHeight = 720;
        /// <summary>
        /// Fixed size reported through MapSize, independent of the actual viewport.
        /// </summary>
        private const short preferredWidth = 1280;
        private const short preferredHeight = 720;
        #endregion
        /// <summary>
        /// Background animation chosen by the setup methods; its offset is moved by the same
        /// amounts as offset so the two stay aligned.
        /// </summary>
        private BattleMapAnimation battleMapAnimation;
        # region Private members
        /// <summary>
        /// Indexed [column, row] and filled by SetCollisionData.
        /// </summary>
        private int[,] collisionData;
        private int mapWidth = 0;
        private int mapHeight = 0;
        /// <summary>
        /// Scroll offset of the map; SetCollisionData and Reset set it to the negated starting
        /// position.
        /// </summary>
        private Vector2 offset;
        /// <summary>
        /// Scroll trigger bands along each edge of the title-safe area, built in SetCollisionData.
        /// </summary>
        private Rectangle upRegion;
        private Rectangle downRegion;
        private Rectangle rightRegion;
        private Rectangle leftRegion;
        private MapAssetData mapAssetData;
        private MapData mapData;
        public Arena arena;
        public SlayerArena slayerArena;
        #endregion

        #region Public Members
        
        /// <summary>
        /// Set by SetCollisionData once the collision grid exists; nothing in this class clears it
        /// again.
        /// </summary>
        public bool IsLoaded = false;
        private Rectangle mapSize;
        private Texture2D backgroundMapTexture;
        public Texture2D foregroundMapTexture;
        /// <summary>
        /// Pixels added to or removed from offset on each Scroll call.
        /// </summary>
        private int scrollSpeed = 3;
        public Vector2 screenPosition;
        public bool IsScrollingUpOrDown = false;
        public bool IsScrollingLeftOrRight = false;

        /// <summary>
        /// Nothing in this class changes it, so Scale stays 1.0.
        /// </summary>
        private float scale = 1.0f;
        #endregion

        // Set up the map using an Arena enum.
        public BattleMap(Arena arena)
        {
            // Only reads the viewport and records the arena; no content is loaded until
            // setUpBattleMap, which takes its own arena argument rather than reading this field.
            screenPosition = Vector2.Zero;
            viewWidth = GraphicsData.VPort.Width;
            viewHeight = GraphicsData.VPort.Height;
            mapSize = new Rectangle(0, 0, preferredWidth, preferredHeight);
            mapAssetData = new MapAssetData();
            mapData = new MapData();

            this.arena = arena;
        }

        // Set up the map using a SlayerArena enum.
        public BattleMap(SlayerArena slayerArena)
        {
            // Same as the Arena constructor except that no MapAssetData is created, so
            // mapAssetData stays null unless the MapAssetData setter is used.
            screenPosition = Vector2.Zero;
            viewWidth = GraphicsData.VPort.Width;
            viewHeight = GraphicsData.VPort.Height;
            mapSize = new Rectangle(0, 0, preferredWidth, preferredHeight);
            mapData = new MapData();

            this.slayerArena = slayerArena;
        }

        public BattleMapAnimation BattleMapAnimation
        {
            get {return battleMapAnimation; }
        }

        public Rectangle MapSize
        {
            get { return mapSize;}
        }

        /// <summary>
        /// Always reports no transition.
        /// </summary>
        public bool isTransition() { return false; }

        public float Scale
        {
            get { return scale; }
        }
        #region Public Methods
        public Texture2D BackgroundMapTexture
        {
            get { return backgroundMapTexture; }
            set { backgroundMapTexture = value; }
        }

        public Texture2D ForegroundMapTexture
        {
            get { return foregroundMapTexture; }
            set { foregroundMapTexture = value; }
        }

        private Vector2 ScreenPosition
        {
            get { return screenPosition; }
        }

        /// <summary>
        /// Disposes only the background texture, then lets the animation unload its content; a null
        /// texture or a skipped setup call makes these calls throw.
        /// </summary>
        public void UnloadContent()
        {
            backgroundMapTexture.Dispose();

            battleMapAnimation.UnloadContent();
        }

        /// <summary>
        /// Loads the arena's MapData asset, builds the matching animation, then has the animation
        /// load its content. Assigning through the MapData property replaces mapData first, so the
        /// Alien and Monkey animations read the new StartingX and StartingY on the following line.
        /// RandomArena and any unlisted value fall back to the Alien map.
        /// </summary>
        public void setUpBattleMap(Arena arena, ContentManager content)
        {
            // Creates the appropriate background animation.
            switch (arena){
                case Arena.AlienArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\AlienMap");
                    battleMapAnimation = new AlienMapAnimation(new Vector2(-mapData.StartingX, -mapData.StartingY));
                    break;
                case Arena.CyborgArena:                    
                    MapData = content.Load<MapData>("Maps\\MapData\\CyborgMap");
                    battleMapAnimation = new CyborgMapAnimation();
                    break;                                    
                case Arena.ElfArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\ElfMap");
                    battleMapAnimation = new ElfMapAnimation();
                    break;
                case Arena.MageArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\MageMap");
                    battleMapAnimation = new MageMapAnimation();
                    break;
                case Arena.MonkeyArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\MonkeyMap");
                    battleMapAnimation = new MonkeyMapAnimation(new Vector2(-mapData.StartingX, -mapData.StartingY));
                    break;
                case Arena.NinjaArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\NinjaMap");
                    battleMapAnimation = new NinjaMapAnimation();
                    break;
                case Arena.NJDevilArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\NJDevilMap");
                    battleMapAnimation = new NjDevilMapAnimation();
                    break;
                case Arena.RandomArena:
                    MapData = content.Load<MapData>("Maps\\MapData\\AlienMap");
                    battleMapAnimation = new AlienMapAnimation(new Vector2(-mapData.StartingX, -mapData.StartingY));
                    break;
                default:
                    MapData = content.Load<MapData>("Maps\\MapData\\AlienMap");                   
                    battleMapAnimation = new AlienMapAnimation(new Vector2(-mapData.StartingX, -mapData.StartingY));
                    break;
            }

            // Runs after every branch, so each animation loads its assets from the same
            // ContentManager that loaded the map data.
            battleMapAnimation.LoadContent(content);
        }


        /// <summary>
        /// Slayer-mode counterpart of setUpBattleMap; an unlisted SlayerArena loads the Chess map
        /// data but pairs it with a plain BattleMapAnimation rather than ChessMapAnimation.
        /// </summary>
        public void setUpSlayerBattleMap(SlayerArena slayerArena, ContentManager content)
        {
            // Creates the appropriate background animation.
            switch (slayerArena)
            {
                case SlayerArena.Grass:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapGrass");
                    battleMapAnimation = new GrassMapAnimation();
                    break;
                case SlayerArena.Moon:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapMoon");
                    battleMapAnimation = new MoonMapAnimation();
                    break;
                case SlayerArena.Snow:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapSnow");
                    battleMapAnimation = new SnowMapAnimation();
                    break;
                case SlayerArena.Chip:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapChip");
                    battleMapAnimation = new ChipMapAnimation();
                    break;
                case SlayerArena.Desert:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapDesert");
                    battleMapAnimation = new DesertMapAnimation();
                    break;
                case SlayerArena.Dungeon:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapDungeon");
                    battleMapAnimation = new DungeonMapAnimation();
                    break;

                case SlayerArena.Chess:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapChess");
                    battleMapAnimation = new ChessMapAnimation();
                    break;
                default:
                    MapData = content.Load<MapData>("Maps\\SlayerMapData\\SlayerMapChess");                   
                    battleMapAnimation = new BattleMapAnimation();
                    break;
            }

            battleMapAnimation.LoadContent(content);
        }

        public MapAssetData MapAssetData
        {
            set { mapAssetData = value; }
        }

        public MapData MapData
        {
            get { return mapData; }
            set { mapData = value; }
        }

        public int MapHeight
        {
            get { return mapHeight; }
            set { mapHeight = value; }
        }

        public int MapWidth
        {
            get { return mapWidth; }
            set { mapWidth = value; }
        }

        public Vector2 Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Unpacks the map data into map size, scroll regions and the collision grid
        /// </summary>
        public void SetCollisionData()
        {
            #region MapData Unpacking
            // Converts cell counts to pixels. A DataHeight of 36 gives 720, exactly one 720-pixel
            // view, so ScrollDown's limit -(720 - 720) = 0 leaves no vertical room to scroll.
            mapHeight = TileSize * mapData.DataHeight;
            mapWidth = TileSize * mapData.DataWidth;
            // Starts the view at the map's starting position. The animation gets the same offset
            // plus its own YOffset on Y, and the Scroll methods then shift both by equal amounts.
            offset = new Vector2(-mapData.StartingX, -mapData.StartingY);
            battleMapAnimation.Offset = new Vector2(-mapData.StartingX, -mapData.StartingY + battleMapAnimation.YOffset);
            #endregion

            #region Create Collision Regions
            // Each band is 40 pixels deep. The up and down bands span the full view width at the
            // title-safe top and bottom, and the left and right bands span the full view height at
            // the title-safe left and right edges. For a title-safe bottom of 684, downRegion
            // covers y 644 to 683.
            int ScrollRegionHeight = 40;
            int ScrollRegionWidth = 40;
            int left = GraphicsData.VPort.TitleSafeArea.Left;
            int right = GraphicsData.VPort.TitleSafeArea.Right;
            int top = GraphicsData.VPort.TitleSafeArea.Top;
            int bottom = GraphicsData.VPort.TitleSafeArea.Bottom;
            upRegion = new Rectangle(0, top, viewWidth, ScrollRegionHeight);
            downRegion = new Rectangle(0, bottom - ScrollRegionHeight, viewWidth, ScrollRegionHeight);
            leftRegion = new Rectangle(left, 0, ScrollRegionWidth, viewHeight);
            rightRegion = new Rectangle(right - ScrollRegionWidth, 0, ScrollRegionWidth, viewHeight);
            #endregion

            #region define 2D data array for easy referencing
            // mapData.CollisionData is a flat list stored row by row. The outer loop walks rows
            // and the inner loop walks columns, so cell [x, y] takes index y * DataWidth + x; with
            // DataWidth 64, cell [3, 2] comes from index 131. The flat list must hold at least
            // DataWidth * DataHeight values, or the copy throws.
            collisionData = new int[mapData.DataWidth, mapData.DataHeight];
            int count = 0;
            for (int i = 0; i < mapData.DataHeight; i++)
            {
                for (int j = 0; j < mapData.DataWidth; j++)
                {
                    collisionData[j,i] = mapData.CollisionData[count];
                    count++;
                }
            }
            IsLoaded=true;
            #endregion
        }

        public void Reset()
        {
            // Returns the map and the animation to their starting offsets and zeroes
            // screenPosition; the collision grid and scroll regions are kept as they are.
            offset = new Vector2(-mapData.StartingX, -mapData.StartingY);
            battleMapAnimation.Offset = new Vector2(-mapData.StartingX, -mapData.StartingY + battleMapAnimation.YOffset);
            screenPosition = Vector2.Zero;
            
        }


        public int[,] CollisionData
        {
            get { return collisionData; }
        }

        /// <summary>
        /// returns rectangle representing the upper scroll region
        /// </summary>
        public Rectangle UpRegion
        {
            get { return upRegion; }
        }

        /// <summary>
        /// returns rectangle representing the lower scroll region
        /// </summary>
        public Rectangle DownRegion
        {
            get { return downRegion; }
        }

        public Rectangle LeftRegion
        {
            get { return leftRegion;}
        }

        public Rectangle RightRegion
        {
            get { return rightRegion; }
        }

        /// <summary>
        /// Each DetectScroll method returns true only when the player is moving (atRest false) and
        /// the direction points toward that edge, so UpLeft counts for both up and left. The player
        /// rectangle does not affect the result.
        /// </summary>
        public bool DetectScrollUp(Rectangle playerRect, Direction dir, bool atRest)
        {
            switch (dir)
            {
                case Direction.Up:
                case Direction.UpLeft:
                case Direction.UpRight:
                    if(!atRest)
                        return true;
                    return false;
                
            }
            return false;
        }

        public bool DetectScrollDown(Rectangle playerRect, Direction dir, bool atRest)
        {         
            switch (dir)
            {
                case Direction.Down:
                case Direction.DownLeft:
                case Direction.DownRight:
                    if(!atRest)
                        return true;
                    return false;
            }
            return false; 
        }

        public bool DetectScrollRight(Rectangle playerRect, Direction dir, bool atRest)
        {
            switch (dir)
            {
                case Direction.Right:
                case Direction.UpRight:
                case Direction.DownRight:
                    if (!atRest)
                        return true;
                    return false;
            }
            return false; 
        }

        public bool DetectScrollLeft(Rectangle playerRect, Direction dir, bool atRest)
        {
            switch (dir)
            {
                case Direction.Left:
                case Direction.UpLeft:
                case Direction.DownLeft:
                    if (!atRest)
                        return true;
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Scrolls only while offset.Y is below 0, moving offset and the animation by scrollSpeed
        /// together. The test comes before the step, so a start at -2 steps to 1.
        /// </summary>
        public void ScrollUp()
        {
            if (offset.Y < 0)
            {
                offset.Y += scrollSpeed;
                battleMapAnimation.OffsetY += scrollSpeed;
            }
        }

        public void ScrollDown()
        {
            // The limit is the map height minus the view height: a 1080-pixel map in a 720-pixel
            // view stops scrolling once offset.Y reaches -360 or below.
            if (offset.Y > -(mapHeight - viewHeight))
            {
                offset.Y -= scrollSpeed;
                battleMapAnimation.OffsetY -= scrollSpeed;
            }
        }

        public void ScrollRight()
        {
            // Same limit on the horizontal axis: a 1600-pixel map in a 1280-pixel view stops once
            // offset.X reaches -320 or below.
            if (offset.X > -(mapWidth - viewWidth))
            {
                offset.X -= scrollSpeed;
                battleMapAnimation.OffsetX -= scrollSpeed;
            }
        }

        public void ScrollLeft()
        {
            // Mirror of ScrollUp on the X axis, stopping once offset.X reaches 0 or above.
            if (offset.X < 0)
            {
                offset.X += scrollSpeed;
                battleMapAnimation.OffsetX += scrollSpeed;
            }
        }


        #endregion
    }
}
