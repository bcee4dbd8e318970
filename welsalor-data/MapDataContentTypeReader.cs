/*
 * Rebuilds a MapData from compiled XNA content by reading a string, four ints, an int array and
 * two strings, in that order.
 */
using Microsoft.Xna.Framework.Content;

namespace welsalor_data
{
    public class MapDataContentTypeReader : ContentTypeReader<MapData>
    {
        protected override MapData Read(ContentReader input, MapData existingInstance)
        {
            // Each call builds a new object and ignores the one passed in.
            existingInstance = new MapData();
            existingInstance.Name = input.ReadString();
            existingInstance.StartingX = input.ReadInt32();
            existingInstance.StartingY = input.ReadInt32();
            existingInstance.DataHeight = input.ReadInt32();
            existingInstance.DataWidth = input.ReadInt32();
            existingInstance.CollisionData = input.ReadObject<int[]>();
            existingInstance.BackgroundTexturePath = input.ReadString();
            // Replaces the constructor's empty default with the stored string.
            existingInstance.ForegroundTexturePath = input.ReadString();
            return existingInstance;
        }
    }
}
