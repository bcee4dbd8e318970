using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// Contains the constants, global variables, and functions
    /// for the entire game.
    /// </summary>
    public static class GameProperties
    {
        /// <summary>
        /// The player index for the game in progress.
        /// </summary>
        public static PlayerIndex
            ControllingPlayerSession;

        /// <summary>
        /// An index number corresponding to a SaveGameSlot.
        /// </summary>
        private static int saveGameSlot = 0;

        /// <summary>
        /// Corresponds to the save game slot.
        /// </summary>
        public static SaveGameSlot SaveGameSlot;

        /// <summary>
        /// True only if the game is currently being saved.
        /// </summary>
        public static bool IsSavingGame = false;

        #region Game Properties
        /// <summary>
        /// Refers to the current game state
        /// </summary>
        public static ActiveGameState gameState;
        /// <summary>
        /// Refers to the current set state
        /// </summary>
        public static ActiveSetState setState;
        /// <summary>
        /// Refers to a selectable BestOf option
        /// </summary>
        public static int bestOfOptions = 11;
        /// <summary>
        /// Refers to the total amount of rounds to play to win a
        /// single game. 
        /// </summary>
        public static BestOf bestOf;
        /// <summary>
        /// Refers to a selectable Power Ups option
        /// </summary>
        public static int powerUpsOptions = 4;
        /// <summary>
        /// Determines whether power ups will be
        /// enabled and appear in-game
        /// </summary>
        public static PowerUps powerUps;
        /// <summary>
        /// Determines whether the game will be played
        /// on a timer
        /// </summary>
        public static bool timedGame = true;
        /// <summary>
        /// Determines whether sound effects will play
        /// </summary>
        public static bool soundFX = true;
        /// <summary>
        /// Determines whether music will play
        /// </summary>
        public static bool music = true;
        /// <summary>
        /// Refers to a selectable TimeLimit (seconds/match)
        /// option in a timed game
        /// </summary>
        public static int timeLimitOptions = 12;
        /// <summary>
        /// Refers to the total amount of time a single game
        /// will last before completion
        /// </summary>
        public static TimeLimit timeLimit = TimeLimit.Five;
        /// <summary>
        /// Refers to the total amount of seconds that will pass in
        /// a time game before completion
        /// </summary>
        public static int timeLimitSeconds;
        /// <summary>
        /// Refers to the possible game modes of a single game.
        /// </summary>
        public static GameType gameType;
        #endregion

        #region Main Menu Globals
        /// <summary>
        /// Contains the fireflys of the menu.
        /// </summary>
        public static FireflyMenuSprite[] Fireflys;

        /// <summary>
        /// Indicates whether or not the main menu has been 
        /// loaded.
        /// </summary>
        public static bool MainMenuLoaded = false;
        #endregion

        #region Loading Screen Globals
        /// <summary>
        /// The loading screen for the game.
        /// </summary>
        public static GameLoadingScreen gameLoadingScreen;
        #endregion

        #region Coloration
        /// <summary>
        /// The color of the shade at night.
        /// </summary>
        public static Color NightShade = new Color(0, 0, 0, 127);

        /// <summary>
        /// Color corresponding to Team one (blue).
        /// </summary>
        public static Color BlueShade = new Color(212, 205, 255, 255);

        /// <summary>
        /// Color corresponding to Team two (green).
        /// </summary>
        public static Color GreenShade = new Color(212, 255, 205, 255);

        /// <summary>
        /// Color corresponding to Team three (red).
        /// </summary>
        public static Color RedShade = new Color(255, 205, 205, 255);

        /// <summary>
        /// Color corresponding to team four (yellow).
        /// </summary>
        public static Color YellowShade = new Color(255, 255, 205, 255);

        /// <summary>
        /// Used for color fades.
        /// </summary>
        public static Color HalfTransparentWhite = new Color(255, 255, 255, 127);

        /// <summary>
        /// The maximum alpha value to use when fading colors.
        /// </summary>
        public static byte MaxColorAlpha = 255;
        #endregion

        #region Levels
        /// <summary>
        /// Names of the normal game levels
        /// </summary>
        public static String[] ArenaNames =
        {
            "Control Room",
            "Apocalypto",
            "Magic Garden Express",
            "Stonehenge",
            "Flying Fortress",
            "Castle of the Ancients",
            "Pine Barrens"
        };
        /// <summary>
        /// Names of the slayer arenas
        /// </summary>
        public static String[] SlayerArenaNames =
        {
            "Moon",
            "Micro Chip",
            "Plains",
            "Dungeon",
            "Chess Board",
            "Desert",
            "Snow"
        };
        #endregion

        #region Player Properties
        /// <summary>
        /// Sets the starting dimensions of a character animation.
        /// </summary>
        private static Vector2 playerOneStartPos,
            playerTwoStartPos, playerThreeStartPos, playerFourStartPos;

        /// <summary>
        /// The starting direction of all players.
        /// </summary>
        private static Direction playerOneStartDir, playerTwoStartDir,
            playerThreeStartDir, playerFourStartDir;

        /// <summary>
        /// Positions of player status bars relative to the entire screen.
        /// </summary>
        private static Vector2 playerOneStatusPos, playerTwoStatusPos,
            playerThreeStatusPos, playerFourStatusPos;

        /// <summary>
        /// Contains the starting positions of player life bars
        /// relative to their status bars.
        /// </summary>
        public static Vector2 PlayerOneLifeBarPos,
            PlayerTwoLifeBarPos, PlayerThreeLifeBarPos,
            PlayerFourLifeBarPos;

        /// <summary>
        /// Contains the starting positions of player mana bars
        /// relative to their status bars.
        /// </summary>
        public static Vector2 PlayerOneManaBarPos,
            PlayerTwoManaBarPos, PlayerThreeManaBarPos,
            PlayerFourManaBarPos;

        /// <summary>
        /// Contains the starting positions of player defense bars
        /// relative to their status bars.
        /// </summary>
        public static Vector2 PlayerOneDefenseBarPos,
            PlayerTwoDefenseBarPos, PlayerThreeDefenseBarPos,
            PlayerFourDefenseBarPos;

        /// <summary>
        /// Contains the player circle positions.
        /// </summary>
        public static Vector2 PlayerOneCirclePos,
            PlayerTwoCirclePos, PlayerThreeCirclePos,
            PlayerFourCirclePos;

        /// <summary>
        /// Contains the face positions
        /// </summary>
        public static Vector2 AlienFacePos, CyborgFacePos,
            ElfFacePos, MageFacePos, NinjaFacePos,
            MonkeyFacePos, NJDevilFacePos;

        /// <summary>
        /// Positions of Player Win Mark indicators.
        /// </summary>
        public static Vector2[] PlayerOneWinMarkPos = new Vector2[12],
            PlayerTwoWinMarkPos = new Vector2[12],
            PlayerThreeWinMarkPos = new Vector2[12],
            PlayerFourWinMarkPos = new Vector2[12];

        /// <summary>
        /// Positions of player score text in the game.
        /// </summary>
        public static Vector2[] PlayerScorePos =
        {
            new Vector2(), new Vector2(), new Vector2(), new Vector2()
        },
            PlayerScoreBGPos =
            {
                new Vector2(), new Vector2(), new Vector2(), new Vector2()
            };

        /// <summary>
        /// Sets the colors for each team.
        /// </summary>
        private static Color TeamOneColor = Color.CornflowerBlue,
            TeamTwoColor = Color.MediumVioletRed,
            TeamThreeColor = Color.SeaGreen,
            TeamFourColor = Color.Yellow;
        #endregion

        #region End Story
        /// <summary>
        /// Contains the end story positions.
        /// </summary>
        public static Vector2 EndStoryPosition;

        /// <summary>
        /// Contains the string representing the end game story
        /// narrative
        /// </summary>
        public static string EndStory = "For thousands of years, " +
            "the Monkey's power could not \nbe overcome. Even now we must" +
            " wonder if this is only \na trick. For the Monkey was said to" +
            " have been defeated \nbefore, but was only held captive by" +
            " the great mountains,\nstone and rock. Now we must" +
            " wonder if the Monkey \nis merely resting on the great" +
            " mountain of stone from \nwhich he was born \n \n";
        #endregion

        #region Team Colors
        /// <summary>
        /// Team Color array
        /// </summary>
        public static Color[] TeamColor =
        {
            TeamOneColor, TeamTwoColor,
            TeamThreeColor, TeamFourColor
        };
        #endregion

        #region Functions
        /// <summary>
        /// Initializes the positions for player characters.
        /// </summary>
        /// <param name="gd"></param>
        public static void Initialize(GraphicsDevice gd)
        {
            // The end story starts at the top-left corner of the title safe area, the part of the
            // screen a television is expected to show.
            EndStoryPosition = new Vector2(
                gd.Viewport.TitleSafeArea.Left,
                gd.Viewport.TitleSafeArea.Top);

            // All positions below are measured from the title safe area, not the full viewport, so
            // they move with its margins.
            int leftXPos = gd.Viewport.TitleSafeArea.Left;
            int rightXPos = gd.Viewport.TitleSafeArea.Right;
            int topYPos = gd.Viewport.TitleSafeArea.Top;
            // Rectangle.Right and Bottom lie one past the last pixel: Left + Width and Top +
            // Height.
            int botYPos = gd.Viewport.TitleSafeArea.Bottom;

            // This uses integer division. A safe area at Left 64 with Width 1152 gives middleXPos
            // 64 + 576 = 640, and an odd width drops the half pixel.
            int middleXPos = leftXPos + gd.Viewport.TitleSafeArea.Width / 2;
            int middleYPos = topYPos + gd.Viewport.TitleSafeArea.Height / 2;

            // Starting points sit 320 pixels in from each edge of the safe area. With Left 64 and
            // Right 1216, player one starts at x 384 and player two at x 896. Players three and
            // four start 320 in from the top and bottom, on the centre line.
            playerOneStartPos = new Vector2(
                leftXPos + 320, middleYPos);
            playerTwoStartPos = new Vector2(
                rightXPos - 320, middleYPos);
            playerThreeStartPos = new Vector2(
                middleXPos, topYPos + 320);
            playerFourStartPos = new Vector2(
                middleXPos, botYPos - 320);

            // Set the status bar positions
            playerOneStatusPos = new Vector2(
                leftXPos + 10, topYPos + 5);
            // Right-hand status bars start 360 pixels left of the safe right edge, and bottom ones
            // 85 pixels above the safe bottom. With Right 1216, player two's bar starts at x 856.
            playerTwoStatusPos = new Vector2(
                rightXPos - 360, topYPos + 5);
            playerThreeStatusPos = new Vector2(
                leftXPos + 10, botYPos - 85);
            playerFourStatusPos = new Vector2(
                rightXPos - 360, botYPos - 85);

            // Set the player starting directions
            playerOneStartDir = Direction.Right;
            // Each player starts facing the centre, away from the edge nearest its start position.
            playerTwoStartDir = Direction.Left;
            playerThreeStartDir = Direction.Down;
            playerFourStartDir = Direction.Up;

            // Set the player life bar positions
            PlayerOneLifeBarPos = new Vector2(
                playerOneStatusPos.X + 62,
                playerOneStatusPos.Y + 9);
            // Every bar, circle, mark and score position below is an offset from a status
            // position, so the status positions must be set before this point. Players two and
            // four use their own offsets, which differ from those of players one and three.
            PlayerTwoLifeBarPos = new Vector2(
                playerTwoStatusPos.X + 288,
                playerTwoStatusPos.Y + 27);
            PlayerThreeLifeBarPos = new Vector2(
                playerThreeStatusPos.X + 62,
                playerThreeStatusPos.Y + 9);
            PlayerFourLifeBarPos = new Vector2(
                playerFourStatusPos.X + 288,
                playerFourStatusPos.Y + 27);

            // Set the player mana bar positions
            PlayerOneManaBarPos = new Vector2(
                playerOneStatusPos.X + 71,
                playerOneStatusPos.Y + 42);
            // With player one's status bar at (74, 41), its mana bar lands at (145, 83) and its
            // defense bar at (146, 104).
            PlayerTwoManaBarPos = new Vector2(
                playerTwoStatusPos.X + 278,
                playerTwoStatusPos.Y + 51);
            PlayerThreeManaBarPos = new Vector2(
                playerThreeStatusPos.X + 71,
                playerThreeStatusPos.Y + 42);
            PlayerFourManaBarPos = new Vector2(
                playerFourStatusPos.X + 278,
                playerFourStatusPos.Y + 51);

            // Set the player defense bar positions
            PlayerOneDefenseBarPos = new Vector2(
                playerOneStatusPos.X + 72,
                playerOneStatusPos.Y + 63);
            PlayerTwoDefenseBarPos = new Vector2(
                playerTwoStatusPos.X + 280,
                playerTwoStatusPos.Y + 69);
            PlayerThreeDefenseBarPos = new Vector2(
                playerThreeStatusPos.X + 72,
                playerThreeStatusPos.Y + 63);
            PlayerFourDefenseBarPos = new Vector2(
                playerFourStatusPos.X + 280,
                playerFourStatusPos.Y + 69);

            // Set the player circle positions
            PlayerOneCirclePos = new Vector2(
                playerOneStatusPos.X + 7,
                playerOneStatusPos.Y + 8);
            // The circle sits 8 pixels below the top of the status bar for all four players.
            PlayerTwoCirclePos = new Vector2(
                playerTwoStatusPos.X + 290,
                playerTwoStatusPos.Y + 8);
            PlayerThreeCirclePos = new Vector2(
                playerThreeStatusPos.X + 7,
                playerThreeStatusPos.Y + 8);
            PlayerFourCirclePos = new Vector2(
                playerFourStatusPos.X + 290,
                playerFourStatusPos.Y + 8);

            // Set face positions
            AlienFacePos = new Vector2(
                12, 20);
            // Face positions are fixed pixel values, not derived from the safe area. Elf and Mage
            // share one value, as do Cyborg and Ninja.
            CyborgFacePos = new Vector2(
                18, 25);
            ElfFacePos = new Vector2(
                6, 21);
            MageFacePos = new Vector2(
                6, 21);
            NinjaFacePos = new Vector2(
                18, 25);
            MonkeyFacePos = new Vector2(
                12, 21);
            NJDevilFacePos = new Vector2(
                10, 21);

            // Set the winmark positions
            for (int i = 0; i < 12; i++)
            {
                // There are twelve marks, one per array slot, spaced 22 pixels apart. The loop
                // bound must match the array length of 12, or the writes run past the end. For
                // player one, mark 11 lies 66 + 242 = 308 pixels right of the status bar.
                PlayerOneWinMarkPos[i] = new Vector2(
                    playerOneStatusPos.X + 66 + (i * 22),
                    playerOneStatusPos.Y + 77);
                PlayerTwoWinMarkPos[i] = new Vector2(
                    playerTwoStatusPos.X + 9 + (i * 22),
                    playerTwoStatusPos.Y + 77);
                // Bottom players put their marks 23 pixels above the status bar, while top players
                // put them 77 pixels below it.
                PlayerThreeWinMarkPos[i] = new Vector2(
                    playerThreeStatusPos.X + 66 + (i * 22),
                    playerThreeStatusPos.Y - 23);
                PlayerFourWinMarkPos[i] = new Vector2(
                    playerFourStatusPos.X + 9 + (i * 22),
                    playerFourStatusPos.Y - 23);
            }

            // Set player score positions
            PlayerScorePos[0] = new Vector2(
                playerOneStatusPos.X + 74,
                playerOneStatusPos.Y + 77);
            // Score text sits 8 pixels right of its background (74 against 66, 17 against 9).
            PlayerScorePos[1] = new Vector2(
                playerTwoStatusPos.X + 17,
                playerTwoStatusPos.Y + 77);
            PlayerScorePos[2] = new Vector2(
                playerThreeStatusPos.X + 74,
                playerThreeStatusPos.Y - 31);
            PlayerScorePos[3] = new Vector2(
                playerFourStatusPos.X + 17,
                playerFourStatusPos.Y - 31);

            // Each background shares its X with that player's win mark 0. For the top players it
            // also shares the Y. For the bottom players it sits 8 pixels higher than the marks
            // (-31 against -23).
            PlayerScoreBGPos[0] = new Vector2(
                playerOneStatusPos.X + 66,
                playerOneStatusPos.Y + 77);
            PlayerScoreBGPos[1] = new Vector2(
                playerTwoStatusPos.X + 9,
                playerTwoStatusPos.Y + 77);
            PlayerScoreBGPos[2] = new Vector2(
                playerThreeStatusPos.X + 66,
                playerThreeStatusPos.Y - 31);
            PlayerScoreBGPos[3] = new Vector2(
                playerFourStatusPos.X + 9,
                playerFourStatusPos.Y - 31);

        }

        /// <summary>
        /// Returns a player starting position.
        /// This is used mostly for inputting
        /// the correct starting position into
        /// a particular animation memory space.
        /// </summary>
        /// <param name="playerNumber">The player number to 
        /// set the starting position for</param>
        /// <returns></returns>
        public static Vector2 getPlayerStartPos(WELSALORPlayerNumber playerNumber)
        {
            // Until Initialize runs, these fields hold Vector2.Zero. Any value other than Player1
            // to Player4 falls through to player one's position.
            switch (playerNumber)
            {
                case WELSALORPlayerNumber.Player1:
                    return playerOneStartPos;
                case WELSALORPlayerNumber.Player2:
                    return playerTwoStartPos;
                case WELSALORPlayerNumber.Player3:
                    return playerThreeStartPos;
                case WELSALORPlayerNumber.Player4:
                    return playerFourStartPos;
            }
            return playerOneStartPos;
        }

        /// <summary>
        /// Returns a player status starting position.
        /// This is used mostly for inputting
        /// the correct starting position into
        /// a particular animation memory space.
        /// </summary>
        /// <param name="playerNumber">The player number to 
        /// set the starting position for</param>
        /// <returns></returns>
        public static Vector2 getPlayerStatusPos(WELSALORPlayerNumber playerNumber)
        {
            // An unknown player number gets player one's status position.
            switch (playerNumber)
            {
                case WELSALORPlayerNumber.Player1:
                    return playerOneStatusPos;
                case WELSALORPlayerNumber.Player2:
                    return playerTwoStatusPos;
                case WELSALORPlayerNumber.Player3:
                    return playerThreeStatusPos;
                case WELSALORPlayerNumber.Player4:
                    return playerFourStatusPos;
            }
            return playerOneStatusPos;
        }

        /// <summary>
        /// Returns a player starting direction.
        /// This is mostly used for inputting
        /// the correct starting position into
        /// a particular animation memory space.
        /// </summary>
        /// <param name="playerNumber">The player number to
        /// set the starting direction for</param>
        /// <returns></returns>
        public static Direction getPlayerStartDir(WELSALORPlayerNumber playerNumber)
        {
            // An unknown player number gets player one's starting direction.
            switch (playerNumber)
            {
                case WELSALORPlayerNumber.Player1:
                    return playerOneStartDir;
                case WELSALORPlayerNumber.Player2:
                    return playerTwoStartDir;
                case WELSALORPlayerNumber.Player3:
                    return playerThreeStartDir;
                case WELSALORPlayerNumber.Player4:
                    return playerFourStartDir;
            }
            return playerOneStartDir;
        }

        /// <summary>
        /// Index number corresponding to the SaveGameSlot.
        /// </summary>
        public static int GameSlot
        {
            // Any int is stored as given, with no range check against the available slots.
            get { return saveGameSlot; }
            set { saveGameSlot = value; }
        }
        #endregion
    }
}
