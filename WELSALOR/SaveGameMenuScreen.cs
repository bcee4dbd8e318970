#region Using Statements
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace welsalor
{
    /// <summary>
    /// Popup menu for choosing a save slot or playing without saving.
    /// </summary>
    internal class SaveGameMenuScreen : MenuScreen
    {
        private Texture2D backgroundTexture;
        private Texture2D buttonTexture;
        private Texture2D buttonSelectedTexture;
        private Vector2 backgroundPosition;

        // Menu Entries
        private MenuEntry createEntry;
        private MenuEntry slot1Entry;
        private MenuEntry slot2Entry;
        private MenuEntry slot3Entry;
        private MenuEntry slot4Entry;
        private MenuEntry playNoSaveEntry;
        /// <summary>
        /// When false, Draw shows a hint line at the top-left corner of the screen.
        /// </summary>
        private bool saveGameExists = false;

        /// <summary>
        /// Holds the four slot entries so they can be appended to MenuEntries in one step, between
        /// the create entry and the play-without-saving entry.
        /// </summary>
        List<MenuEntry> gameSlotEntries = new List<MenuEntry>();
        
        public SaveGameMenuScreen()
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            // Set the transition times.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            // A zero off time makes the popup disappear at once when it exits.
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

            // This entry and the play-without-saving entry both only close the popup. Neither
            // starts a profile or a game here.
            createEntry = new MenuEntry("Create game profile");
            // Customize the menu entry's font for this menu (and Win Phone!)
            createEntry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            createEntry.Selected += ResumeSelected;

            // Add entries to the menu.
            MenuEntries.Add(createEntry);


            slot1Entry = new MenuEntry("Slot 1");
            // Customize the menu entry's font for this menu (and Win Phone!)
            slot1Entry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            slot1Entry.Selected += SlotSelected;
            gameSlotEntries.Add(slot1Entry);
            slot2Entry = new MenuEntry("Slot 2");
            // Customize the menu entry's font for this menu (and Win Phone!)
            slot2Entry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            slot2Entry.Selected += SlotSelected;
            gameSlotEntries.Add(slot2Entry);
            slot3Entry = new MenuEntry("Slot 3");
            // Customize the menu entry's font for this menu (and Win Phone!)
            slot3Entry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            slot3Entry.Selected += SlotSelected;
            gameSlotEntries.Add(slot3Entry);
            slot4Entry = new MenuEntry("Slot 4");
            // Customize the menu entry's font for this menu (and Win Phone!)
            slot4Entry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            slot4Entry.Selected += SlotSelected;
            gameSlotEntries.Add(slot4Entry);
            // The order of MenuEntries decides the layout. LoadContent stacks the entries by
            // index, so the last one added sits lowest.
            MenuEntries.AddRange(gameSlotEntries);

            playNoSaveEntry = new MenuEntry("Play without saving");
            // Customize the menu entry's font for this menu (and Win Phone!)
            playNoSaveEntry.Font = Fonts.Griffon18;
            // Hook up handlers for the menu entry's events.
            playNoSaveEntry.Selected += ResumeSelected;
            MenuEntries.Add(playNoSaveEntry);

        }
       
        /// <summary>
        /// Event handler for when the Create game profile or the play without saving menu entry is selected.
        /// </summary>
        public void ResumeSelected(object sender, EventArgs e)
        {
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when a slot menu entry is selected.
        /// </summary>
        public void SlotSelected(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            GameLoadingScreen.LoadMenuScreen(ScreenManager, new MainMenuScreen());

            ExitScreen();
        }

        public override void HandleInput()
        {

            base.HandleInput();
          
        }

        /// <summary>
        /// Responds to user pressing the B button.
        /// </summary>
        protected override void OnCancel()
        {
            // Cancelling closes the popup the same way as either resume entry.
            ExitScreen();
        }

     #region Update and Draw
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            Viewport viewPort = ScreenManager.GraphicsDevice.Viewport;
            backgroundTexture = content.Load<Texture2D>(@"GUI\Backgrounds\pauseScreenBG");
            buttonTexture = content.Load<Texture2D>(@"GUI\Buttons\PauseEntry");
            buttonSelectedTexture = content.Load<Texture2D>(@"GUI\Buttons\PauseEntrySelected");


            // Centres the background horizontally with integer division. For an 800-pixel viewport
            // and a 400-pixel texture, X is 200. The top edge is fixed at 60.
            backgroundPosition = new Vector2((viewPort.Width / 2) - (backgroundTexture.Width / 2), 60);


         // Only X matters here. The loop at the end of this method overwrites every Y.
         createEntry.Position =   new Vector2(backgroundPosition.X + 25, 0);
          slot1Entry.Position =   new Vector2(backgroundPosition.X + 25, 0);
         slot2Entry.Position =   new Vector2(backgroundPosition.X + 25, 0);
          slot3Entry.Position =   new Vector2(backgroundPosition.X + 25, 0);
          slot4Entry.Position =   new Vector2(backgroundPosition.X + 25, 0);
          playNoSaveEntry.Position =   new Vector2(backgroundPosition.X + 25, 0);
            createEntry.Texture = buttonTexture;
            slot1Entry.Texture = buttonTexture;
            slot2Entry.Texture = buttonTexture;
            slot3Entry.Texture = buttonTexture;
            slot4Entry.Texture = buttonTexture;
            playNoSaveEntry.Texture = buttonTexture;
            createEntry.SelectedTexture = buttonSelectedTexture;

            slot1Entry.SelectedTexture = buttonSelectedTexture;
            slot2Entry.SelectedTexture = buttonSelectedTexture;
            slot3Entry.SelectedTexture = buttonSelectedTexture;
            slot4Entry.SelectedTexture = buttonSelectedTexture;
            playNoSaveEntry.SelectedTexture = buttonSelectedTexture;
            // Stacks the entries upward so the last one ends at y = 300 and each earlier one sits
            // one button height plus 10 higher. With six entries and 40-pixel buttons, entry 0
            // lands at 300 - 50 * 5 = 50. Every entry needs its Texture set before this loop.
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].Position = new Vector2(
                    MenuEntries[i].Position.X,
                    300 - ((MenuEntries[i].Texture.Height + 10) * (MenuEntries.Count - 1 - i)));
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (!saveGameExists) spriteBatch.DrawString(Fonts.ButtonNamesFont, "Load game or play without saving progress.",
                Vector2.Zero,
                                Color.White);
            // Deferred sorting draws in call order, so the background goes down before the entries
            // drawn on top of it.
            spriteBatch.Draw(backgroundTexture, backgroundPosition, Color.White);

       

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry entry = MenuEntries[i];

                // No entry is highlighted unless this screen is active.
                bool isSelected = IsActive && (i == selectedEntry);

                entry.Draw(this, isSelected, gameTime);
            }
            spriteBatch.End();
        }
        #endregion

}
}
