/*
 * Runs the options menu, where five entries each cycle or toggle a global GameProperties setting
 * and rewrite their own label, and draws the high-score and credits panel. HandleInput moves a
 * wrapping cursor, fires the highlighted entry on Ok, and on Back or ExitGame steps the main
 * menu's state back one level. LoadContent must run before any drawing, since it loads the
 * textures and derives the panel and button layout from the main menu's title texture.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;

namespace welsalor
{
    class OptionsSelector
    {
        #region Variables

        private List<MenuEntry> optMenuEntries = new List<MenuEntry>();

        private MenuEntry TimeLimitEntry, BestOfEntry, SoundFxEntry, MusicEntry, ScoresCreditsEntry;

        public int bestOfNumber = 0;
        public int bestOfWinsRequired = 0;
        /// <summary>
        /// Holds the integer value of the TimeLimit enum rather than a count of minutes;
        /// TimeLimitSelected steps it through the enum's values.
        /// </summary>
        public int timeLimitMinutes = (int)GameProperties.timeLimit;
        public int bestOfCounter = (int)GameProperties.bestOf;
        public int powerUpCounter = 0;
        public Texture2D darkTexture;
        /// <summary>
        /// Rectangle is a struct, so this is a copy of the screen bounds; LoadContent moves only
        /// its Y, and GraphicsData.ScreenSize itself is left unchanged.
        /// </summary>
        public Rectangle darkRect = GraphicsData.ScreenSize;
        public MainMenuScreen mainMenuRef;

        /// <summary>
        /// Index into optMenuEntries; HandleInput wraps it at both ends.
        /// </summary>
        private int selectedOption = 0;
        private Texture2D menuTexture, menuSelectedTexture, infoBox;
        private Rectangle infoBoxRectScores, infoBoxRectCredits;
        private Vector2 creditsStartPos, scoresStartPos;

        #endregion

        public OptionsSelector(MainMenuScreen mainMenu)
        {
            mainMenuRef = mainMenu;

            // The label shows the enum name of the current limit.
            TimeLimitEntry = new MenuEntry("Time Limit - " + GameProperties.timeLimit + " Min.");
            TimeLimitEntry.Font = Fonts.MenuFont;
            // The fixed X and the Y of 0 are overwritten in LoadContent.
            TimeLimitEntry.Position = new Vector2(500, 0);
            // Choosing this entry runs TimeLimitSelected through the Selected event, and the other
            // entries follow the same pattern.
            TimeLimitEntry.Selected += TimeLimitSelected;
            optMenuEntries.Add(TimeLimitEntry);

            BestOfEntry = new MenuEntry("Best of - " + GameProperties.bestOf);
            BestOfEntry.Font = Fonts.MenuFont;
            BestOfEntry.Position = new Vector2(500, 0);
            BestOfEntry.Selected += BestOfSelected;
            optMenuEntries.Add(BestOfEntry);

            SoundFxEntry = new MenuEntry("Sound FX - " + boolToString(GameProperties.soundFX));
            SoundFxEntry.Font = Fonts.MenuFont;
            SoundFxEntry.Position = new Vector2(500, 0);
            SoundFxEntry.Selected += SoundFxSelected;
            optMenuEntries.Add(SoundFxEntry);

            MusicEntry = new MenuEntry("Music - " + boolToString(GameProperties.music));
            MusicEntry.Font = Fonts.MenuFont;
            MusicEntry.Position = new Vector2(500, 0);
            MusicEntry.Selected += MusicSelected;
            optMenuEntries.Add(MusicEntry);

            ScoresCreditsEntry = new MenuEntry("Scores & Credits");
            ScoresCreditsEntry.Font = Fonts.MenuFont;
            ScoresCreditsEntry.Position = new Vector2(500, 0);
            ScoresCreditsEntry.Selected += ScoresCreditsSelected;
            optMenuEntries.Add(ScoresCreditsEntry);
        }

        public void TimeLimitSelected(object sender, EventArgs e)
        {
            string timeLimitTxt = " Min.";
            // Cycles the value and wraps to 0 after timeLimitOptions - 1; with timeLimitOptions of
            // 4 the sequence runs 1, 2, 3, 0, 1 and so on.
            timeLimitMinutes++;
            if (timeLimitMinutes > GameProperties.timeLimitOptions - 1)
                timeLimitMinutes = 0;
            // A value of 0 means an untimed game, and the " Min." suffix is dropped from the
            // label.
            if (timeLimitMinutes == 0)
            {
                GameProperties.timedGame = false;
                timeLimitTxt = "";
            }
            else
                GameProperties.timedGame = true;
            // The counter is cast back to the enum, so the label shows that value's name.
            GameProperties.timeLimit = (TimeLimit)timeLimitMinutes;
            TimeLimitEntry.Text = "Time Limit - " + GameProperties.timeLimit + timeLimitTxt;
        }

        public void BestOfSelected(object sender, EventArgs e)
        {
            // Uses the same wrap as the time limit, but with no special case for 0.
            bestOfCounter++;
            if (bestOfCounter > GameProperties.bestOfOptions - 1)
                bestOfCounter = 0;
            GameProperties.bestOf = (BestOf)bestOfCounter;
            BestOfEntry.Text = "Best Of - " + GameProperties.bestOf;
        }

        public void ScoresCreditsSelected(object sender, EventArgs e)
        {
            // Only the shared state changes here; DrawScoresCredits and OnCancel both depend on
            // this value.
            mainMenuRef.state = MainMenuState.ScoresCredits;
        }

        public void SoundFxSelected(object sender, EventArgs e)
        {
            // Only the flag is flipped here, whereas the music toggle below also pauses or resumes
            // playback at once.
            if (GameProperties.soundFX)
                GameProperties.soundFX = false;
            else
                GameProperties.soundFX = true;
            SoundFxEntry.Text = "Sound FX - " + boolToString(GameProperties.soundFX);

        }

        public void MusicSelected(object sender, EventArgs e)
        {
            // Turning music off pauses it rather than stopping it, so turning it back on resumes
            // from the same point.
            if (GameProperties.music)
            {
                GameProperties.music = false;
                AudioManager.PauseMusic();
            }
            else
            {
                GameProperties.music = true;
                AudioManager.UnpauseMusic();
            }
            MusicEntry.Text = "Music - " + boolToString(GameProperties.music);

        }

        public void LoadContent(ContentManager c)
        {
            menuTexture = c.Load<Texture2D>("GUI\\Buttons\\MenuButton");
            menuSelectedTexture = c.Load<Texture2D>("GUI\\Buttons\\MenuButtonSelected");
            darkTexture = c.Load<Texture2D>("GUI\\Backgrounds\\PauseDarkBG");
            infoBox = c.Load<Texture2D>("GUI\\CharSelect\\InfoBoxSingle");
            // The dark panel starts 35 px below the bottom of the title; for a title at Y 50 that
            // is 150 high, this gives 235.
            darkRect.Y = (int)mainMenuRef.TitlePosition.Y + mainMenuRef.TitleTexture.Height + 35;
            // The scores heading lines up with the title's left edge plus 15 and sits at the top
            // of the dark panel.
            scoresStartPos = new Vector2(GraphicsData.ScreenCenterPoint.X - (mainMenuRef.TitleTexture.Width / 2) + 15, darkRect.Y);
            // The credits heading sits 250 px below the scores heading.
            creditsStartPos = new Vector2(scoresStartPos.X, darkRect.Y + 250);
            // Each info box starts 40 px below its heading and is the same size as the title
            // texture.
            infoBoxRectScores = new Rectangle((int)scoresStartPos.X, (int)scoresStartPos.Y + 40, mainMenuRef.TitleTexture.Width, mainMenuRef.TitleTexture.Height);
            infoBoxRectCredits = new Rectangle((int)creditsStartPos.X, (int)creditsStartPos.Y + 40, infoBoxRectScores.Width, infoBoxRectScores.Height);

            BestOfEntry.Texture = menuTexture;
            BestOfEntry.SelectedTexture = menuSelectedTexture;
            TimeLimitEntry.Texture = menuTexture;
            TimeLimitEntry.SelectedTexture = menuSelectedTexture;
            ScoresCreditsEntry.Texture = menuTexture;
            ScoresCreditsEntry.SelectedTexture = menuSelectedTexture;
            SoundFxEntry.Texture = menuTexture;
            SoundFxEntry.SelectedTexture = menuSelectedTexture;
            MusicEntry.Texture = menuTexture;
            MusicEntry.SelectedTexture = menuSelectedTexture;
            // Buttons are centred horizontally and stacked upwards from Y 580. With 50 px high
            // textures and five entries, entry 4 sits at 580 and entry 0 at 580 - 60 * 4 = 340.
            // This reads Texture, so the assignments above must come first.
            for (int i = 0; i < OptionMenuEntries.Count; i++)
            {
                OptionMenuEntries[i].Position = new Vector2((int)GraphicsData.ScreenCenterPoint.X - (OptionMenuEntries[i].Texture.Width / 2), 580 - ((OptionMenuEntries[i].Texture.Height + 10) * (OptionMenuEntries.Count - 1 - i)));
            }
        }

        public void HandleInput()
        {
            int previousSelectedOption = selectedOption;
            // Moving up from the first entry wraps around to the last.
            if (InputManager.IsActionTriggered(InputManager.Action.CursorUp))
            {
                AudioManager.PlayCue("menu-move");
                selectedOption--;
                if (selectedOption < 0)
                    selectedOption = optMenuEntries.Count - 1;
            }
            // Up and down are checked separately, so if both fire in the same frame the cursor
            // ends where it started.
            if (InputManager.IsActionTriggered(InputManager.Action.CursorDown))
            {
                AudioManager.PlayCue("menu-move");
                selectedOption++;
                if (!(selectedOption < optMenuEntries.Count))
                    selectedOption = 0;
            }
            // Ok takes priority, and Back or ExitGame is only checked when Ok did not fire that
            // frame.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                AudioManager.PlayCue("menu-move");
                OnSelectEntry(selectedOption);
            }
            else if (InputManager.IsActionTriggered(InputManager.Action.Back) || InputManager.IsActionTriggered(InputManager.Action.ExitGame))
            {
                OnCancel();
            }
        }

        /// <summary>
        /// Steps back one level, Options to Main and ScoresCredits to Options; any other state is
        /// left as it is.
        /// </summary>
        protected void OnCancel()
        {
            if (mainMenuRef.state == MainMenuState.Options)
                mainMenuRef.state = MainMenuState.Main;
            else if (mainMenuRef.state == MainMenuState.ScoresCredits)
                mainMenuRef.state = MainMenuState.Options;
        }

        protected void OnSelectEntry(int entryIndex)
        {
            // Indexes with the selectedOption field; HandleInput passes that same value, so both
            // give the same entry.
            optMenuEntries[selectedOption].OnSelectEntry();
        }

        public void DrawScoresCredits(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(darkTexture, darkRect, Color.White);
            spriteBatch.Draw(infoBox, infoBoxRectScores, Color.White);
            spriteBatch.Draw(infoBox, infoBoxRectCredits, Color.White);
            spriteBatch.DrawString(Fonts.Griffon18, "High Scores", scoresStartPos, Color.White);
            // Scores are listed only when IsSavingGame is set; otherwise a not-loaded message is
            // drawn in their place.
            if (GameProperties.IsSavingGame)
            {
                int i = 1;
                int lineHeight = 35;
                int offsetY = 0;
                // Each score gets its own row, numbered from 1 and 35 px apart; the third score is
                // drawn at box Y + 15 + 70.
                foreach (SlashScoreEntry scoreEntry in GameProperties.SaveGameSlot.scores)
                {

                    spriteBatch.DrawString(Fonts.Griffon14, i + "  - " + scoreEntry.name + " - " + scoreEntry.score, new Vector2(infoBoxRectScores.X + 15, infoBoxRectScores.Y + 15 + offsetY), Color.White);
                    offsetY += lineHeight;
                    i++;
                }
            }
            else
                spriteBatch.DrawString(Fonts.Griffon18, "< Data not loaded >", new Vector2(scoresStartPos.X + 215, scoresStartPos.Y + 120), Color.White);
            spriteBatch.DrawString(Fonts.Griffon18, "Credits", creditsStartPos, Color.White);
            // Role labels sit at box X + 15 and names at X + 245, with rows 25 px apart. Art &
            // Design takes two name rows (+40 and +65), so the next role starts at +90.
            spriteBatch.DrawString(Fonts.Griffon14, "Producer/Programmer", new Vector2(infoBoxRectCredits.X + 15, infoBoxRectCredits.Y + 15), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Alex Sample", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 15), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Art & Design", new Vector2(infoBoxRectCredits.X + 15, infoBoxRectCredits.Y + 40), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Jordan Example & Sample Studio", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 40), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Alex Sample, Casey Placeholder", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 65), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Music & Sound FX", new Vector2(infoBoxRectCredits.X + 15, infoBoxRectCredits.Y + 90), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Morgan Sample, Riley Example", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 90), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Additional Music by", new Vector2(infoBoxRectCredits.X + 15, infoBoxRectCredits.Y + 115), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Sample Band, Example Ensemble", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 115), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Writing", new Vector2(infoBoxRectCredits.X + 15, infoBoxRectCredits.Y + 140), Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "-   Taylor Sample", new Vector2(infoBoxRectCredits.X + 245, infoBoxRectCredits.Y + 140), Color.White);
        }

        #region Accessors

        public List<MenuEntry> OptionMenuEntries
        {
            get { return optMenuEntries; }
        }

        public int SelectedOption
        {
            get { return selectedOption; }
            set { selectedOption = value; }
        }

        #endregion

        #region Conversion functions

        /// <summary>
        /// Gives the "on"/"off" text used in the sound and music labels.
        /// </summary>
        public string boolToString(bool b)
        {
            if (b)
                return "on";
            return "off";
        }

        #endregion

    }
}
