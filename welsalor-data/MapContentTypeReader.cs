/*
 * Turns a run of eight strings from compiled XNA content into a new MapAssetData.
 */
using Microsoft.Xna.Framework.Content;

namespace welsalor_data
{
    public class MapContentTypeReader : ContentTypeReader<MapAssetData>
    {
        protected override MapAssetData Read(ContentReader input, MapAssetData existingInstance)
        {
            // Any instance passed in is replaced. Reads are positional, so the strings must be
            // stored as Name, AlienMap, CyborgMap and so on in this order, or values land in the
            // wrong properties.
            existingInstance = new MapAssetData();
            existingInstance.Name = input.ReadString();
            existingInstance.AlienMap = input.ReadString();
            existingInstance.CyborgMap = input.ReadString();
            existingInstance.ElfMap = input.ReadString();
            existingInstance.MageMap = input.ReadString();
            existingInstance.MonkeyMap = input.ReadString();
            existingInstance.NinjaMap = input.ReadString();
            existingInstance.NjDevilMap = input.ReadString();

            return existingInstance;
        }
    }
}
