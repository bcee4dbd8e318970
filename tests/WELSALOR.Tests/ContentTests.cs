/*
 * Checks that PlayerData and MapData assets, loaded from the test's Content folder, hold the same
 * values as the XML files they were built from. SourceXml finds those files by walking up from the
 * test's output folder. AssertSameAsXml compares each child of the XML's Asset element, as text,
 * with the loaded object's property of the same name.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using welsalor_data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welsalor.Tests
{
    /// <summary>
    /// The built data content read back through the first commit's readers.
    /// </summary>
    public class ContentTests
    {
        static string SourceXml(string asset)
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up until a parent holds a WELSALOR folder. If none does, dir becomes null at
            // the root and the next check throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "WELSALOR")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "WELSALOR", "Content", asset + ".xml");
        }

        static void AssertSameAsXml(object loaded, string asset)
        {
            XElement xml = XDocument.Load(SourceXml(asset)).Root.Element("Asset");
            foreach (XElement field in xml.Elements())
            {
                object value = loaded.GetType().GetProperty(field.Name.LocalName).GetValue(loaded);
                // Runs of whitespace, line breaks included, collapse to single spaces. This lets a
                // list spread over several XML lines match an int array joined with spaces: "1\n
                // 2 3" becomes "1 2 3".
                string expected = string.Join(" ", field.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                string actual = value is int[] ? string.Join(" ", (int[])value) : Convert.ToString(value);
                Assert.True(expected == actual, field.Name.LocalName + ": " + expected + " != " + actual);
            }
        }

        [Fact]
        public void PlayerDataAndMapDataLoadAsTheirXmlHoldsThem()
        {
            // Only data assets are loaded, so this test runs off the game thread with an empty
            // service container.
            ContentManager content = new ContentManager(new GameServiceContainer(), "Content");

            AssertSameAsXml(content.Load<PlayerData>("Character\\NJDevil\\NJDevilData"), "Character/NJDevil/NJDevilData");
            AssertSameAsXml(content.Load<MapData>("Maps\\MapData\\AlienMap"), "Maps/MapData/AlienMap");
        }
    }
}
