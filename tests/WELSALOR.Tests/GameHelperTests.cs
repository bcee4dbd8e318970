/*
 * Tests GameHelper's rules without the game thread. They cover the order of opponents on the
 * ladder, which menu entries a save slot unlocks, how many wins decide a best-of set, and how
 * slash scores are kept. The unlock test uses fresh selectors, whose entries the helpers set in
 * place, from null for a new game or from a slot.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace welsalor.Tests
{
    /// <summary>
    /// The rules GameHelper holds for the ladder, the unlocks, the sets and the slash scores.
    /// </summary>
    public class GameHelperTests
    {
        [Fact]
        public void LadderEndsWithTheMonkey()
        {
            WELSALORCharacterType opponent = WELSALORCharacterType.Alien;
            List<WELSALORCharacterType> ladder = new List<WELSALORCharacterType> { opponent };
            // The cap of ten ends the loop even if the Monkey never comes.
            while (opponent != WELSALORCharacterType.Monkey && ladder.Count < 10)
                ladder.Add(opponent = GameHelper.nextOpponent(opponent));

            Assert.Equal(new[] { WELSALORCharacterType.Alien, WELSALORCharacterType.Cyborg, WELSALORCharacterType.Elf,
                WELSALORCharacterType.Mage, WELSALORCharacterType.Ninja, WELSALORCharacterType.NJDevil, WELSALORCharacterType.Monkey }, ladder);
        }

        [Fact]
        public void DefeatsUnlockTheNextOpponentAndTheHiddenCharacters()
        {
            CharacterSelector characters = new CharacterSelector();
            OpponentSelector opponents = new OpponentSelector(Vector2.Zero);

            GameHelper.updateCharMenuEntries(null, characters.CharMenuEntries);
            GameHelper.updateOpponentMenuEntries(null, opponents.OpponentMenuEntries);
            // With no slot, the fifth and seventh character entries stay locked, and only the
            // first opponent is open.
            Assert.Equal(new[] { true, true, true, true, false, true, false }, characters.CharMenuEntries.ConvertAll(e => e.Unlocked));
            Assert.Equal(new[] { true, false, false, false, false, false, false }, opponents.OpponentMenuEntries.ConvertAll(e => e.Unlocked));

            // Null starts a new slot; each call adds the defeat of the named character.
            SaveGameSlot slot = GameHelper.updateSaveGameSlot(null, WELSALORCharacterType.Alien);
            slot = GameHelper.updateSaveGameSlot(slot, WELSALORCharacterType.Ninja);
            slot = GameHelper.updateSaveGameSlot(slot, WELSALORCharacterType.NJDevil);
            GameHelper.updateCharMenuEntries(slot, characters.CharMenuEntries);
            GameHelper.updateOpponentMenuEntries(slot, opponents.OpponentMenuEntries);
            // After these three defeats the seventh character opens, and the opponents in places
            // 2, 5 and 7 join the first.
            Assert.Equal(new[] { true, true, true, true, false, true, true }, characters.CharMenuEntries.ConvertAll(e => e.Unlocked));
            Assert.Equal(new[] { true, true, false, false, true, false, true }, opponents.OpponentMenuEntries.ConvertAll(e => e.Unlocked));
        }

        [Fact]
        public void BestOfNIsWonAtHalfTheRoundsRoundedUp()
        {
            Assert.Equal(2, GameHelper.winOrLossNumber(BestOf.Three));
            Assert.Equal(4, GameHelper.winOrLossNumber(BestOf.Seven));
            // Best of 23 needs 12 wins, which is 23 / 2 rounded up.
            Assert.Equal(12, GameHelper.winOrLossNumber(BestOf.TwentyThree));
        }

        [Fact]
        public void SlashScoresKeepTheTenBestHighestFirst()
        {
            SaveGameSlot slot = new SaveGameSlot();
            slot.scores = new List<SlashScoreEntry>();
            Player player = new Player();
            // Eleven scores from 10 to 110 go into an empty list. Only ten are kept, so 10 drops
            // out.
            for (int score = 10; score <= 110; score += 10)
                GameHelper.checkAndUpdateSlashScore(slot, new SlashScoreEntry("P", score), player);

            // The flag is cleared so the next two calls show which one sets it. 5 is below the
            // lowest kept score (20) and does not set it; 55 does, and pushes 20 out.
            player.PlayerStatData.NewHighScore = false;
            GameHelper.checkAndUpdateSlashScore(slot, new SlashScoreEntry("Low", 5), player);
            Assert.False(player.PlayerStatData.NewHighScore);
            GameHelper.checkAndUpdateSlashScore(slot, new SlashScoreEntry("Mid", 55), player);
            Assert.True(player.PlayerStatData.NewHighScore);

            Assert.Equal(new[] { 110, 100, 90, 80, 70, 60, 55, 50, 40, 30 }, slot.scores.ConvertAll(e => e.score));
        }
    }
}
