/*
 * Plays slash games on the game thread: the human players are all on one team in the Moon arena,
 * and slayers appear among the players. StandAt moves a slayer so the middle of its body lands on
 * a chosen point of a human's sprite. The tests use it to check that slayers walk in, hurt on
 * contact and give their score when killed, and that the game ends once every player is dead. The
 * grass arena light is stepped without the game thread. The score test loads a save slot from a
 * temporary folder before the game runs, and a finally block restores the previous slot, the
 * saving flag and the folder setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// Slash mode (J12): waves of slayers, their scores, the end and the high scores.
    /// </summary>
    public class SlashTests
    {
        /// <summary>
        /// Loads a slash game on the Moon as SlayerSelectScreen does: one pad a player, all on one team.
        /// </summary>
        static SpriteManager LoadSlashGame(params WELSALORCharacterType[] characters)
        {
            PlayerManager players = new PlayerManager();
            // Player i gets pad (PlayerIndex)i, so pad One for the first player and pad Two for
            // the second, and every player is on BlueTeamOne.
            for (int i = 0; i < characters.Length; i++)
                players.createAddPlayer(characters[i], (PlayerIndex)i, (WELSALORPlayerNumber)i, WELSALORTeam.BlueTeamOne, false);
            GameLoadingScreen.LoadSlashGame(GameThread.Screens, players, SlayerArena.Moon);
            // as the select screen sets it, once the battle on screen has unloaded as its own kind
            GameProperties.gameType = GameType.Slayer;
            // Three frames let loading finish before the battle is returned.
            GameThread.Frames(3);
            return GameThread.Battle;
        }

        static StorageDevice ChooseDevice()
        {
            // The selector is begun and ended at once, which blocks until pad One's device is
            // returned.
            return Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
        }

        /// <summary>
        /// Stands the slayer with the middle of its body at this point of the player's sprite.
        /// </summary>
        static void StandAt(Player slayer, Player human, Point at)
        {
            // The body region is chosen by the slayer's current direction, and its centre is in
            // sprite coordinates.
            Point body = slayer.CollisionManager.BodyTargetRegion[(int)slayer.PlayerAnimation.CurrentDirection].Center;
            // The new position is the human's position plus (at minus the body centre). For
            // example, a human at (400, 300), at = (50, 120) and a body centre of (40, 60) give
            // (410, 360).
            slayer.PlayerAnimation.PlayerPosition = human.PlayerAnimation.PlayerPosition + new Vector2(at.X - body.X, at.Y - body.Y);
        }

        [Fact]
        public void SlayersOfTheArenasKindSpawnWalkTowardThePlayerAndHurtOnContact()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = LoadSlashGame(WELSALORCharacterType.Cyborg);
                Player human = battle.playerManager.Players[0];
                // After 30 frames a slayer must have appeared, and it must be an AlienSlayer.
                GameThread.Frames(30);
                Player slayer = Assert.IsType<AlienSlayer>(battle.playerManager.Players.First(p => p.IsSlayer));
                float distance = Vector2.Distance(slayer.PlayerAnimation.PlayerPosition, human.PlayerAnimation.PlayerPosition);

                GameThread.Frames(30);

                // After 30 more frames, the slayer must be more than 20 closer to the human.
                Assert.True(Vector2.Distance(slayer.PlayerAnimation.PlayerPosition, human.PlayerAnimation.PlayerPosition) < distance - 20);

                // from below the player's feet it steps up to body contact, and kicks while it stays there
                Point body = human.CollisionManager.BodyTargetRegion[0].Center;
                // The slayer is placed 110 below the centre of the human's body region for
                // direction 0.
                StandAt(slayer, human, new Point(body.X, body.Y + 110));
                // Setting knockback to 0 keeps the kicks from pushing the slayer out of contact.
                slayer.PlayerData.MeleeKnockBackFactor = 0;
                GameThread.Frames(100);
                // In 100 frames, at least two kicks' worth of damage must have landed.
                Assert.True(human.MaxHealth - human.PlayerData.Health >= 2 * slayer.PlayerData.KickDamage);
            });
        }

        [Fact]
        public void ASlayerKickedDeadAddsItsScoreToTheKiller()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = LoadSlashGame(WELSALORCharacterType.Cyborg);
                Player human = battle.playerManager.Players[0];
                GameThread.Frames(30);
                Player slayer = battle.playerManager.Players.First(p => p.IsSlayer);
                // Health 1 means a single hit kills the slayer.
                slayer.PlayerData.Health = 1;
                // The slayer stands on the centre of the human's kick region for its current
                // direction.
                StandAt(slayer, human, human.CollisionManager.KickRegion[(int)human.PlayerAnimation.CurrentDirection].Center);

                // Fifteen presses of A, one frame each.
                for (int i = 0; i < 15; i++)
                    GameThread.Press(Keys.A);

                Assert.Equal(ActiveState.Dead, slayer.ActiveState);
                // The dead slayer adds 20 to its killer's slash score.
                Assert.Equal(20, human.PlayerStatData.SlashScore);
            });
        }

        [Fact]
        public void TheGrassArenasLightFadesDownAndComesBackToWhite()
        {
            GrassMapAnimation light = new GrassMapAnimation();
            // Each update passes 101 ms of game time.
            GameTime step = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(101));
            // red, green and blue are private fields read by reflection, in that order, and read
            // back as bytes.
            FieldInfo[] channels = new[] { "red", "green", "blue" }.Select(f => typeof(GrassMapAnimation).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance)).ToArray();

            // blue fades first, then red, then green down to its minimum; then each comes back in turn
            for (int i = 0; i < 114; i++)
                light.UpdateMapAnimation(step, Vector2.Zero);
            Assert.Equal(new byte[] { 0, 100, 95 }, channels.Select(f => (byte)f.GetValue(light)));
            // Another 114 steps bring every channel back to 255.
            for (int i = 0; i < 114; i++)
                light.UpdateMapAnimation(step, Vector2.Zero);
            Assert.Equal(new byte[] { 255, 255, 255 }, channels.Select(f => (byte)f.GetValue(light)));
        }

        [Fact]
        public void TheGameEndsWhenEveryPlayerIsDead()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = LoadSlashGame(WELSALORCharacterType.Cyborg, WELSALORCharacterType.Elf);
                // The cast and Single() require the battle screen to be the only screen.
                BattleScreen screen = (BattleScreen)GameThread.Screens.GetScreens().Single();

                battle.playerManager.Players[0].PlayerData.Health = 0;
                GameThread.Frames(2);
                // With one of the two players dead, the game goes on.
                Assert.Equal(ActiveGameState.Playing, GameProperties.gameState);

                battle.playerManager.Players[1].PlayerData.Health = 0;
                GameThread.Frames(2);
                // Once both players are dead, the game and the set are over.
                Assert.Equal(ActiveGameState.GameOver, GameProperties.gameState);
                Assert.Equal(ActiveSetState.SetOver, GameProperties.setState);
                // The screen offers Retry; the message is read through VersusTests' helper.
                Assert.Equal("Retry", VersusTests.Message(screen, "continueMessage"));
            });
        }

        [Fact]
        public void WithSavingOnTheScoresGoIntoTheSlotsListInOrderAndAreSaved()
        {
            string saveDir = Path.Combine(Path.GetTempPath(), "welsalor-slash-" + Guid.NewGuid());
            string previousDir = Environment.GetEnvironmentVariable("WELSALOR_SAVE_DIR");
            // The variable is set before the slot is loaded, so the slot comes from the new, empty
            // folder.
            Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", saveDir);
            SaveGameSlot previousSlot = GameProperties.SaveGameSlot;
            try
            {
                SaveGameSlot slot = SaveGameManager.LoadOrCreateNewSaveGame(ChooseDevice()).saveGameSlot;
                // Two scores are already in the slot, 50 and 10, so the new 30 must fall between
                // them.
                slot.scores.Add(new SlashScoreEntry("First", 50));
                slot.scores.Add(new SlashScoreEntry("Third", 10));
                GameProperties.SaveGameSlot = slot;
                GameProperties.IsSavingGame = true;
                GameThread.Run(() =>
                {
                    SpriteManager battle = LoadSlashGame(WELSALORCharacterType.Cyborg, WELSALORCharacterType.Elf);
                    // The two players score 30 and 5, and killing both ends the game, which puts
                    // their scores into the slot.
                    battle.playerManager.Players[0].PlayerStatData.SlashScore = 30;
                    battle.playerManager.Players[1].PlayerStatData.SlashScore = 5;
                    battle.playerManager.Players.ForEach(p => p.PlayerData.Health = 0);
                    GameThread.Frames(2);
                });

                SaveGameSlot saved = SaveGameManager.LoadOrCreateNewSaveGame(ChooseDevice()).saveGameSlot;
                // The saved list is ordered from the highest score down: 50, 30, 10, 5.
                Assert.Equal(new[] { 50, 30, 10, 5 }, saved.scores.Select(s => s.score));
                // Pad One's score carries its signed-in gamer tag, and the second player's score
                // is saved as Guest.
                Assert.Equal(new[] { "First", Gamer.SignedInGamers[PlayerIndex.One].Gamertag, "Third", "Guest" }, saved.scores.Select(s => s.name));
            }
            finally
            {
                // These run whether or not the asserts passed, so the saving flag, the slot and
                // the folder are put back for other tests.
                GameProperties.IsSavingGame = false;
                GameProperties.SaveGameSlot = previousSlot;
                Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", previousDir);
                if (Directory.Exists(saveDir))
                    Directory.Delete(saveDir, true);
            }
        }
    }
}
