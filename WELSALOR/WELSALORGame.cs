using Microsoft.Xna.Framework;

namespace welsalor
{
    /// <summary>
    /// The game: a 1280x720 screen whose screens the ScreenManager runs,
    /// starting with the title screen.
    /// </summary>
    public class WELSALORGame : Game
    {
        #region Fields

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        #endregion

        #region Initialization

        public WELSALORGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            screenManager = new ScreenManager(this);
            // As a component, the ScreenManager is updated and drawn by base.Update and base.Draw.
            Components.Add(screenManager);
        }

        /// <summary>
        /// Sets up what the screens read in their constructors, then adds the title screen.
        /// </summary>
        protected override void Initialize()
        {
            GraphicsData.Initialize(GraphicsDevice);
            GameProperties.Initialize(GraphicsDevice);
            Fonts.LoadContent(Content);
            AudioManager.Initialize(this);

            screenManager.AddScreen(new FirstLoadScreen());

            // The base call comes last. It initialises the components, the ScreenManager included,
            // after the first screen has been queued.
            base.Initialize();
        }

        #endregion

        #region Update and Draw

        protected override void Update(GameTime gameTime)
        {
            // Input is read before base.Update, so the screens see this frame's state.
            InputManager.Update();
            InputManagerMulti.Update();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }

        #endregion
    }
}
