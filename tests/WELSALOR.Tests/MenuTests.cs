/*
 * Plays the main menu from the keyboard on the game thread. The keyboard holds pad One, so A, B, Y
 * and the arrow keys act as that pad's buttons and D-pad. MainMenu puts a fresh main menu on
 * screen through the loading screen and waits for it to appear. Each test then presses keys a
 * frame at a time and reads the screens, the static GameProperties, and private fields through
 * reflection. The saving test points the save folder at a temporary directory, and hands the
 * keyboard to pad Two to reach a pad with no profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// The main menu, its options and enabling saving (J2-J4), played with the keys of pad One.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Shows a main menu loaded as the title screen's first one is, once the screens before it are gone.
        /// </summary>
        static MainMenuScreen MainMenu()
        {
            GameProperties.MainMenuLoaded = false;
            MainMenuScreen menu = new MainMenuScreen();
            GameLoadingScreen.LoadMenuScreen(GameThread.Screens, menu);
            // Waits for however many frames the loading screen takes to show the menu, then runs
            // one more frame before any key is pressed.
            while (!GameThread.Screens.GetScreens().Contains(menu))
                GameThread.Frames(1);
            GameThread.Frames(1);
            return menu;
        }

        [Fact]
        public void MainMenuEntriesOpenTheirScreensAndExitExits()
        {
            GameThread.Run(() =>
            {
                Type[] opened = { typeof(SingleSelectScreen), typeof(VSSelectScreen), typeof(SlayerSelectScreen) };
                for (int i = 0; i < opened.Length; i++)
                {
                    MainMenu();
                    // Entry i is reached with i presses of Down from the top, then A: 0 opens
                    // SingleSelectScreen, 1 VSSelectScreen and 2 SlayerSelectScreen.
                    GameThread.Press(Enumerable.Repeat(Keys.Down, i).Append(Keys.A).ToArray());
                    // Two more frames let the chosen screen replace the menu, which must then be
                    // the only screen.
                    GameThread.Frames(2);
                    Assert.IsType(opened[i], GameThread.Screens.GetScreens().Single());
                }

                MainMenuScreen menu = MainMenu();
                // Two presses of Up from the first entry reach Options, so the cursor wraps past
                // the top.
                GameThread.Press(Keys.Up, Keys.Up, Keys.A);
                Assert.Equal(MainMenuState.Options, menu.state);

                bool exiting = false;
                // Cancelling the Exiting event records the exit without closing the one shared
                // game that later tests still need.
                EventHandler<ExitingEventArgs> cancel = (sender, e) => { exiting = true; e.Cancel = true; };
                GameThread.Game.Exiting += cancel;
                // B leaves Options, Down moves to the entry below it, and A on that entry starts
                // the exit.
                GameThread.Press(Keys.B, Keys.Down, Keys.A);
                GameThread.Game.Exiting -= cancel;
                Assert.True(exiting);
            });
        }

        [Fact]
        public void EachOptionChangesItsGamePropertyAndWraps()
        {
            GameThread.Run(() =>
            {
                MainMenuScreen menu = MainMenu();
                GameThread.Press(Keys.Up, Keys.Up, Keys.A);
                Assert.Equal(MainMenuState.Options, menu.state);
                int timeLimit = (int)GameProperties.timeLimit;
                // Twelve presses run through all twelve time limits and back to the start, counted
                // modulo 12: from 11, one press gives 0.
                for (int i = 1; i <= 12; i++)
                {
                    GameThread.Press(Keys.A);
                    Assert.Equal((TimeLimit)((timeLimit + i) % 12), GameProperties.timeLimit);
                    // timedGame follows the limit and is false only at None.
                    Assert.Equal(GameProperties.timeLimit != TimeLimit.None, GameProperties.timedGame);
                }

                GameThread.Press(Keys.Down);
                int bestOf = (int)GameProperties.bestOf;
                // Eleven presses cycle BestOf once in the same way, modulo 11.
                for (int i = 1; i <= 11; i++)
                {
                    GameThread.Press(Keys.A);
                    Assert.Equal((BestOf)((bestOf + i) % 11), GameProperties.bestOf);
                }

                bool soundFX = GameProperties.soundFX;
                // Down reaches sound effects; two presses of A toggle the setting and then restore
                // it.
                GameThread.Press(Keys.Down, Keys.A);
                Assert.Equal(!soundFX, GameProperties.soundFX);
                GameThread.Press(Keys.A);
                Assert.Equal(soundFX, GameProperties.soundFX);

                // The music instance is a private static of AudioManager. It is read through
                // reflection to check that the toggle pauses and resumes playback, not just the
                // flag.
                FieldInfo music = typeof(AudioManager).GetField("music", BindingFlags.NonPublic | BindingFlags.Static);
                GameThread.Press(Keys.Down, Keys.A);
                Assert.False(GameProperties.music);
                Assert.Equal(SoundState.Paused, ((SoundEffectInstance)music.GetValue(null)).State);
                GameThread.Press(Keys.A);
                Assert.True(GameProperties.music);
                Assert.Equal(SoundState.Playing, ((SoundEffectInstance)music.GetValue(null)).State);

                // Down and then A opens the ScoresCredits state; each B steps back one level.
                GameThread.Press(Keys.Down, Keys.A);
                Assert.Equal(MainMenuState.ScoresCredits, menu.state);
                GameThread.Press(Keys.B);
                Assert.Equal(MainMenuState.Options, menu.state);
                GameThread.Press(Keys.B);
                Assert.Equal(MainMenuState.Main, menu.state);
            });
        }

        [Fact]
        public void EnablingSavingLoadsTheSlotAndAPadWithNoProfileIsToldToSignIn()
        {
            // StorageDevice reads WELSALOR_SAVE_DIR when it is constructed. Setting it first to a
            // unique temporary folder keeps this test's saves apart from the user's and from other
            // runs.
            string saveDir = Path.Combine(Path.GetTempPath(), "welsalor-menu-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", saveDir);
            try
            {
                GameThread.Run(() =>
                {
                    // A slot holding one known score is saved first, so the slot that Y loads
                    // later can be told apart from a new one by that score.
                    SaveGameSlot slot = SaveGameManager.LoadOrCreateNewSaveGame(new StorageDevice()).saveGameSlot;
                    slot.scores.Add(new SlashScoreEntry("Guest", 140));
                    SaveGameManager.SaveGame(slot, null);

                    MainMenu();
                    // Y on the main menu enables saving for pad One, which has the local profile.
                    GameThread.Press(Keys.Y);
                    Assert.True(GameProperties.IsSavingGame);
                    Assert.Equal(140, Assert.Single(GameProperties.SaveGameSlot.scores).score);

                    GameProperties.IsSavingGame = false;
                    // Control passes to pad Two. F2 hands the keyboard to pad Two, Y asks to save
                    // there, and F1 hands the keyboard back.
                    InputManager.setControllingPlayer(PlayerIndex.Two);
                    GameThread.Press(Keys.F2, Keys.Y, Keys.F1);
                    // Control returns to pad One, and pad Two's keyboardHeld entry is cleared
                    // through reflection; otherwise GamePad would keep pad Two connected for every
                    // later test.
                    InputManager.setControllingPlayer(PlayerIndex.One);
                    ((bool[])typeof(GamePad).GetField("keyboardHeld", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[1] = false;

                    Assert.False(GameProperties.IsSavingGame);
                    // The message box is the last screen. Its line breaks become spaces so the
                    // text can be compared as one line.
                    Assert.Equal("Cannot save or load. Please sign in a user profile.", typeof(MessageBoxScreen)
                        .GetField("message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Assert.IsType<MessageBoxScreen>(GameThread.Screens.GetScreens().Last())).ToString().Replace('\n', ' '));
                });
            }
            finally
            {
                // Runs even when the test fails, so the saving flag, the environment variable and
                // the temporary folder do not carry over into other tests.
                GameProperties.IsSavingGame = false;
                Environment.SetEnvironmentVariable("WELSALOR_SAVE_DIR", null);
                Directory.Delete(saveDir, true);
            }
        }
    }
}
