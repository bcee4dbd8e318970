using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// Helper functions shared by the game's classes.
    /// </summary>
    public static class GameHelper
    {
        #region Team Colors
        /// <summary>
        /// The team's name in texture names: Blue, Red, Green or Yellow
        /// </summary>
        public static string getColorString(WELSALORTeam team)
        {
            // None and Slayer fall through to Blue.
            switch (team)
            {
                case WELSALORTeam.RedTeamTwo:
                    return "Red";
                case WELSALORTeam.GreenTeamThree:
                    return "Green";
                case WELSALORTeam.YellowTeamFour:
                    return "Yellow";
                default:
                    return "Blue";
            }
        }

        /// <summary>
        /// The team's shade: tints the sprites that have no team sheets and the team's stats
        /// </summary>
        public static Color getDrawColor(WELSALORTeam team)
        {
            switch (team)
            {
                case WELSALORTeam.BlueTeamOne:
                    return GameProperties.BlueShade;
                case WELSALORTeam.RedTeamTwo:
                    return GameProperties.RedShade;
                case WELSALORTeam.GreenTeamThree:
                    return GameProperties.GreenShade;
                case WELSALORTeam.YellowTeamFour:
                    return GameProperties.YellowShade;
                // None and Slayer are drawn untinted.
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// The team's color for its slash score
        /// </summary>
        public static Color getScoreDrawColor(WELSALORTeam team)
        {
            // This relies on the four teams being the first enum values. TeamColor needs at least
            // four entries.
            if (team <= WELSALORTeam.YellowTeamFour)
                return GameProperties.TeamColor[(int)team];
            return Color.White;
        }
        #endregion

        #region Time
        /// <summary>
        /// The seconds of a m:ss clock, two digits: the callers write the minutes before them
        /// </summary>
        public static string getFormattedSeconds(int seconds)
        {
            // "00" pads to two digits, so 5 gives "05". 75 stays "75" and -5 gives "-05".
            return seconds.ToString("00");
        }
        #endregion

        #region Rounds
        /// <summary>
        /// The rounds won (or lost) that end a set: best of N is won at (N+1)/2
        /// </summary>
        public static int winOrLossNumber(BestOf bestOf)
        {
            // Five is 1, so 5 rounds, and the set is won at 3. TwentyThree is 10, so 23 rounds,
            // won at 12.
            int rounds = 2 * (int)bestOf + 3;
            return (rounds + 1) / 2;
        }
        #endregion

        #region Ladder and Unlocks
        /// <summary>
        /// The single player ladder: the Monkey is the last opponent
        /// </summary>
        private static WELSALORCharacterType[] ladder =
        {
            WELSALORCharacterType.Alien, WELSALORCharacterType.Cyborg, WELSALORCharacterType.Elf,
            WELSALORCharacterType.Mage, WELSALORCharacterType.Ninja, WELSALORCharacterType.NJDevil,
            WELSALORCharacterType.Monkey
        };

        /// <summary>
        /// The opponent after this one on the ladder
        /// </summary>
        public static WELSALORCharacterType nextOpponent(WELSALORCharacterType opponent)
        {
            // Every character type is on the ladder, so index is never -1. The Monkey, last on the
            // ladder, returns itself.
            int index = Array.IndexOf(ladder, opponent);
            return ladder[Math.Min(index + 1, ladder.Length - 1)];
        }

        /// <summary>
        /// The slot's mark for a defeated opponent
        /// </summary>
        private static ref bool defeated(SaveGameSlot slot, WELSALORCharacterType type)
        {
            // Returned by ref so callers can both read and set the flag. Types not listed map to
            // alien_defeated.
            switch (type)
            {
                case WELSALORCharacterType.Cyborg:
                    return ref slot.cyborg_defeated;
                case WELSALORCharacterType.Elf:
                    return ref slot.elf_defeated;
                case WELSALORCharacterType.Mage:
                    return ref slot.mage_defeated;
                case WELSALORCharacterType.Monkey:
                    return ref slot.monkey_defeated;
                case WELSALORCharacterType.Ninja:
                    return ref slot.ninja_defeated;
                case WELSALORCharacterType.NJDevil:
                    return ref slot.njdevil_defeated;
                default:
                    return ref slot.alien_defeated;
            }
        }

        /// <summary>
        /// Alien, Cyborg, Elf, Mage and Ninja are playable from the start,
        /// NJDevil and the Monkey once defeated. The slot is null while saving is off.
        /// </summary>
        public static void updateCharMenuEntries(SaveGameSlot slot, List<CharMenuEntry> entries)
        {
            foreach (CharMenuEntry entry in entries)
            {
                // With no slot, only the five base characters are unlocked.
                entry.Unlocked = (entry.CharType != WELSALORCharacterType.NJDevil && entry.CharType != WELSALORCharacterType.Monkey)
                    || (slot != null && defeated(slot, entry.CharType));
            }
        }

        /// <summary>
        /// An opponent and its arena are open when it is the first of the ladder
        /// or the one before it is defeated
        /// </summary>
        public static void updateOpponentMenuEntries(SaveGameSlot slot, List<OpponentMenuEntry> entries)
        {
            foreach (OpponentMenuEntry entry in entries)
            {
                // Each entry must name a ladder type. Checking index == 0 first keeps ladder[index
                // - 1] from being read at -1.
                int index = Array.IndexOf(ladder, (WELSALORCharacterType)entry.CharType);
                entry.Unlocked = index == 0 || (slot != null && defeated(slot, ladder[index - 1]));
            }
        }

        /// <summary>
        /// Marks the opponent defeated, in a new slot when there is none (saving off)
        /// </summary>
        public static SaveGameSlot updateSaveGameSlot(SaveGameSlot slot, WELSALORCharacterType opponent)
        {
            // A new slot gets an empty score list so the score check can use it. The caller must
            // keep the returned slot.
            if (slot == null)
            {
                slot = new SaveGameSlot();
                slot.scores = new List<SlashScoreEntry>();
            }
            defeated(slot, opponent) = true;
            return slot;
        }
        #endregion

        #region Slash Scores
        /// <summary>
        /// Keeps the ten best slash scores, highest first; a score that makes
        /// the list is the player's new high score
        /// </summary>
        public static void checkAndUpdateSlashScore(SaveGameSlot slot, SlashScoreEntry entry, Player player)
        {
            int place = 0;
            // Equal scores stay ahead of the new one. Scores 90, 80, 80 and a new 80 give place 3,
            // and a tie with the tenth never enters.
            while (place < slot.scores.Count && slot.scores[place].score >= entry.score)
                place++;

            if (place < 10)
            {
                slot.scores.Insert(place, entry);
                // The list is capped at ten entries. NewHighScore is only ever set here, never
                // cleared.
                if (slot.scores.Count > 10)
                    slot.scores.RemoveAt(10);
                player.PlayerStatData.NewHighScore = true;
            }
        }
        #endregion

        #region Draw Order
        /// <summary>
        /// Everything SpriteManager draws in a battle, in drawing order: shadows
        /// first, then players (with their defenses and stun stars) and projectiles,
        /// those further down the map later. Places each on the screen from its map
        /// position and the camera (the map's offset).
        /// </summary>
        public static List<DrawableObject> setDrawOrder(PlayerManager playerManager, BattleMap battleMap)
        {
            List<DrawableObject> drawList = new List<DrawableObject>();

            foreach (Player p in playerManager.Players)
            {
                PlayerAnimation animation = p.PlayerAnimation;
                // Screen position is map position plus the camera offset. It is written back so
                // later drawing can use it.
                animation.ScreenPosition = animation.PlayerPosition + battleMap.Offset;
                p.Defense.ScreenPosition = p.Defense.Position + battleMap.Offset;
                // Depth is taken at the feet. A foot at 300 on a 600 px map gives 0.45, and lower
                // feet give less depth, so they are drawn later.
                float depth = getDrawDepth(animation.ScreenPosition.Y + animation.FootPosition.Y, battleMap.MapHeight);

                // Shadows get depth 1, above any 0.9-based depth, so they are drawn before
                // everything else.
                if (animation.hasCustomShadow && animation.ShadowTexture != null)
                    drawList.Add(newDrawableObject(DrawType.Shadow, p, animation.ShadowTexture,
                        animation.ScreenPosition + animation.ShadowPositionOffset, animation.ShadowDisplayRect, Color.White, 1));

                DrawableObject player = newDrawableObject(DrawType.Player, p, animation.CurrentFrame,
                    animation.ScreenPosition, animation.DisplayRect, animation.OpacityColor, depth);
                player.Effect = animation.HitEffect;
                player.Scale = animation.Scale;
                drawList.Add(player);

                // The defense shares the player's depth. Being added after the player, it is drawn
                // over it.
                if (p.Defense.Active && p.Defense.DefenseTexture != null)
                {
                    DrawableObject defense = newDrawableObject(DrawType.Defense, p, p.Defense.DefenseTexture,
                        p.Defense.ScreenPosition, p.Defense.DisplayRect, p.Defense.OpacityColor, depth);
                    defense.Effect = animation.DefenseEffect;
                    defense.Rotation = p.Defense.Rotation;
                    defense.Origin = p.Defense.Origin;
                    drawList.Add(defense);
                }

                if (p.PlayerControl.IsStunned && animation.StunnedTexture != null)
                    drawList.Add(newDrawableObject(DrawType.Projectile, p, animation.StunnedTexture,
                        animation.StunnedPosition, animation.StunnedRect, Color.White, depth));

                foreach (Projectile projectile in p.ProjectileManager.ProjectileList)
                {
                    // Inactive projectiles still get their screen position updated; only their
                    // drawing is skipped.
                    projectile.ScreenPosition = projectile.CurrentPosition + battleMap.Offset;
                    if (!projectile.IsActive)
                        continue;
                    DrawableObject shot = newDrawableObject(DrawType.Projectile, projectile, projectile.ProjectileTexture,
                        projectile.ScreenPosition, projectile.DisplayRect, projectile.OpacityColor, projectile.getDrawOrder(battleMap.MapHeight));
                    shot.Rotation = projectile.Rotation;
                    shot.Origin = projectile.Origin;
                    shot.Scale = projectile.Scale;
                    drawList.Add(shot);
                }
            }

            // the deepest first; the sort is stable, so a player stays before its defense
            return drawList.OrderByDescending(d => d.Z_Index).ToList();
        }

        /// <summary>
        /// The depth of a point of the map, as Projectile.getDrawOrder gives it
        /// </summary>
        private static float getDrawDepth(float screenY, int battleMapHeight)
        {
            // Points from the top to the bottom of the map give depths from 0.9 down to 0.
            return 0.9f * (1 - Math.Abs(screenY / battleMapHeight));
        }

        private static DrawableObject newDrawableObject(DrawType type, object objectRef, Texture2D texture,
            Vector2 position, Rectangle displayRect, Color color, float depth)
        {
            DrawableObject drawable = new DrawableObject();
            drawable.DrawType = type;
            drawable.ObjectRef = objectRef;
            drawable.Texture = texture;
            drawable.Position = position;
            drawable.DisplayRect = displayRect;
            drawable.Color = color;
            drawable.Z_Index = depth;
            return drawable;
        }
        #endregion
    }
}
