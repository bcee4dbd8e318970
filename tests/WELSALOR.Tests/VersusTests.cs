/*
 * Runs two versus scenarios inside GameThread.Run. The first plays a best-of-three battle between
 * two teams and checks the battle screen's private end-of-game strings. The second checks that the
 * select screen keeps refusing to start until a valid pair of players is set. Both tests change
 * shared static state, GameProperties and the screen stack.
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
    /// Versus (J10, J11): the pads choose on VSSelectScreen, and the last team standing wins.
    /// </summary>
    public class VersusTests
    {
        /// <summary>
        /// Reads a private instance string field of the battle screen through reflection. If the
        /// name is misspelled, GetField returns null, so the call throws a NullReferenceException
        /// instead of failing an assert.
        /// </summary>
        internal static string Message(BattleScreen screen, string name)
        {
            return (string)typeof(BattleScreen).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        [Fact]
        public void VersusGameEndsWithTheLastTeamsMessageAndOffersAReplayAtTheSetsEnd()
        {
            GameThread.Run(() =>
            {
                // The previous set length is saved here and written back before the final
                // set-state asserts.
                BestOf bestOf = GameProperties.bestOf;
                GameProperties.bestOf = BestOf.Three;
                PlayerManager players = new PlayerManager();
                players.createAddPlayer(WELSALORCharacterType.Alien, PlayerIndex.One, WELSALORPlayerNumber.Player1, WELSALORTeam.BlueTeamOne, false);
                players.createAddPlayer(WELSALORCharacterType.Cyborg, PlayerIndex.Two, WELSALORPlayerNumber.Player2, WELSALORTeam.RedTeamTwo, false);
                GameLoadingScreen.LoadVSGame(GameThread.Screens, players, Arena.AlienArena);
                // as the select screen sets it, once the battle on screen has unloaded as its own kind
                GameProperties.gameType = GameType.Multiplayer;
                GameThread.Frames(3);
                BattleScreen screen = (BattleScreen)GameThread.Screens.GetScreens().Single();

                // Knocking out Player1 leaves only RedTeamTwo standing. With best of three, that
                // single win ends the game but not the set, so the state stays SetActive.
                players.Players[0].PlayerData.Health = 0;
                GameThread.Frames(2);
                Assert.Equal("Red Team Wins!", Message(screen, "gameOverMessage"));
                Assert.Equal(ActiveSetState.SetActive, GameProperties.setState);

                // Enter starts the next game, and a second knock-out gives Player2 its second win.
                // Two of three ends the set, which gives win counts 0 and 2 and turns the continue
                // text into Replay.
                GameThread.Press(Keys.Enter);
                players.Players[0].PlayerData.Health = 0;
                GameThread.Frames(2);
                GameProperties.bestOf = bestOf;

                Assert.Equal(ActiveSetState.SetOver, GameProperties.setState);
                Assert.Equal(new[] { 0, 2 }, players.Players.Select(p => p.WinCount));
                Assert.Equal("Replay", Message(screen, "continueMessage"));
            });
        }

        [Fact]
        public void StartIsRefusedWithOnePlayerOrAllOnOneTeam()
        {
            GameThread.Run(() =>
            {
                GameLoadingScreen.LoadMenuScreen(GameThread.Screens, new VSSelectScreen(true));
                GameThread.Frames(3);
                try
                {
                    // Going by the test's name, this first refused start is the one-player case.
                    // Single asserts both that exactly one screen is on the stack and that it is
                    // still the select screen.
                    GameThread.Press(Keys.A);
                    GameThread.Press(Keys.A);
                    GameThread.Press(Keys.Enter);
                    Assert.IsType<VSSelectScreen>(GameThread.Screens.GetScreens().Single());

                    // This second refused start is, by the test's name, the all-on-one-team case.
                    GameThread.Press(Keys.F2);
                    GameThread.Press(Keys.A);
                    GameThread.Press(Keys.A);
                    GameThread.Press(Keys.Left);
                    GameThread.Press(Keys.Enter);
                    Assert.IsType<VSSelectScreen>(GameThread.Screens.GetScreens().Single());

                    // After this last change the start goes through. The finally block presses F1
                    // even when an assert inside the try fails.
                    GameThread.Press(Keys.Right);
                    GameThread.Press(Keys.Enter);
                    GameThread.Frames(3);
                }
                finally
                {
                    GameThread.Press(Keys.F1);
                }
                // The started battle must hold exactly two players, in order on BlueTeamOne and
                // RedTeamTwo.
                Assert.Equal(new[] { WELSALORTeam.BlueTeamOne, WELSALORTeam.RedTeamTwo }, GameThread.Battle.playerManager.Players.Select(p => p.Team));
            });
        }
    }
}
