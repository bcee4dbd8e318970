/*
 * Checks the slot that SaveGameManager loads or creates on a storage device chosen for pad One,
 * and that a pad with no profile may not save. Each test instance points WELSALOR_SAVE_DIR at its
 * own new temporary folder, and Dispose deletes that folder afterwards, so saves from one test are
 * not seen by the next.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// Saving (J3, J9, J12): the save slot on the storage device, and who may save.
    /// </summary>
    public class SaveTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a new GUID and its own
        /// folder.
        /// </summary>
        string saveDir = Path.Combine(Path.GetTempPath(), "welsalor-test-" + Guid.NewGuid());

        static StorageDevice ChooseDevice()
        {
            // The selector is begun with no callback or state and ended at once, which blocks
            // until the device is returned.
            return Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
        }

        public SaveTests()
        {
            // The constructor runs before each test body, so every load and save in that test uses
            // the new folder.
            Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", saveDir);
        }

        /// <summary>
        /// Deleting recursively removes whatever a test saved; a test that saved nothing leaves no
        /// folder behind.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(saveDir))
                Directory.Delete(saveDir, true);
        }

        [Fact]
        public void ADeviceWithNoSaveFileGivesANewSlot()
        {
            SaveGameSlot slot = SaveGameManager.LoadOrCreateNewSaveGame(ChooseDevice()).saveGameSlot;

            // A slot made on an empty device starts with no scores and no opponent beaten.
            Assert.Empty(slot.scores);
            Assert.False(slot.alien_defeated);
            // A new slot takes the environment's user name as its gamer tag.
            Assert.Equal(Environment.UserName, slot.gamerTag);
        }

        [Fact]
        public void ASavedSlotComesBackTheSame()
        {
            SaveGameSlot slot = SaveGameManager.LoadOrCreateNewSaveGame(ChooseDevice()).saveGameSlot;
            slot.cyborg_defeated = true;
            slot.njdevil_defeated = true;
            slot.scores.Add(new SlashScoreEntry("Guest", 140));
            // The slot is saved with null as the second argument, and the load that follows must
            // read every changed field back.
            SaveGameManager.SaveGame(slot, null);

            SaveGameSlot loaded = SaveGameManager.LoadOrCreateNewSaveGame(ChooseDevice()).saveGameSlot;

            Assert.True(loaded.cyborg_defeated && loaded.njdevil_defeated && !loaded.alien_defeated);
            Assert.Equal("Guest", Assert.Single(loaded.scores).name);
            Assert.Equal(140, loaded.scores[0].score);
            Assert.Equal(slot.gamerTag, loaded.gamerTag);
        }

        [Fact]
        public void APadWithNoProfileCannotSaveOrLoad()
        {
            // Pad Two has no profile here, so the extension method reports false.
            Assert.False(PlayerIndex.Two.CanSaveOrLoadGame());
        }
    }
}
