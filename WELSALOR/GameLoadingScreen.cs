using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// The screen shown while the next one loads. It waits until the screens
    /// before it are gone, then builds the next screen (a menu, or a battle
    /// with its SpriteManager) and hands over to it. After the last opponent
    /// of the ladder it shows the end story until Ok, then the main menu.
    /// </summary>
    public class GameLoadingScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// When true, "Loading..." is drawn for the whole wait, not only while the next screen is
        /// being built.
        /// </summary>
        bool loadingIsSlow;
        /// <summary>
        /// Set in Draw and read in Update, so the screen has drawn itself alone at least once
        /// before the build starts.
        /// </summary>
        bool otherScreensAreGone;
        /// <summary>
        /// Guards the build against re-entry. It stays true until Load resets it.
        /// </summary>
        bool isLoading;
        LoadingScreenState state;
        Func<GameScreen> screenToLoad;

        #endregion

        #region Initialization

        /// <summary>
        /// The one loading screen of the game, kept in GameProperties.gameLoadingScreen.
        /// </summary>
        /// <param name="loadingIsSlow">Draws "Loading..." while the next screen loads.</param>
        public GameLoadingScreen(bool loadingIsSlow)
        {
            this.loadingIsSlow = loadingIsSlow;
        }

        /// <summary>
        /// Removes the current screens and shows the given one.
        /// </summary>
        public static void LoadMenuScreen(ScreenManager screenManager, GameScreen screen)
        {
            Load(screenManager, LoadingScreenState.Normal, delegate { return screen; });
        }

        /// <summary>
        /// Loads a battle of a human against the AI.
        /// </summary>
        public static void LoadSinglePlayerGame(ScreenManager screenManager, WELSALORCharacterType humanType,
            WELSALORCharacterType aiType, WELSALORTeam humanTeam, WELSALORTeam aiTeam, PlayerIndex playerIndex, Arena arena)
        {
            Load(screenManager, LoadingScreenState.Normal, delegate
            {
                return new BattleScreen(new SpriteManager(screenManager, humanType, aiType, humanTeam, aiTeam, playerIndex, arena));
            });
        }

        /// <summary>
        /// Loads a versus battle of the players chosen.
        /// </summary>
        public static void LoadVSGame(ScreenManager screenManager, PlayerManager playerManager, Arena arena)
        {
            Load(screenManager, LoadingScreenState.Normal, delegate
            {
                return new BattleScreen(new SpriteManager(screenManager, playerManager, arena));
            });
        }

        /// <summary>
        /// Loads a slash game of the players chosen.
        /// </summary>
        public static void LoadSlashGame(ScreenManager screenManager, PlayerManager playerManager, SlayerArena slayerArena)
        {
            Load(screenManager, LoadingScreenState.Normal, delegate
            {
                return new BattleScreen(new SpriteManager(screenManager, playerManager, slayerArena));
            });
        }

        /// <summary>
        /// Shows the end story, then the main menu on Ok.
        /// </summary>
        public static void EndOfGame(ScreenManager screenManager)
        {
            Load(screenManager, LoadingScreenState.EndOfGame, delegate { return new MainMenuScreen(); });
        }

        /// <summary>
        /// GameProperties.gameLoadingScreen must already hold the instance. The same object is
        /// reused on every call, so each field its flow depends on is reset here.
        /// </summary>
        static void Load(ScreenManager screenManager, LoadingScreenState state, Func<GameScreen> screenToLoad)
        {
            GameLoadingScreen loadingScreen = GameProperties.gameLoadingScreen;

            // Screens with a zero TransitionOffTime are removed at once. The others fade off over
            // their own Update calls.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            loadingScreen.state = state;
            loadingScreen.screenToLoad = screenToLoad;
            // Without these resets, a reused screen would carry true from its last run. It would
            // then either build before the old screens were gone or never build at all.
            loadingScreen.otherScreensAreGone = false;
            loadingScreen.isLoading = false;

            screenManager.AddScreenImmediate(loadingScreen);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Builds the next screen once this one is alone. SpriteManager calls
        /// Game.Tick() while it loads, which updates this screen again: it
        /// must not load twice.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // In EndOfGame the build waits until HandleInput switches the state to Normal on Ok.
            if (otherScreensAreGone && !isLoading && state == LoadingScreenState.Normal)
            {
                // Set before the factory call, so a nested Update during the build skips this
                // block. Setting it afterwards would build the screen twice.
                isLoading = true;
                GameScreen screen = screenToLoad();

                ScreenManager.RemoveScreen(this);
                ScreenManager.AddScreen(screen);
                // The build can take a long stretch of wall time. Resetting keeps that span out of
                // the next screen's first ElapsedGameTime.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void HandleInput()
        {
            if (state == LoadingScreenState.EndOfGame && InputManager.IsActionTriggered(InputManager.Action.Ok))
                state = LoadingScreenState.Normal;
        }

        public override void Draw(GameTime gameTime)
        {
            // Length 1 means this screen is the only one left, and Active means its own fade-in
            // has finished.
            if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1)
                otherScreensAreGone = true;

            ScreenManager.GraphicsDevice.Clear(Color.Black);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            if (state == LoadingScreenState.EndOfGame)
                spriteBatch.DrawString(Fonts.Griffon26, GameProperties.EndStory, GameProperties.EndStoryPosition, Color.Wheat);
            else if (loadingIsSlow || isLoading)
                Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon26, "Loading...", GraphicsData.ScreenCenterPoint, Color.Wheat);
            spriteBatch.End();
        }

        #endregion
    }
}
