/*
 * Plays single-player battles against the AI on the game thread. Results are checked through the
 * shared state in GameProperties, the screen stack, and private fields read by reflection. Until
 * and WinSet step frames until a state is reached, and fail if a frame limit runs out; Text reads
 * the strings a screen draws. The saving tests point WELSALOR_SAVE_DIR at a new temporary folder
 * through SaveToNewFolder. Restore, called in finally blocks, then resets the trial flag, saving
 * and the folder, so later tests do not see them. The tests cover a lost set, a won set, the move
 * to the next opponent, trial-mode limits, AI behaviour and every character's specials.
 */
using System;
using System.Collections.Generic;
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
    /// Single player (J5-J9, J14): the select screen, battles with the AI, the ladder, the trial and the end story.
    /// </summary>
    public class SinglePlayerTests
    {
        /// <summary>
        /// Runs the game until the condition holds, or fails after 20 seconds of play.
        /// </summary>
        static void Until(Func<bool> condition, Action eachFrame = null)
        {
            // The condition is checked before each frame, so the loop returns at once if it
            // already holds. The limit is 1200 frames, and the summary's 20 seconds assumes 60
            // frames a second.
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < 1200, "timed out");
                // eachFrame runs before each stepped frame, which lets a test hold a value in
                // place while it waits.
                if (eachFrame != null)
                    eachFrame();
                GameThread.Frames(1);
            }
        }

        static bool Shows<T>()
        {
            // True if any screen of that type is anywhere on the stack, active or not, and not
            // only on top.
            return GameThread.Screens.GetScreens().OfType<T>().Any();
        }

        /// <summary>
        /// A text the screen draws.
        /// </summary>
        static string Text(GameScreen screen, string field)
        {
            // The field is found by name among private instance fields. A wrong name gives a null
            // FieldInfo, and GetValue then throws; a field that is not a string fails the cast.
            return (string)screen.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        /// <summary>
        /// Wins the set: the AI falls each round, and Start begins the next one.
        /// </summary>
        static void WinSet(SpriteManager battle)
        {
            // In these battles Players[1] is the AI.
            Player ai = battle.playerManager.Players[1];
            // Each pass wins one round: the AI's health is forced to 0 before every frame until
            // the round is over. If the set goes on, Enter starts the next round and 40 frames let
            // it begin. Two lost rounds end a set, as the first AI test shows, so WinSet makes two
            // passes and presses Enter once.
            while (GameProperties.setState != ActiveSetState.SetOver)
            {
                Until(() => GameProperties.gameState == ActiveGameState.GameOver, () => ai.PlayerData.Health = 0);
                if (GameProperties.setState != ActiveSetState.SetOver)
                {
                    GameThread.Press(Keys.Enter);
                    GameThread.Frames(40);
                }
            }
        }

        /// <summary>
        /// Holds the folder setting found before SaveToNewFolder so that Restore can put it back.
        /// Being static, it keeps only one value at a time.
        /// </summary>
        static string savedSaveDir;

        /// <summary>
        /// Turns saving on to a new folder, as Y on the main menu does.
        /// </summary>
        static string SaveToNewFolder()
        {
            savedSaveDir = Environment.GetEnvironmentVariable("WELSALOR_SAVE_DIR");
            string folder = Path.Combine(Path.GetTempPath(), "welsalor-test-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", folder);
            // Loading from the new, empty folder gives a new slot, and it becomes the game's slot
            // before saving is turned on.
            GameProperties.SaveGameSlot = SaveGameManager.LoadOrCreateNewSaveGame(new StorageDevice()).saveGameSlot;
            GameProperties.IsSavingGame = true;
            return folder;
        }

        /// <summary>
        /// Puts back the trial, saving off and the save folder, and removes the new one.
        /// </summary>
        static void Restore(string folder)
        {
            // Trial mode is always set back to true, not to whatever value was there before the
            // test.
            Guide.IsTrialMode = true;
            GameProperties.IsSavingGame = false;
            GameProperties.SaveGameSlot = null;
            // With null, as when no folder was made, the save variable is left unchanged and
            // nothing is deleted.
            if (folder == null)
                return;
            Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", savedSaveDir);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void AIBeatsAnIdleHumanRoundByRoundUntilTheBestOfIsLost()
        {
            GameThread.Run(() =>
            {
                GameLoadingScreen.LoadMenuScreen(GameThread.Screens, new SingleSelectScreen(true));
                // Keys are pressed only once the select screen is active.
                Until(() => GameThread.Screens.GetScreens().OfType<SingleSelectScreen>().Any(s => s.IsActive));
                GameThread.Press(Keys.A);
                GameThread.Press(Keys.A);
                // The two presses of A take the choices already highlighted, which the asserts
                // below show are the Alien against the Alien in the Alien arena.
                Until(() => Shows<BattleScreen>());
                SpriteManager battle = GameThread.Battle;
                BattleScreen screen = GameThread.Screens.GetScreens().OfType<BattleScreen>().Single();
                Player human = battle.playerManager.Players[0];
                Assert.Equal(new[] { WELSALORCharacterType.Alien, WELSALORCharacterType.Alien }, battle.playerManager.Players.Select(p => p.Type));
                Assert.Equal(Arena.AlienArena, battle.battleMap.arena);

                // With health set to 100, the idle human falls to the AI within Until's limit.
                human.PlayerData.Health = 100;
                Until(() => GameProperties.gameState == ActiveGameState.GameOver);
                // After one lost round the set is still on, and the screen offers Continue.
                Assert.Equal(ActiveSetState.SetActive, GameProperties.setState);
                Assert.Equal("You have been defeated", Text(screen, "gameOverMessage"));
                Assert.Equal("Continue", Text(screen, "continueMessage"));

                // Enter starts the next round at once: the state is Playing again and the human's
                // health is back to its maximum.
                GameThread.Press(Keys.Enter);
                Assert.Equal(ActiveGameState.Playing, GameProperties.gameState);
                Assert.Equal(human.MaxHealth, human.PlayerData.Health);
                human.PlayerData.Health = 100;
                Until(() => GameProperties.gameState == ActiveGameState.GameOver);
                // The second loss ends the set, and the offer changes from Continue to Retry.
                Assert.Equal(ActiveSetState.SetOver, GameProperties.setState);
                Assert.Equal("Retry", Text(screen, "continueMessage"));
                // Loss counts follow player order: the human has 2 and the AI has 0.
                Assert.Equal(new[] { 2, 0 }, battle.playerManager.Players.Select(p => p.LossCount));

                // Escape leaves the lost set for the select screen.
                GameThread.Press(Keys.Escape);
                Until(() => Shows<SingleSelectScreen>());
            });
        }

        [Fact]
        public void AIThatCannotPayForItsSpecialStopsFiringIt()
        {
            GameThread.Run(() =>
            {
                Player ai = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.Alien, Arena.AlienArena).playerManager.Players[1];
                // The test waits until the AI is in its first special move, then empties its mana.
                Until(() => ai.PlayerAnimation.PlayerState.MoveState == MoveState.Special1);
                ai.PlayerData.Mana = 0;
                int shots = ai.PlayerStatData.ShotsFired;
                GameThread.Frames(60);

                // At most 2 shots may still be counted in the 60 frames after the mana is emptied;
                // a third would mean the AI kept firing.
                Assert.InRange(ai.PlayerStatData.ShotsFired - shots, 0, 2);
            });
        }

        [Fact]
        public void NJDevilAIThrowsNailsAtAnOpponentAtCloseRange()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.NJDevil, Arena.AlienArena);
                Player human = battle.playerManager.Players[0];
                Player ai = battle.playerManager.Players[1];
                // Runs before every frame: it keeps the human 60 to the right of the AI with full
                // health, and refills the AI's mana, so every move is chosen at close range.
                Action close = () =>
                {
                    human.PlayerAnimation.PlayerPosition = ai.PlayerAnimation.PlayerPosition + new Vector2(60, 0);
                    human.PlayerData.Health = human.MaxHealth;
                    ai.PlayerData.Mana = ai.MaxMana;
                };
                HashSet<string> fired = new HashSet<string>();
                for (int i = 0; i < 360; i++)
                {
                    close();
                    GameThread.Frames(1);
                    // the moves chosen from the third second on, once the first one is over
                    if (i == 120)
                        ai.ProjectileManager.ProjectileList.Clear();
                    // Frames 121 to 359 are collected. Clearing the list at frame 120 drops
                    // projectiles from earlier moves, and the set keeps each type name once.
                    if (i > 120)
                        fired.UnionWith(ai.ProjectileManager.ProjectileList.Select(p => p.GetType().Name));
                }

                // Nails must be the only projectile type seen at that range.
                Assert.Equal(new[] { "NJDevilNails" }, fired);
            });
        }

        [Fact]
        public void AIDefendsOnlyWhileManyProjectilesSurroundIt()
        {
            GameThread.Run(() =>
            {
                // Each of the three characters is checked in a newly loaded battle of its own.
                foreach (WELSALORCharacterType type in new[] { WELSALORCharacterType.Cyborg, WELSALORCharacterType.Mage, WELSALORCharacterType.Monkey })
                {
                    SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, type, Arena.AlienArena);
                    Player human = battle.playerManager.Players[0];
                    Player ai = battle.playerManager.Players[1];
                    Action hold = () =>
                    {
                        ai.PlayerData.Health = ai.MaxHealth;
                        ai.PlayerData.Mana = ai.MaxMana;
                    };
                    for (int i = 0; i < 9; i++)
                    {
                        // Nine stars are placed at the AI's screen position, and the AI must be
                        // defending after the next frame.
                        NinjaStar star = new NinjaStar(human, i);
                        star.ScreenPosition = ai.PlayerAnimation.ScreenPosition;
                        human.ProjectileManager.ProjectileList.Add(star);
                    }
                    hold();
                    GameThread.Frames(1);
                    Assert.True(ai.Defense.Active, type + " defends");

                    human.ProjectileManager.ProjectileList.Clear();
                    // The trigger press is sent once the stars are gone, and Defense must still be
                    // off in each of the next 60 frames while health and mana are held full.
                    ai.PlayerControl.LeftTriggerPressed();
                    for (int i = 0; i < 60; i++)
                    {
                        hold();
                        GameThread.Frames(1);
                        Assert.False(ai.Defense.Active, type + " defends on");
                    }
                }
            });
        }

        [Fact]
        public void EveryMoveOfTheAIsLooksForTheOpponentAroundTheAI()
        {
            GameThread.Run(() =>
            {
                // The loop steps through the enum by value, covering every value from Alien up to
                // NJDevil.
                for (WELSALORCharacterType type = WELSALORCharacterType.Alien; type <= WELSALORCharacterType.NJDevil; type++)
                {
                    Player ai = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, type, Arena.AlienArena).playerManager.Players[1];
                    GameThread.Frames(2);
                    // aiManager is a private field of the AI's control, read by reflection, and
                    // the cast fails if it holds another type.
                    AIManager aiManager = (AIManager)ai.PlayerControl.GetType().GetField("aiManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai.PlayerControl);

                    // each detection rectangle is centred on the same point of the AI's sprite, but the one of running away
                    Assert.Single(aiManager.AIMoves.Where(m => m.MovementRequired != AIMovements.RunAwaySafe).Select(m => m.DetectionRect.Center).Distinct());
                }
            });
        }

        [Fact]
        public void ProjectileOnTheFarSideOfAScrolledMapFliesOn()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.Alien, Arena.AlienArena);
                Player human = battle.playerManager.Players[0];
                // The map scrolls right until Offset.X is at most 1280 minus MapWidth; for a map
                // 2000 wide that is -720.
                while (battle.battleMap.Offset.X > 1280 - battle.battleMap.MapWidth)
                    battle.battleMap.ScrollRight();
                NinjaStar star = new NinjaStar(human, 0);
                // X 1600 lies beyond 1280. After two frames the star must still be in the list
                // rather than dropped.
                star.CurrentPosition = new Vector2(1600, 600);
                human.ProjectileManager.ProjectileList.Add(star);
                GameThread.Frames(2);

                Assert.Contains(star, human.ProjectileManager.ProjectileList);
            });
        }

        [Fact]
        public void WonSetInTrialModeUnlocksAndSavesNothingAndStartReplaysTheOpponent()
        {
            // The variable is declared outside the lambda so the finally can delete the folder; it
            // stays null if SaveToNewFolder throws first.
            string folder = null;
            GameThread.Run(() =>
            {
                try
                {
                    folder = SaveToNewFolder();
                    SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Cyborg, WELSALORCharacterType.Alien, Arena.AlienArena);
                    WinSet(battle);

                    // Neither the battle nor the slot may record the Alien as beaten.
                    Assert.False(battle.AIEnemyDefeated || GameProperties.SaveGameSlot.alien_defeated);
                    // No file may have been written in the WELSALOR folder under the save folder.
                    Assert.False(Directory.Exists(Path.Combine(folder, "WELSALOR")) && Directory.EnumerateFiles(Path.Combine(folder, "WELSALOR")).Any());
                    MessageBoxScreen box = GameThread.Screens.GetScreens().OfType<MessageBoxScreen>().Single();
                    // Newlines are replaced by spaces, so the wrapped message compares as one
                    // line.
                    Assert.Equal("Characters and arenas will not be unlocked in demo mode", Text(box, "message").Replace("\n", " "));
                    // Y asks for the marketplace, and the same box shows the refusal.
                    GameThread.Press(Keys.Y);
                    Assert.Equal("Cannot proceed to marketplace!", Text(box, "message"));

                    // A closes the box. After 20 frames, Enter restarts the set in the same
                    // battle, with both win counts back to 0.
                    GameThread.Press(Keys.A);
                    GameThread.Frames(20);
                    GameThread.Press(Keys.Enter);
                    Assert.Equal(ActiveSetState.SetActive, GameProperties.setState);
                    Assert.Same(battle, GameThread.Battle);
                    Assert.Equal(new[] { 0, 0 }, battle.playerManager.Players.Select(p => p.WinCount));
                }
                finally
                {
                    Restore(folder);
                }
            });
        }

        [Fact]
        public void WonSetWithTrialOffUnlocksAndSavesTheNextOpponentAndStartLoadsIt()
        {
            string folder = null;
            GameThread.Run(() =>
            {
                try
                {
                    // Trial mode is turned off before the battle loads.
                    Guide.IsTrialMode = false;
                    folder = SaveToNewFolder();
                    SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Elf, WELSALORCharacterType.Alien, Arena.AlienArena);
                    WinSet(battle);
                    Assert.True(battle.AIEnemyDefeated);
                    // The slot read back from the folder must also record the Alien as beaten, so
                    // the win was saved.
                    Assert.True(SaveGameManager.LoadOrCreateNewSaveGame(new StorageDevice()).saveGameSlot.alien_defeated);

                    // Enter loads the next opponent, the Cyborg in its own arena, and the test
                    // waits for its BattleScreen to become active.
                    GameThread.Press(Keys.Enter);
                    Until(() => GameThread.Screens.GetScreens().OfType<BattleScreen>().Any(s => s.IsActive));
                    Assert.Equal(WELSALORCharacterType.Cyborg, GameThread.Battle.playerManager.Players[1].Type);
                    Assert.Equal(Arena.CyborgArena, GameThread.Battle.battleMap.arena);
                }
                finally
                {
                    Restore(folder);
                }
            });
        }

        [Fact]
        public void BeatingTheMonkeyShowsTheEndStoryThenTheMainMenu()
        {
            GameThread.Run(() =>
            {
                try
                {
                    Guide.IsTrialMode = false;
                    // as a battle reached from the first main menu
                    GameProperties.MainMenuLoaded = false;
                    // After the set against the Monkey, Enter leads within 60 frames to a
                    // GameLoadingScreen alone on the stack.
                    WinSet(BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.Monkey, Arena.MonkeyArena));
                    GameThread.Press(Keys.Enter);
                    GameThread.Frames(60);
                    Assert.IsType<GameLoadingScreen>(GameThread.Screens.GetScreens().Single());

                    // A leaves the end story, and the main menu must then appear.
                    GameThread.Press(Keys.A);
                    Until(() => Shows<MainMenuScreen>());
                }
                finally
                {
                    // With null, no save folder is touched; only trial mode and saving are reset.
                    Restore(null);
                }
            });
        }

        [Fact]
        public void EachCharactersSpecialsFireTheirProjectiles()
        {
            GameThread.Run(() =>
            {
                List<string> fired = new List<string>();
                for (WELSALORCharacterType type = WELSALORCharacterType.Alien; type <= WELSALORCharacterType.NJDevil; type++)
                {
                    SpriteManager battle = BattleTests.LoadSinglePlayerGame(type, WELSALORCharacterType.Alien, Arena.AlienArena);
                    Player human = battle.playerManager.Players[0];
                    // The AI's move lock is reset to 2 before every frame, so the AI stays locked
                    // while the human fires.
                    Action holdAI = () => battle.playerManager.Players[1].PlayerAnimation.PlayerState.MoveLock.SetLock(2);
                    // B, Y and R fire the first, second and third specials, in the order of the
                    // expected names.
                    foreach (Keys key in new[] { Keys.B, Keys.Y, Keys.R })
                    {
                        // Full mana and an empty list make the first projectile in the list the
                        // one this key fired.
                        human.PlayerData.Mana = human.MaxMana;
                        human.ProjectileManager.ProjectileList.Clear();
                        GameThread.Press(key);
                        Until(() => human.ProjectileManager.ProjectileList.Any(), holdAI);
                        fired.Add(human.ProjectileManager.ProjectileList[0].GetType().Name);
                        // The test waits until the human's move lock is released before the next
                        // key is pressed.
                        Until(() => !human.PlayerAnimation.PlayerState.MoveLock.Locked, holdAI);
                    }
                }

                // Three names for each character, in enum order and then key order.
                Assert.Equal(new[] { "AlienLaser", "AlienSaturnDisk", "AlienSaucer", "CyborgFlameThrower", "CyborgRocket", "CyborgEarthShaker",
                    "ElfMagicArrow", "ElfLeaves", "ElfFirefly", "MageSpecial1Clone", "MageFireBall", "MageBats",
                    "MonkeyScream", "MonkeyTyphoon", "MonkeyWrath", "NinjaStar", "NinjaSoul", "NinjaFireworks",
                    "NJDevilBreath", "NJDevilStare", "NJDevilNails" }, fired);
            });
        }

        [Fact]
        public void MagesFireBallsHurtWithTheSecondSpecialsDamage()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Mage, WELSALORCharacterType.Alien, Arena.AlienArena);
                Player human = battle.playerManager.Players[0];
                Action holdAI = () => battle.playerManager.Players[1].PlayerAnimation.PlayerState.MoveLock.SetLock(2);
                human.PlayerData.Mana = human.MaxMana;
                GameThread.Press(Keys.Y);
                // Y fires the Mage's second special, and the fireball is taken from the human's
                // projectile list.
                Until(() => human.ProjectileManager.ProjectileList.OfType<MageFireBall>().Any(), holdAI);
                MageFireBall ball = human.ProjectileManager.ProjectileList.OfType<MageFireBall>().First();

                // it hurts once every 60 frames
                HashSet<int> damage = new HashSet<int>();
                // Seventy frames span more than one 60-frame period, so both values are seen: the
                // 0 between hits and the damage of a hit.
                for (int i = 0; i < 70; i++)
                {
                    holdAI();
                    GameThread.Frames(1);
                    damage.Add(ball.Damage);
                }
                // Only 0 and Special2Damage may appear, compared in ascending order.
                Assert.Equal(new[] { 0, human.PlayerData.Special2Damage }, damage.OrderBy(d => d));
            });
        }
    }
}
