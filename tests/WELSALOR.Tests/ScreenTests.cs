/*
 * Exercises ScreenManager, MenuScreen and the title screen's elf sprite directly, without loading
 * a battle. TestScreen counts its HandleInput calls and sets its popup flag and transition-off
 * time, so the stack test can see which screens are covered, hidden and given input after each
 * Update. The menu test feeds one frame of keys at a time through Press and calls HandleInput
 * itself. The elf test steps the animation with a fixed value and counts the distinct frame
 * rectangles.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// The screen stack and the menus, driven as the game drives them.
    /// </summary>
    public class ScreenTests
    {
        class TestScreen : GameScreen
        {
            /// <summary>
            /// Counts HandleInput calls; the stack test uses it to see which screen the manager
            /// gave input to in each Update.
            /// </summary>
            public int Inputs;

            public TestScreen(bool popup, double offSeconds)
            {
                IsPopup = popup;
                // A nonzero off time is what makes an exiting screen take time to leave the stack.
                TransitionOffTime = TimeSpan.FromSeconds(offSeconds);
            }

            public override void HandleInput()
            {
                Inputs++;
            }
        }

        class TestMenu : MenuScreen
        {
            public List<MenuEntry> Entries
            {
                get { return MenuEntries; }
            }
        }

        /// <summary>
        /// Every Update is told that one second has passed, which is longer than the 0.5 second off
        /// time given to top.
        /// </summary>
        static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1));

        /// <summary>
        /// Holds the keys down for one frame, as SDL would report them.
        /// </summary>
        static void Press(params Keys[] keys)
        {
            // SetKeys is not public and is reached by reflection, and InputManager.Update then
            // reads the new keys, so each Press is one frame of input.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(keys) });
            InputManager.Update();
        }

        [Fact]
        public void ScreensAreCoveredUncoveredAndRemovedAsGameScreenExpects()
        {
            GameThread.Run(() =>
            {
                // A new manager, separate from the game's own stack, so only these three screens
                // are on it.
                ScreenManager manager = new ScreenManager(GameThread.Game);
                TestScreen bottom = new TestScreen(false, 0);
                TestScreen popup = new TestScreen(true, 0);
                TestScreen top = new TestScreen(false, 0.5);

                manager.AddScreen(bottom);
                manager.AddScreen(popup);
                // After one Update, only the topmost screen gets input. The bottom screen stays
                // Active, because a popup does not cover it, but IsActive is false for it.
                manager.Update(Frame);
                Assert.Equal(ScreenState.Active, bottom.ScreenState);
                Assert.True(popup.IsActive && !bottom.IsActive);
                Assert.Equal(new[] { 0, 1 }, new[] { bottom.Inputs, popup.Inputs });

                manager.AddScreen(top);
                manager.Update(Frame);
                // A screen that is not a popup hides every screen under it, the popup included.
                Assert.Equal(ScreenState.Hidden, popup.ScreenState);
                Assert.Equal(ScreenState.Hidden, bottom.ScreenState);
                // Only top gets input now, so it counts 1 and the other two are unchanged.
                Assert.Equal(new[] { 0, 1, 1 }, new[] { bottom.Inputs, popup.Inputs, top.Inputs });

                top.ExitScreen();
                // With a 0.5 second off time and a one second Frame, a single Update is enough for
                // top to finish leaving.
                manager.Update(Frame);
                // The exited screen is gone and the other two keep their order, bottom first.
                Assert.Equal(new GameScreen[] { bottom, popup }, manager.GetScreens());
                Assert.Equal(ScreenState.Active, popup.ScreenState);
                Assert.Equal(ScreenState.Active, bottom.ScreenState);
                // The popup is on top again and takes input, going from 1 to 2.
                Assert.Equal(new[] { 0, 2, 1 }, new[] { bottom.Inputs, popup.Inputs, top.Inputs });
            });
        }

        [Fact]
        public void MenuCursorWrapsAndOkRaisesTheEntrysSelected()
        {
            // Not run on the game thread: the menu gets its input only from Press and from its own
            // HandleInput.
            TestMenu menu = new TestMenu();
            List<object> selected = new List<object>();
            for (int i = 0; i < 3; i++)
            {
                MenuEntry entry = new MenuEntry("Entry " + i);
                entry.Selected += (sender, e) => selected.Add(sender);
                menu.Entries.Add(entry);
            }

            // The Keys.None frames let go of every key, so each key that follows is a new press.
            // From entry 0, Up wraps to entry 2 and A selects it; Down then wraps back to 0 and A
            // selects that.
            foreach (Keys key in new[] { Keys.None, Keys.Up, Keys.A, Keys.Down, Keys.A, Keys.None })
            {
                Press(key);
                menu.HandleInput();
            }

            // The sender of each Selected event is the entry itself, in the order chosen: 2, then
            // 0.
            Assert.Equal(new object[] { menu.Entries[2], menu.Entries[0] }, selected);
        }

        [Fact]
        public void TitleElfCastsThenRunsOffThroughItsFourFrames()
        {
            ElfLoadingSprite elf = new ElfLoadingSprite();
            // The cast is started, and the same value, 151, is passed on every update until the
            // cast reports its last frame.
            elf.changeToCast();
            while (!elf.isLastFrameCast())
                elf.UpdateElfFrame(151);
            // From here the elf runs off, and only its run frames are sampled.
            elf.runOffscreen();

            HashSet<int> frames = new HashSet<int>();
            // Eight updates of a four-frame run show each frame twice, so exactly 4 distinct X
            // values of the display rectangle must appear.
            for (int i = 0; i < 8; i++)
            {
                elf.UpdateElfFrame(151);
                frames.Add(elf.getElfDisplayRect().X);
            }
            Assert.Equal(4, frames.Count);
        }
    }
}
