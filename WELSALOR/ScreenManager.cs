using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    /// <summary>
    /// Keeps the stack of screens: updates them from the top down, gives
    /// input to the active top screen only, and draws the visible ones
    /// from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Ordered bottom to top. The last screen is the one in front.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// A per-update copy of the stack, so screens can be added or removed during Update without
        /// breaking the walk. RemoveScreen also takes a screen out of it, so a removed screen is
        /// not updated later in the same pass.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        SpriteBatch spriteBatch;
        bool isInitialized;

        #endregion

        #region Properties

        /// <summary>
        /// The sprite batch every screen draws with.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // Set after base.Initialize, which runs LoadContent. Screens added before this point
            // are loaded there rather than in AddScreen.
            isInitialized = true;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
                screen.UnloadContent();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the screens from the top down: the first active one
        /// gets the input, and every screen under one that is not a popup
        /// is covered.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                // Taking from the end walks the stack from the top screen down.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // Only the topmost screen that is transitioning on or active gets input in a
                    // frame.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput();
                        otherScreenHasFocus = true;
                    }

                    // A popup leaves the screens beneath it uncovered. Any other screen covers all
                    // below it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                    screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Puts a screen on top of the stack, loading its content.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isInitialized)
                screen.LoadContent();

            screens.Add(screen);
        }

        /// <summary>
        /// Puts on top of the stack a screen whose content
        /// InitializeScreen has already loaded.
        /// </summary>
        public void AddScreenImmediate(GameScreen screen)
        {
            // Does not load content, so the screen must already have gone through
            // InitializeScreen.
            screen.ScreenManager = this;
            screen.IsExiting = false;

            screens.Add(screen);
        }

        /// <summary>
        /// Loads a screen's content ahead, without showing it.
        /// </summary>
        public void InitializeScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            screen.LoadContent();
        }

        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
                screen.UnloadContent();

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        public GameScreen[] GetScreens()
        {
            // Returns a copy so callers may change the stack while walking the result.
            return screens.ToArray();
        }

        #endregion
    }
}
