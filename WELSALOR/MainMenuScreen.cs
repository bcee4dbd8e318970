/*
 * Runs the title menu: an intro explosion plays over a firefly background, and then the logo and
 * five entries appear, with options and scores/credits sub-states chosen by the state field. The
 * shared GameProperties.MainMenuLoaded flag splits the first visit from later ones: the first
 * instance builds and initializes the loading and mode-select screens and 48 fireflies, and sets
 * the flag once the explosion ends, while later instances skip the explosion and take back the
 * fireflies that each mode handler stored in GameProperties.Fireflys. Update also runs a Y-button
 * storage selection that sets GameProperties.IsSavingGame when a save slot is loaded or created.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
namespace welsalor
{
    class MainMenuScreen : MenuScreen
    {
        //Fields
        public GameLoadingScreen loadingScreen;
        /// <summary>
        /// These screens are built with false and initialized only on the first visit; the mode
        /// handlers create new select screens built with true.
        /// </summary>
        public SingleSelectScreen singleSelectScreen;
        public VSSelectScreen vsSelectScreen;
        public SlayerSelectScreen slayerSelectScreen;
        /// <summary>
        /// Update plays the Theme music while this is true and then clears it, so the music starts
        /// once unless set again.
        /// </summary>
        public bool playMusic = true;
        /// <summary>
        /// Gates drawing of the logo and menu; set in Draw once the explosion has finished, or in
        /// the constructor on later visits.
        /// </summary>
        private bool hasExploded = false;
        /// <summary>
        /// The icon and its label share the bottom left of the title-safe area, with the label 55
        /// pixels right of and 10 pixels below the icon.
        /// </summary>
        private Vector2 BButtonPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left + 15, GraphicsData.VPort.TitleSafeArea.Bottom - 55);
        private Vector2 BackTextPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left + 70, GraphicsData.VPort.TitleSafeArea.Bottom - 45);

        /// <summary>
        /// Main shows the entries, Options the options selector, ScoresCredits the scores and
        /// credits; it picks input, cancel, select and draw behaviour.
        /// </summary>
        public MainMenuState state;
        public Texture2D TitleTexture;
        private Texture2D ButtonTexture;
        private Texture2D ButtonSelectedTexture;
        private Texture2D BButton;
        private Texture2D YButton;
        //Backgrounds
        private Texture2D menuBGTexture;
        //Sprites
        private MainMenuExplosion menuExplosion;
        private Vector2 menuExplosionPosition;
        //Utility
        public Vector2 TitlePosition;
        private OptionsSelector options;
        /// <summary>
        /// Shared with GameProperties so later menu instances reuse the same sprites.
        /// </summary>
        private FireflyMenuSprite[] fireflys;
        /// <summary>
        /// True while a storage-device selector is pending; blocks a second request and makes
        /// Update poll result.
        /// </summary>
        private bool LoadRequested = false;
        /// <summary>
        /// Async handle from the storage-device selector, polled in Update.
        /// </summary>
        private IAsyncResult result;

        MenuEntry SinglePlayerMenuEntry;
        MenuEntry VSMenuEntry;
        MenuEntry SlayerMenuEntry;
        MenuEntry OptionsMenuEntry;
        MenuEntry exitMenuEntry;

        //Constructor
        public MainMenuScreen()
            : base()
        {
            state = MainMenuState.Main;
            options = new OptionsSelector(this);
            fireflys = new FireflyMenuSprite[48];
            menuExplosion = new MainMenuExplosion();
            menuExplosionPosition = new Vector2();
            SinglePlayerMenuEntry = new MenuEntry("Single Player");
            SinglePlayerMenuEntry.Font = Fonts.MenuFont;
            // Placeholder; LoadContent replaces each entry's position once button textures are
            // loaded.
            SinglePlayerMenuEntry.Position = new Vector2(500, 0);
            SinglePlayerMenuEntry.Selected += new EventHandler<EventArgs>(SinglePlayerSelected);
            // The order entries are added sets menu order and layout, with the last one, Exit,
            // lowest on screen.
            this.MenuEntries.Add(SinglePlayerMenuEntry);
            VSMenuEntry = new MenuEntry("Versus");
            VSMenuEntry.Font = Fonts.MenuFont;
            VSMenuEntry.Position = new Vector2(500, 0);
            VSMenuEntry.Selected += new EventHandler<EventArgs>(VSSelected);
            this.MenuEntries.Add(VSMenuEntry);
            SlayerMenuEntry = new MenuEntry("Slash Mode");
            SlayerMenuEntry.Font = Fonts.MenuFont;
            SlayerMenuEntry.Position = new Vector2(500, 0);
            SlayerMenuEntry.Selected += new EventHandler<EventArgs>(SlayerSelected);
            this.MenuEntries.Add(SlayerMenuEntry);
            OptionsMenuEntry = new MenuEntry("Options");
            OptionsMenuEntry.Font = Fonts.MenuFont;
            OptionsMenuEntry.Position = new Vector2(500, 0);
            OptionsMenuEntry.Selected += new EventHandler<EventArgs>(OptionsSelected);
            this.MenuEntries.Add(OptionsMenuEntry);
            exitMenuEntry = new MenuEntry("Exit");
            exitMenuEntry.Font = Fonts.MenuFont;
            exitMenuEntry.Position = new Vector2(500, 0);
            exitMenuEntry.Selected += new EventHandler<EventArgs>(ExitGameSelected);
            this.MenuEntries.Add(exitMenuEntry);

            TitlePosition = new Vector2();
            // Later visits skip the intro explosion so the menu shows at once.
            if (GameProperties.MainMenuLoaded)
            {
                menuExplosion.HasExploded = true;
                hasExploded = true;
            }
        }

        //Handlers
        public void SinglePlayerSelected(object sender, EventArgs e)
        {
            // Handing the fireflies over lets the next main menu take them back in LoadContent.
            GameProperties.Fireflys = fireflys;
            GameLoadingScreen.LoadMenuScreen(ScreenManager, new SingleSelectScreen(true));
        }
        public void VSSelected(object sender, EventArgs e)
        {
            GameProperties.Fireflys = fireflys;
            GameLoadingScreen.LoadMenuScreen(ScreenManager, new VSSelectScreen(true));
        }
        public void SlayerSelected(object sender, EventArgs e)
        {
            GameProperties.Fireflys = fireflys;
            GameLoadingScreen.LoadMenuScreen(ScreenManager, new SlayerSelectScreen(true));
        }
        public void LoadGameSelected(object sender, EventArgs e)
        {
            // Update then polls result for this request.
            LoadRequested = true;
        }
        public void ExitGameSelected(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        public void OptionsSelected(object sender, EventArgs e)
        {
            // Switches input and drawing to the options selector; Back returns to Main.
            state = MainMenuState.Options;
        }

        //Methods
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // The loading and select screens are built and initialized only on the first visit,
            // and the loading screen is published through GameProperties.
            if (!GameProperties.MainMenuLoaded)
            {
                loadingScreen = new GameLoadingScreen(false);
                singleSelectScreen = new SingleSelectScreen(false);
                vsSelectScreen = new VSSelectScreen(false);
                slayerSelectScreen = new SlayerSelectScreen(false);
                ScreenManager.InitializeScreen(loadingScreen);
                ScreenManager.InitializeScreen(singleSelectScreen);
                ScreenManager.InitializeScreen(vsSelectScreen);
                ScreenManager.InitializeScreen(slayerSelectScreen);
                GameProperties.gameLoadingScreen = loadingScreen;
            }
            ButtonTexture = content.Load<Texture2D>("GUI\\Buttons\\MenuButton");
            ButtonSelectedTexture = content.Load<Texture2D>("GUI\\Buttons\\MenuButtonSelected");
            menuBGTexture = content.Load<Texture2D>("GUI\\Backgrounds\\MainMenuBG");
            BButton = content.Load<Texture2D>("GUI\\Buttons\\BButton");
            YButton = content.Load<Texture2D>("GUI\\Buttons\\YButton");
            TitleTexture = content.Load<Texture2D>("GUI\\Logos\\WELSALORLogo");
            menuExplosion.LoadContent(content);
            // Centres the explosion horizontally and on a quarter of the screen height vertically.
            menuExplosionPosition = new Vector2((GraphicsData.ScreenCenterPoint.X) - menuExplosion.DisplayRect.Width/2, GraphicsData.ScreenCenterPoint.Y/2 - menuExplosion.DisplayRect.Height/2);
            options.LoadContent(content);

            if (GameProperties.MainMenuLoaded)
            {
                // Replaces the empty 48-slot array built in the constructor with the stored
                // sprites.
                fireflys = GameProperties.Fireflys;
            }
            else
            {
                // First visit: builds each firefly with its index and loads its content.
                for (int i = 0; i < fireflys.Length; i++)
                {
                    fireflys[i] = new FireflyMenuSprite(i);
                    fireflys[i].LoadContent(content);
                }
            }
            // set textures for the menu entries
            SinglePlayerMenuEntry.Texture = ButtonTexture;
            VSMenuEntry.Texture = ButtonTexture;
            SlayerMenuEntry.Texture = ButtonTexture;
            OptionsMenuEntry.Texture = ButtonTexture;
            exitMenuEntry.Texture = ButtonTexture;

            SinglePlayerMenuEntry.SelectedTexture = ButtonSelectedTexture;
            VSMenuEntry.SelectedTexture = ButtonSelectedTexture;
            SlayerMenuEntry.SelectedTexture = ButtonSelectedTexture;
            OptionsMenuEntry.SelectedTexture = ButtonSelectedTexture;
            exitMenuEntry.SelectedTexture = ButtonSelectedTexture;

            // set position of the menu entries
            for (int i = 0; i < this.MenuEntries.Count; i++)
            {
                // Centres each button and stacks upward from y = 580 in steps of texture height
                // plus 10; with five entries and 50-pixel buttons, Exit sits at 580 and Single
                // Player at 580 - 60 * 4 = 340.
                this.MenuEntries[i].Position = new Vector2((int)((GraphicsData.ScreenCenterPoint.X - this.MenuEntries[i].Texture.Width / 2)), 580 - (this.MenuEntries[i].Texture.Height + 10) * (this.MenuEntries.Count - 1 - i));
            }
            // Centres the logo 30 pixels below the top of the title-safe area.
            TitlePosition = new Vector2(GraphicsData.ScreenCenterPoint.X - (TitleTexture.Width / 2), GraphicsData.VPort.TitleSafeArea.Top + 30);
            base.LoadContent();
        }
       

        public override void HandleInput()
        {
            // Back is checked before any state, so it always reaches OnCancel; in ScoresCredits it
            // is the only input handled.
            if (InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                OnCancel();
            }
            else if (state == MainMenuState.Main)
            {
                base.HandleInput();
            }
            else if (state == MainMenuState.Options)
            {
                options.HandleInput();
            }
        }
        /// <summary>
        /// Back does nothing in Main, goes from ScoresCredits to Options, and from Options to Main.
        /// </summary>
        protected override void OnCancel()
        {
            if (state == MainMenuState.Main)
            {
            }
            else if (state == MainMenuState.ScoresCredits) state = MainMenuState.Options;
            else  state = MainMenuState.Main;
        }
        /// <summary>
        /// Selects by the screen's selectedEntry or the selector's SelectedOption, depending on
        /// state; nothing is selected in ScoresCredits.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex)
        {
            if (state == MainMenuState.Main)
            {
                MenuEntries[selectedEntry].OnSelectEntry();
            }
            else if (state == MainMenuState.Options)
            {
                options.OptionMenuEntries[options.SelectedOption].OnSelectEntry();
            }


            
        }
        private void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }

        /// <summary>
        /// Draw Method
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Draws the background, then fireflies, then the logo and state content, and the
            // explosion last so it covers everything while it plays.
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(menuBGTexture, Vector2.Zero, Color.White);
            for (int i = 0; i < fireflys.Length; i++)
            {
                spriteBatch.Draw(fireflys[i].FireflyTexture, fireflys[i].CurrentPosition, fireflys[i].DisplayRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            }
            if (hasExploded)
            {
                spriteBatch.Draw(TitleTexture, TitlePosition, Color.White);

                // Draw each menu entry in turn.
                if (state == MainMenuState.Main)
                {
                    for (int i = 0; i < MenuEntries.Count; i++)
                    {
                        MenuEntry menuEntry = MenuEntries[i];

                        // Highlights the selection only while this screen is active.
                        bool isSelected = IsActive && (i == selectedEntry);

                        menuEntry.Draw(this, isSelected, gameTime);
                    }
                    // The Y prompt to enable saving appears only while saving is off, and uses the
                    // same spot as the B prompt.
                    if (!GameProperties.IsSavingGame)
                    {
                        spriteBatch.Draw(YButton, BButtonPosition, Color.White);
                        spriteBatch.DrawString(Fonts.Griffon14, "Enable Saving", BackTextPosition, Color.White);
                    }
                }
                else if (state == MainMenuState.Options)
                {
                    for (int i = 0; i < options.OptionMenuEntries.Count; i++)
                    {
                        MenuEntry menuEntry = options.OptionMenuEntries[i];

                        bool isSelected = IsActive && (i == options.SelectedOption);

                        menuEntry.Draw(this, isSelected, gameTime);
                    }
                    spriteBatch.Draw(BButton, BButtonPosition, Color.White);
                    spriteBatch.DrawString(Fonts.Griffon14, "Back", BackTextPosition, Color.White);
                }
                else if (state == MainMenuState.ScoresCredits)
                {
                    options.DrawScoresCredits(spriteBatch);
                    spriteBatch.Draw(BButton, BButtonPosition, Color.White);
                    spriteBatch.DrawString(Fonts.Griffon14, "Back", BackTextPosition, Color.White);
                }
            }
            // Once the explosion reports it has finished, hasExploded is set and the logo and menu
            // appear on the next draw.
            if (!menuExplosion.HasExploded)
            {
                spriteBatch.Draw(menuExplosion.ExplosionTexture, menuExplosionPosition, menuExplosion.DisplayRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            }
            else hasExploded = true;
            spriteBatch.End();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (playMusic)
            {
                AudioManager.PlayMusic("Theme");
                playMusic = false;
            }
            // The fireflies stay still until the explosion ends.
            if (!menuExplosion.HasExploded)
            {
                menuExplosion.UpdateFrame(gameTime.ElapsedGameTime.Milliseconds);
            }
            else
            {
                // Marks the first visit done, so later menus skip the explosion and reuse screens
                // and fireflies.
                if (!GameProperties.MainMenuLoaded)
                    GameProperties.MainMenuLoaded = true;
                for (int i = 0; i < fireflys.Length; i++)
                {
                    fireflys[i].UpdateFrame(gameTime.ElapsedGameTime.Milliseconds);
                }
            }

            try
            {
                // Y starts a request only while saving is off and the screen manager holds fewer
                // than two screens.
                if (InputManager.IsGamePadYTriggered() && !GameProperties.IsSavingGame && ScreenManager.GetScreens().Length < 2)//only load if the game isn't currently loaded
                {
                    //Start save process
                    if (!Guide.IsVisible && !LoadRequested)
                    {
                        LoadRequested = true;
                        // Opens the device selector without blocking; the result is polled on
                        // later updates.
                        result = Guide.BeginShowStorageDeviceSelector(InputManager.controllingPlayer, null, null);
                    }
                }
                // Polled on each update until the selector finishes; the flag is cleared before
                // the device is checked.
                if (LoadRequested && result.IsCompleted)
                {
                    //Check device is selected
                    StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
                    LoadRequested = false;
                    // Saving turns on only with a connected device and a player allowed to save or
                    // load.
                    if (device != null && device.IsConnected && InputManager.controllingPlayer.CanSaveOrLoadGame())
                    {
                        // Loads the device's save or creates a new one, and keeps its slot in
                        // GameProperties.
                        GameProperties.SaveGameSlot = SaveGameManager.LoadOrCreateNewSaveGame(device).saveGameSlot;
                        GameProperties.IsSavingGame = true;
                    }
                    else
                    {
                        GameProperties.IsSavingGame = false;


                        SignedInGamer gamer = Gamer.SignedInGamers[InputManager.controllingPlayer];
                        // A missing or guest profile gets a sign-in message; other failures turn
                        // saving off with no message.
                        if (gamer == null || gamer.IsGuest)
                        {
                            ScreenManager.AddScreen(new MessageBoxScreen("Cannot save or load. Please sign in a user profile.",true,false));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the storage steps clears the pending request, turns saving off
                // and shows a retry message.
                LoadRequested = false;
                GameProperties.IsSavingGame = false;
                ScreenManager.AddScreen(new MessageBoxScreen("Problem with storage device, try again.",true,false));
            }
            // Runs after the menu's own update and storage checks.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
