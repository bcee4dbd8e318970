/*
 * Bundles a name with seven map strings, one per property from AlienMap through NjDevilMap, which
 * MapContentTypeReader fills in from compiled content. Each property just reads or writes its
 * field, with no checks.
 */
namespace welsalor_data
{
    public class MapAssetData
    {
        private string name;
        /// <summary>
        /// All of these stay null until they are set.
        /// </summary>
        private string alienMap, cyborgMap, elfMap, mageMap;
        private string monkeyMap, ninjaMap, njDevilMap;

        public string Name { get { return name; } set { name = value; } }
        public string AlienMap { get { return alienMap; } set { alienMap = value; } }
        public string CyborgMap { get { return cyborgMap; } set { cyborgMap = value; } }
        public string ElfMap { get { return elfMap; } set { elfMap = value; } }
        public string MageMap { get { return mageMap; } set { mageMap = value; } }
        public string MonkeyMap { get { return monkeyMap; } set { monkeyMap = value; } }
        public string NinjaMap { get { return ninjaMap; } set { ninjaMap = value; } }
        public string NjDevilMap { get { return njDevilMap; } set { njDevilMap = value; } }
    }
}
