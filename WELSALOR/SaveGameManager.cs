using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace welsalor
{
    /// <summary>
    /// Reads and writes the save game on the storage device the player chose.
    /// </summary>
    public static class SaveGameManager
    {
        #region Fields
        /// <summary>
        /// Built once and reused, since creating an XmlSerializer is costly.
        /// </summary>
        private static XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
        /// <summary>
        /// The storage device last chosen.
        /// </summary>
        private static StorageDevice storageDevice;
        #endregion

        #region Load and Save
        /// <summary>
        /// Reads the save game from the device, or makes a new one
        /// for the profile of the controlling player.
        /// </summary>
        public static SaveGameData LoadOrCreateNewSaveGame(StorageDevice device)
        {
            // Must be set before SaveFileName runs; SaveGame writes to the device from the last
            // load.
            storageDevice = device;
            if (File.Exists(SaveFileName()))
            {
                using (FileStream stream = File.OpenRead(SaveFileName()))
                {
                    // Returning inside using still disposes the stream.
                    return (SaveGameData)serializer.Deserialize(stream);
                }
            }
            SaveGameData data = new SaveGameData();
            data.saveGameSlot = new SaveGameSlot();
            data.saveGameSlot.scores = new List<SlashScoreEntry>();
            // Needs a profile signed in on InputManager.controllingPlayer; with none, the lookup
            // is null and reading Gamertag throws.
            data.saveGameSlot.gamerTag = Gamer.SignedInGamers[InputManager.controllingPlayer].Gamertag;
            return data;
        }

        /// <summary>
        /// Writes the slot to the storage device last chosen.
        /// Throws when it cannot: the caller tells the player.
        /// </summary>
        public static void SaveGame(SaveGameSlot slot, ScreenManager screenManager)
        {
            SaveGameData data = new SaveGameData();
            data.saveGameSlot = slot;
            // File.Create overwrites any earlier save.
            using (FileStream stream = File.Create(SaveFileName()))
            {
                serializer.Serialize(stream, data);
            }
        }

        private static string SaveFileName()
        {
            // The file sits in the WELSALOR container on the chosen device.
            return Path.Combine(storageDevice.OpenContainer("WELSALOR").Path, "SaveGame.xml");
        }
        #endregion
    }
}
