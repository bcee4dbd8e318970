/*
 * Drives a loaded battle through the pause menu by pressing keys on the game thread, and checks
 * which screen is on top after each step. The first test pauses the battle, checks that walking
 * stops, opens the controls page and closes it, then resumes and checks that walking works again.
 * The second quits a versus battle through a message box and expects only the main menu to remain,
 * with no SpriteManager component left. TopScreen treats the last screen in the manager's list as
 * the one on top. Walk measures movement by setting the keyboard state through reflection and
 * stepping frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// Start in a battle (J13): the pause menu, the controls page and quitting, played with the keys of pad One.
    /// </summary>
    public class PauseTests
    {
        /// <summary>
        /// The screen added last is read as the top one; Last() throws if the manager holds no
        /// screens at all.
        /// </summary>
        static GameScreen TopScreen
        {
            get { return GameThread.Screens.GetScreens().Last(); }
        }

        /// <summary>
        /// Holds pad One's stick right for some frames and gives how far the player went.
        /// </summary>
        static float Walk(Player player)
        {
            // SetKeys is not public, so it is reached by reflection, and the key list is passed as
            // its one argument.
            MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
            // Only X is sampled, so a vertical movement would read as zero.
            float x = player.PlayerAnimation.PlayerPosition.X;
            setKeys.Invoke(null, new object[] { new List<Keys> { Keys.NumPad6 } });
            GameThread.Frames(10);
            // The empty list lets go of NumPad6 before the position is read.
            setKeys.Invoke(null, new object[] { new List<Keys>() });
            // One more frame lets the release take effect, so the result is the X gained while the
            // key was held, or 0 if the player stayed put.
            GameThread.Frames(1);
            return player.PlayerAnimation.PlayerPosition.X - x;
        }

        /// <summary>
        /// Enter pauses the battle, and Down then A picks the second entry, the controls page,
        /// which must be built for the human's character.
        /// </summary>
        [Fact]
        public void StartPausesTheBattleWithThePlayersControlsAndResumeGoesOn()
        {
            GameThread.Run(() =>
            {
                Player human = BattleTests.LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.Mage, Arena.MageArena).playerManager.Players[0];

                GameThread.Press(Keys.Enter);
                Assert.IsType<PauseMenuScreen>(TopScreen);
                // A distance of exactly 0 shows that the held key does not reach the player while
                // the pause menu is on top.
                Assert.Equal(0, Walk(human));

                GameThread.Press(Keys.Down, Keys.A);
                ControlHelperScreen controls = Assert.IsType<ControlHelperScreen>(TopScreen);
                // playerType is private and read by reflection; it must hold the human's Ninja,
                // not the AI's Mage.
                Assert.Equal(WELSALORCharacterType.Ninja, typeof(ControlHelperScreen).GetField("playerType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controls));
                GameThread.Press(Keys.A);
                // Fifteen frames let the closing controls page leave the stack before the pause
                // menu is checked again.
                GameThread.Frames(15);
                Assert.IsType<PauseMenuScreen>(TopScreen);

                // B is special 1 too: the player throws it as the battle goes on, and walks once it is thrown
                GameThread.Press(Keys.B);
                // The battle is on top again right after the press, with the pause menu gone.
                Assert.IsType<BattleScreen>(TopScreen);
                GameThread.Frames(30);
                // A positive distance shows the player takes input again.
                Assert.True(Walk(human) > 0);
            });
        }

        [Fact]
        public void QuitWithOkLeavesAVersusBattleForTheMainMenu()
        {
            GameThread.Run(() =>
            {
                // as a battle reached from the first main menu
                GameProperties.MainMenuLoaded = false;
                // Two players on pads One and Two are put on different teams, so the battle is one
                // against one.
                GameProperties.gameType = GameType.Multiplayer;
                PlayerManager players = new PlayerManager();
                players.createAddPlayer(WELSALORCharacterType.Alien, PlayerIndex.One, WELSALORPlayerNumber.Player1, WELSALORTeam.BlueTeamOne, false);
                players.createAddPlayer(WELSALORCharacterType.Cyborg, PlayerIndex.Two, WELSALORPlayerNumber.Player2, WELSALORTeam.RedTeamTwo, false);
                GameLoadingScreen.LoadVSGame(GameThread.Screens, players, Arena.CyborgArena);
                // Three frames let loading hand over to the battle before any key is pressed.
                GameThread.Frames(3);

                // Enter pauses the battle, and Up then A choose the quit entry, which opens a
                // MessageBoxScreen. B closes the box and returns to the pause menu.
                GameThread.Press(Keys.Enter, Keys.Up, Keys.A);
                Assert.IsType<MessageBoxScreen>(TopScreen);
                GameThread.Press(Keys.B);
                GameThread.Frames(15);
                Assert.IsType<PauseMenuScreen>(TopScreen);

                // The first A opens the box again from the same entry, and the second A confirms
                // it.
                GameThread.Press(Keys.A, Keys.A);
                GameThread.Frames(15);
                // Single() fails unless the main menu is the only screen left, so the battle, the
                // pause menu and the box must all be gone.
                Assert.IsType<MainMenuScreen>(GameThread.Screens.GetScreens().Single());
                // No SpriteManager may remain among the game's components after quitting.
                Assert.Empty(GameThread.Game.Components.OfType<SpriteManager>());
            });
        }
    }
}
