/*
 * Draws a pop-up pause menu over a battle with Resume, Controls and Quit entries, in that order.
 * Resume and cancel both restore the session's controlling player, unpause the battle, hide its
 * pause state and close this screen. Controls shows a control-help screen built once per pause
 * menu. Quit asks for confirmation, then loads the main menu and closes both the battle and this
 * screen. LoadContent must run before Draw because it gives each entry its textures and positions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace welsalor
{
    class PauseMenuScreen : MenuScreen
    {
        Texture2D buttonTexture;
        Texture2D buttonSelectedTexture;

        Vector2 backgroundPosition;

        MenuEntry controlsEntry;
        MenuEntry resumeEntry;
        MenuEntry quitEntry;

        /// <summary>
        /// Built once in the constructor from the player's data and type, then shown again each
        /// time Controls is chosen.
        /// </summary>
        ControlHelperScreen controlHelperBox;
        BattleScreen battleScreen;
        private bool showControls = false;
        private Player playerRef;

        public PauseMenuScreen(BattleScreen battleScreen, Player player)
        {
            IsPopup = true;
            playerRef = player;
            controlHelperBox = new ControlHelperScreen(player.PlayerData.Name + " Controls",
                player.PlayerData, player.Type);
            this.battleScreen = battleScreen;

            TransitionOnTime = System.TimeSpan.FromSeconds(0.2);
            TransitionOffTime = System.TimeSpan.FromSeconds(0);

            // Create our menu entries.
            resumeEntry = new MenuEntry("Resume Game");
            resumeEntry.Font = Fonts.Griffon18;
            resumeEntry.Selected += ResumeSelected;

            controlsEntry = new MenuEntry("Controls");

            controlsEntry.Font = Fonts.Griffon18;
            controlsEntry.Selected += ControlsSelected;

            quitEntry = new MenuEntry("Quit");
            quitEntry.Font = Fonts.Griffon18;
            quitEntry.Selected += QuitSelected;

            // The order added here is the order drawn and the order used by the vertical layout in
            // LoadContent.
            MenuEntries.Add(resumeEntry);
            MenuEntries.Add(controlsEntry);
            MenuEntries.Add(quitEntry);
        }

        /// <summary>
        /// Does the same steps as OnCancel, so choosing Resume and backing out leave the battle in
        /// the same state.
        /// </summary>
        public void ResumeSelected(object sender, System.EventArgs e)
        {
            InputManager.setControllingPlayer(GameProperties.ControllingPlayerSession);
            battleScreen.UnPause();

            if (battleScreen.pauseMenuState == PauseMenuState.Visible)
            { 
                battleScreen.pauseMenuState = PauseMenuState.Hidden;
            }

            ExitScreen();
        }

        public void ControlsSelected(object sender, System.EventArgs e)
        {
            // The same helper screen is reused, so the handler is removed before being added
            // again; otherwise each visit would add another Accepted handler. Removing a handler
            // that was never added does nothing.
            controlHelperBox.Accepted -= ControlHelperAccepted;
            controlHelperBox.Accepted += new System.EventHandler<System.EventArgs>(ControlHelperAccepted);
            ScreenManager.AddScreen(controlHelperBox);
        }
        
        public void QuitSelected(object sender, System.EventArgs e)
        {
            string message = "Quit this game?";
            
            // Create the messagebox with the above text.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            // Queue up the menu screens.
            ScreenManager.AddScreen(confirmQuitMessageBox);
        }
        /// <summary>
        /// The main menu is queued to load first, then the battle's sprite content is released and
        /// the battle and pause screens are closed.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, System.EventArgs e)
        {
            InputManager.setControllingPlayer(GameProperties.ControllingPlayerSession);
            GameLoadingScreen.LoadMenuScreen(ScreenManager, new MainMenuScreen());
            battleScreen.DestroySpriteManagerContent();
            battleScreen.ExitScreen();
            ExitScreen();
        }

        
        void ControlHelperAccepted(object sender, System.EventArgs e)
        {
            controlHelperBox.ExitScreen();
        }

        protected override void OnCancel()
        {
            InputManager.setControllingPlayer(GameProperties.ControllingPlayerSession);
            battleScreen.UnPause();

            if (battleScreen.pauseMenuState == PauseMenuState.Visible)
            {
                battleScreen.pauseMenuState = PauseMenuState.Hidden;
            }

            ExitScreen();
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            buttonTexture = content.Load<Texture2D>(@"GUI\Buttons\MenuButton");
            buttonSelectedTexture = content.Load<Texture2D>(@"GUI\Buttons\MenuButtonSelected");

            // Each button's left edge is set so its texture is centered horizontally on the
            // screen.
            int titleX = (int)GraphicsData.ScreenCenterPoint.X - (buttonTexture.Width / 2);
            controlsEntry.Position = new Vector2(titleX, 0);
            resumeEntry.Position = new Vector2(titleX, 0);
            quitEntry.Position = new Vector2(titleX, 0);

            controlsEntry.Texture = buttonTexture;
            resumeEntry.Texture = buttonTexture;
            quitEntry.Texture = buttonTexture;

            controlsEntry.SelectedTexture = buttonSelectedTexture;
            resumeEntry.SelectedTexture = buttonSelectedTexture;
            quitEntry.SelectedTexture = buttonSelectedTexture;

            // Entry i sits (Count-1-i) button heights above the screen center, so the last entry
            // is at the center. With a height of 50 and center Y 360: Resume 260, Controls 310,
            // Quit 360.
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].Position = new Vector2(MenuEntries[i].Position.X,
                    GraphicsData.ScreenCenterPoint.Y - (MenuEntries[i].Texture.Height) * 
                    ((MenuEntries.Count - 1) - i));
            }

            // With three entries this is 3 heights plus 60; for a height of 50 that is 210, and
            // the background moves up by 138.6.
            int buttonsHeight = MenuEntries.Count * buttonTexture.Height + (2 * MenuEntries.Count) * 10;
            backgroundPosition.Y -= buttonsHeight * .66f;
        }

        
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw the buttons
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                // An entry is drawn highlighted only while this screen is active, so none is
                // highlighted while the control help or the quit box is on top.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime);
            }
            spriteBatch.End();

        }
    }
}
