/*
 * Holds one map's settings: a name, start coordinates, grid height and width, a flat int collision
 * array and two texture paths, which MapDataContentTypeReader fills in.
 */
namespace welsalor_data
{
    public class MapData
    {
        private string name;
        private int startingX, startingY;
        private int dataHeight, dataWidth;
        /// <summary>
        /// The array is kept flat, and this class doesn't check its length against DataWidth and
        /// DataHeight.
        /// </summary>
        private int[] collisionData;
        private string backgroundTexturePath, foregroundTexturePath;
        /// <summary>
        /// The foreground path starts as an empty string, not null. Every other string and the
        /// array stay null until set.
        /// </summary>
        public MapData() {
            foregroundTexturePath = "";
         }

        public string Name { get { return name; } set { name = value; } }
        public int StartingX { get { return startingX; } set { startingX = value; } }
        public int StartingY { get { return startingY; } set { startingY = value; } }
        public int DataHeight { get { return dataHeight; } set { dataHeight = value; } }
        public int DataWidth { get { return dataWidth; } set { dataWidth = value; } }
        public int[] CollisionData { get { return collisionData; } set { collisionData = value; } }
        public string BackgroundTexturePath { get { return backgroundTexturePath; } set { backgroundTexturePath = value; } }
        public string ForegroundTexturePath { get { return foregroundTexturePath; } set { foregroundTexturePath = value; } }

    }
}
