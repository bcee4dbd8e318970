/*
 * Serializes a MapData as a fixed sequence of fields for the runtime reader named below, which
 * must read them back in the same order and types.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using welsalor_data;

namespace welsalor_pipeline
{
    /// <summary>
    /// Writes a MapData in the field order of MapDataContentTypeReader.
    /// </summary>
    [ContentTypeWriter]
    public class MapDataWriter : ContentTypeWriter<MapData>
    {
        #region Write

        protected override void Write(ContentWriter output, MapData value)
        {
            output.Write(value.Name);
            output.Write(value.StartingX);
            output.Write(value.StartingY);
            output.Write(value.DataHeight);
            output.Write(value.DataWidth);
            // CollisionData goes through WriteObject, so its own registered writer handles it.
            output.WriteObject(value.CollisionData);
            output.Write(value.BackgroundTexturePath);
            // A null foreground path is stored as an empty string. Every other string is written
            // as is.
            output.Write(value.ForegroundTexturePath ?? "");
        }

        #endregion

        #region Runtime types

        /// <summary>
        /// Assembly-qualified names that the content loader resolves at runtime, so they must match
        /// the data assembly's namespace and name.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "welsalor_data.MapDataContentTypeReader, welsalor-data";
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return "welsalor_data.MapData, welsalor-data";
        }

        #endregion
    }
}
