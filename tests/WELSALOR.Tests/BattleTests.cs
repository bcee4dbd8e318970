/*
 * Drives whole battles on the shared game thread. A helper sets the game type and asks the loading
 * screen for a single player battle: a human on pad One for the blue team against an AI for the
 * red team. It then runs three frames and returns the SpriteManager component the game holds. The
 * tests check what was loaded, and one rule the battle applies on the next frame.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// Battles loaded as the select screens load them, run frame by frame by the game.
    /// </summary>
    public class BattleTests
    {
        /// <summary>
        /// Loads a single player battle through the loading screen, as SingleSelectScreen does.
        /// </summary>
        internal static SpriteManager LoadSinglePlayerGame(WELSALORCharacterType human, WELSALORCharacterType ai, Arena arena)
        {
            // GameProperties is static and other tests change gameType, so it is set again before
            // every load.
            GameProperties.gameType = GameType.SinglePlayer;
            GameLoadingScreen.LoadSinglePlayerGame(GameThread.Screens, human, ai, WELSALORTeam.BlueTeamOne,
                WELSALORTeam.RedTeamTwo, PlayerIndex.One, arena);
            // The test relies on three frames being enough for the battle to take over.
            // GameThread.Battle throws unless exactly one SpriteManager is among the game's
            // components.
            GameThread.Frames(3);
            return GameThread.Battle;
        }

        [Fact]
        public void SinglePlayerGameLoadsABattleOfTheHumanAndTheAIOnTheArena()
        {
            GameThread.Run(() =>
            {
                SpriteManager battle = LoadSinglePlayerGame(WELSALORCharacterType.Ninja, WELSALORCharacterType.Mage, Arena.MageArena);

                // Single also checks that no loading or menu screen is left beside the battle.
                Assert.IsType<BattleScreen>(GameThread.Screens.GetScreens().Single());
                Assert.Equal(Arena.MageArena, battle.battleMap.arena);
                // Players keep the order they were passed in: index 0 is the human and index 1 the
                // AI.
                Assert.Equal(new[] { WELSALORCharacterType.Ninja, WELSALORCharacterType.Mage }, battle.playerManager.Players.Select(p => p.Type));
                Assert.Equal(new[] { false, true }, battle.playerManager.Players.Select(p => p.IsAI));
            });
        }

        [Fact]
        public void PlayerAtHealthZeroIsDeadAndKnockedDown()
        {
            GameThread.Run(() =>
            {
                Player human = LoadSinglePlayerGame(WELSALORCharacterType.Elf, WELSALORCharacterType.Alien, Arena.AlienArena).playerManager.Players[0];
                // Health is set straight to zero without any hit, so the game's own update must
                // notice it within one frame.
                human.PlayerData.Health = 0;
                GameThread.Frames(1);

                Assert.Equal(ActiveState.Dead, human.ActiveState);
                Assert.Equal(MoveState.KnockDown, human.PlayerAnimation.PlayerState.MoveState);
            });
        }
    }
}
