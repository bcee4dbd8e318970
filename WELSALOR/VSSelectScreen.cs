#region File Description
// Class used to handle the selection of characters, teams and the arena for Versus mode.
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using welsalor_data;

#endregion

namespace welsalor
{
    /// <summary>
    /// Allows users to chose their character, team and arena for Versus style games
    /// </summary>
    internal class VSSelectScreen : MenuScreen
    {
        private List<WELSALORTeam> teamList = new List<WELSALORTeam>();        
        /// <summary>
        /// Fade step for the hold-to-view-arena effect; alpha values are bytes, so the bounds
        /// checks in HandleInput keep them from wrapping.
        /// </summary>
        private const byte fadeInc = 2;

        // VS Reference
        private Color OpacityColor = new Color(255, 255, 255, 255);
        private Color TextOpacityColor = Color.LightGray;
        private Texture2D[] TeamBG = new Texture2D[4];
        private string SelectStartMessage = "Choose Character";
        /// <summary>
        /// Red tint for the start prompt is made by zeroing G and B in Draw; R stays 255 and alpha
        /// follows the fade.
        /// </summary>
        private Color SelectStartColor = new Color(255, 255, 255, 255);
        private Vector2[] InfoBoxPosition = new Vector2[4];
        private Vector2 LockedOffset = new Vector2(10, 0);
        private bool drawStartButton = true;
        /// <summary>
        /// One selector per controller slot, indexed 0 to 3 by controller number; each has its own
        /// CharMenuEntries list.
        /// </summary>
        private CharacterSelector[] charSelect;
        private OpponentSelector oppSelect;
        /// <summary>
        /// Index of the highlighted character for each of the four slots; it picks the strip frame,
        /// the playerData entry and, at start, the character type.
        /// </summary>
        private int[] charSelectedIndex = new int[4] { 0, 0, 0, 0 };
        private Texture2D charStripTexture;
        private Texture2D charBG;
        private Texture2D NoTeamBG;
        private Texture2D YButton;
        private Texture2D StartButton;
        private Texture2D AButton;
        private Texture2D LeftTrigger;
        private Texture2D RightTrigger;
        private Texture2D DirPad;
        private Vector2 YButtonPos;
        private Vector2 StartButtonPos;
        private Vector2 LeftTriggerPos;
        private Vector2 RightTriggerPos;
        private Vector2 DirPadPos;
        private Vector2 HideMapTextPos;
        private Vector2 SelectStartTextPos;
        private Vector2 SelectMapTextPos;
        private Vector2 ArenaTextPos;
        private Vector2 OpponentTextPos;
        private Vector2 ChooseTeamTextPos;
        private Texture2D InfoBox;
        private Rectangle oppSelectBGRect;
        private Texture2D BackButton;
        private Vector2 BackButtonPosition;
        private Vector2 BackButtonTextPosition;
        private Vector2 JoinTextOffset;
        private Vector2 JoinAOffset;
        /// <summary>
        /// Hidden start position of the overlay, set once in LoadContent to the same value
        /// MapOverPosition starts from.
        /// </summary>
        private Vector2 MapOverStartPosition;
        private Texture2D[] BattleMapPreviews = new Texture2D[8];
        private PlayerData[] playerData = new PlayerData[8];
        private MultiPlayerMenuState menuState;
        /// <summary>
        /// Vertical line shared by the opponent selector and, after the locked texture height, the
        /// row of character panels.
        /// </summary>
        float yLine = GraphicsData.VPort.TitleSafeArea.Top + 95;
        float xCharPos = 0f;
        /// <summary>
        /// Set before the character loop below, because that loop's position formulas need this
        /// value.
        /// </summary>
        bool LoadRequested = false;
        private WELSALORPlayerNumber[] playerNumber = new WELSALORPlayerNumber[] { WELSALORPlayerNumber.Player1, WELSALORPlayerNumber.Player2, WELSALORPlayerNumber.Player3, WELSALORPlayerNumber.Player4 };

        private Texture2D CharSelectBGTexture;
        private Texture2D pauseTexture;
        private Texture2D pauseDark;
        private Texture2D lockedTexture;
        private Vector2 MapOverPosition = new Vector2();
        /// <summary>
        /// Slide-in stops once MapOverPosition.X reaches or passes this value; the 35 pixel step
        /// can overshoot it.
        /// </summary>
        private float MapOverEndX = -40;
        /// <summary>
        /// Pixels per Update that every overlay element moves right during the slide-in.
        /// </summary>
        private int storageMenuSpeed = 35;
        private Texture2D charSelected;
        private Vector2 selectGo;
        private Vector2 oppSelectPosition;
        private bool mapOverLoaded = false;

        private WELSALORCharacterType[] PlayerType = new WELSALORCharacterType[4];
        /// <summary>
        /// Team of each slot; LoadContent starts slot i on team (WELSALORTeam)i, and the D-pad
        /// changes it.
        /// </summary>
        private WELSALORTeam[] playerTeam = new WELSALORTeam[4];
        /// <summary>
        /// Background drawn behind a joined player's panel; it is kept in step with playerTeam in
        /// LoadContent and HandleInput.
        /// </summary>
        private Texture2D[] PlayerTeamColorBG = new Texture2D[4];
        private int charWidth;

        /// <summary>
        /// True once a slot has confirmed an unlocked character; such slots stop stick navigation
        /// and go into the game at start.
        /// </summary>
        private bool[] playersSelected = new bool[] { false, false, false, false };
        /// <summary>
        /// True after a slot's first Ok press; until then the panel shows the join prompt.
        /// </summary>
        private bool[] playerJoined = new bool[] { false, false, false, false };

        private Vector2 startMessagePosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 50, GraphicsData.VPort.TitleSafeArea.Bottom - 50);

        /// <summary>
        /// Refreshed for every controller at the start of each HandleInput pass and read by Draw to
        /// choose the empty panel.
        /// </summary>
        private bool[] controllerConnected = new bool[] { false, false, false, false };
        private IAsyncResult result;
        private object stateobj;
        /// <summary>
        /// Latches after the first accepted start, so holding S or a Start press that several
        /// controllers see in one pass loads the game only once.
        /// </summary>
        private bool startPressedOnce = false;
        private bool opponentSelected = false;

        /// <summary>
        /// With changeProperties false, none of the music, input, game type or menu state setup
        /// runs, and unlock states are not refreshed from the save slot.
        /// </summary>
        private GamePadState currentState;

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public VSSelectScreen(bool changeProperties)
        {
            if(changeProperties)
            {
                AudioManager.PlayMusic("Theme");
                // Input is set up before any selectors exist, so HandleInput can poll all four
                // controllers from the first frame.
                InputManagerMulti.Initialize();
                InputManagerMulti.setUpControllingPlayers();
                GameProperties.gameType = GameType.Multiplayer;
                // HandleInput recomputes this state on every pass, so it holds only until the
                // first input check.
                menuState = MultiPlayerMenuState.ChosePlayers; // Created for Multi-Player selection
            }

            charSelect = new CharacterSelector[4];
            // The opponent selector sits at the left of the title safe area on the shared yLine.
            oppSelectPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left + 70, yLine);
            oppSelect = new OpponentSelector(oppSelectPosition);
            if(changeProperties)
                GameHelper.updateOpponentMenuEntries(GameProperties.SaveGameSlot, oppSelect.OpponentMenuEntries);

            for (int i = 0; i < 4; i++)
            {
                // Each entry records its owner slot, so characterSelected can map the event sender
                // back to playersSelected.
                charSelect[i] = new CharacterSelector();
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; ++j)
                {
                    charSelect[i].CharMenuEntries[j].PlayerNumber = i;
                }
                // Unlock flags are refreshed from the current save slot so locked characters can
                // be drawn and refused.
                if (changeProperties)
                    GameHelper.updateCharMenuEntries(GameProperties.SaveGameSlot, charSelect[i].CharMenuEntries);
            }
            
            for (int player = 0; player < 4; player++)
            {
                for (int i = 0; i < charSelect[player].CharMenuEntries.Count; i++)
                {
                    // Every entry of every slot shares the one characterSelected handler; the
                    // sender's PlayerNumber tells the slots apart.
                    charSelect[player].CharMenuEntries[i].Selected += new EventHandler<EventArgs>(characterSelected);
                }
            }
            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                // Each opponent entry's Selected event is wired to OpponentSelected.
                oppSelect.OpponentMenuEntries[i].Selected += new EventHandler<EventArgs>(OpponentSelected);
            }
        }
        #endregion

        #region Handle Input
        public void OpponentSelected(object sender, EventArgs e)
        {
        }
        #endregion
        #region Load Graphics Content

        /// <summary>
        /// Code that takes place when loading content
        /// </summary>
        public override void LoadContent()
        {

            ContentManager content = ScreenManager.Game.Content;

            charBG = content.Load<Texture2D>(@"GUI\CharSelect\CharSelectBG_VS");
            charStripTexture = content.Load<Texture2D>(@"Character\CharSelectStrip_VS");
            // The strip holds seven equal frames side by side, one per character, matching the
            // seven playerData entries loaded below. For example, a 1400 pixel strip gives 200
            // pixel frames.
            charWidth = charStripTexture.Width / 7;
            charSelected = content.Load<Texture2D>(@"GUI\CharSelect\go_VS");

            TeamBG[0] = content.Load<Texture2D>(@"GUI\CharSelect\BlueTeam_VS");
            TeamBG[1] = content.Load<Texture2D>(@"GUI\CharSelect\RedTeam_VS");
            TeamBG[2] = content.Load<Texture2D>(@"GUI\CharSelect\GreenTeam_VS");
            TeamBG[3] = content.Load<Texture2D>(@"GUI\CharSelect\YellowTeam_VS");
            NoTeamBG = content.Load<Texture2D>(@"GUI\CharSelect\NoTeam_VS");

            InfoBox = content.Load<Texture2D>(@"GUI\CharSelect\InfoBox_VS");

            // The load order here fixes the mapping from charSelectedIndex to stats, so it must
            // match the frame order in the strip.
            playerData[0] = content.Load<PlayerData>(@"Character\Alien\AlienData");
            playerData[1] = content.Load<PlayerData>(@"Character\Cyborg\CyborgData");
            playerData[2] = content.Load<PlayerData>(@"Character\Elf\ElfData");
            playerData[3] = content.Load<PlayerData>(@"Character\Mage\MageData");
            playerData[4] = content.Load<PlayerData>(@"Character\Monkey\MonkeyData");
            playerData[5] = content.Load<PlayerData>(@"Character\Ninja\NinjaData");
            playerData[6] = content.Load<PlayerData>(@"Character\NJDevil\NJDevilData");

            YButton = content.Load<Texture2D>(@"GUI\Buttons\YButton");
            BackButton = content.Load<Texture2D>(@"GUI\Buttons\BackButton");
            StartButton = content.Load<Texture2D>(@"GUI\Buttons\StartButton");
            AButton = content.Load<Texture2D>(@"GUI\Buttons\AButton");
            LeftTrigger = content.Load<Texture2D>(@"GUI\Buttons\LeftTrigger");
            RightTrigger = content.Load<Texture2D>(@"GUI\Buttons\RightTrigger");
            DirPad = content.Load<Texture2D>(@"GUI\Buttons\DirPad");
            // Join prompt offsets are measured from the bottom of the empty team panel, so they
            // follow its texture height.
            JoinTextOffset = new Vector2(55, NoTeamBG.Height - 30);
            JoinAOffset = new Vector2(85, NoTeamBG.Height - 47);

            CharSelectBGTexture = content.Load<Texture2D>(@"GUI\Backgrounds\CharSelectOver");

            pauseTexture = content.Load<Texture2D>(@"GUI\Backgrounds\pauseBG");
            pauseDark = content.Load<Texture2D>(@"GUI\Backgrounds\pauseDarkBG");
            lockedTexture = content.Load<Texture2D>(@"GUI\Backgrounds\charLockedBG");

            // Preview order matches the opponent index, because Draw uses
            // oppSelect.SelectedOpponent directly as the array index.
            BattleMapPreviews[0] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\AlienMapPreview");
            BattleMapPreviews[1] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\CyborgMapPreview");
            BattleMapPreviews[2] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\ElfMapPreview");
            BattleMapPreviews[3] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\MageMapPreview");
            BattleMapPreviews[4] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\MonkeyMapPreview");
            BattleMapPreviews[5] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\NinjaMapPreview");
            BattleMapPreviews[6] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\NJDevilMapPreview");

            oppSelect.LoadContent(content);

            xCharPos = GraphicsData.VPort.TitleSafeArea.Left + 25;

            // The overlay starts fully off the left edge, 10 pixels past its own width, and Update
            // slides it in.
            MapOverStartPosition = new Vector2(-10 - CharSelectBGTexture.Width, GraphicsData.VPort.TitleSafeArea.Top + 15);
            MapOverPosition = new Vector2(-10 - CharSelectBGTexture.Width, GraphicsData.VPort.TitleSafeArea.Top + 15);

            for (int i = 0; i < 4; i++)
            {
                // Casting the slot number to a team puts each slot on a different team by default,
                // and that value indexes TeamBG.
                playerTeam[i] = (WELSALORTeam)i;
                PlayerTeamColorBG[i] = TeamBG[(int)playerTeam[i]];
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                {
                    // The same off-screen shift is applied here, plus the unshifted X of opponent
                    // entry 0 and 200 pixels per slot. This runs before the opponent entries are
                    // shifted below, or entry 0's X would be offset twice.
                    charSelect[i].CharMenuEntries[j].Position = new Vector2(-10 - CharSelectBGTexture.Width + oppSelect.OpponentMenuEntries[0].Position.X + 200 * i, yLine + oppSelect.LockedTexture.Height + 15);
                }
                // Each info box sits 10 pixels below its character panel, measured from entry 0 of
                // that slot.
                InfoBoxPosition[i] = new Vector2(charSelect[i].CharMenuEntries[0].Position.X, charSelect[i].CharMenuEntries[0].Position.Y + charBG.Height + 10);
            }
            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                oppSelect.OpponentMenuEntries[i].Position = new Vector2(-10 - CharSelectBGTexture.Width + oppSelect.OpponentMenuEntries[i].Position.X, oppSelect.OpponentMenuEntries[i].Position.Y);
            }

            // These positions use the already shifted opponent entries, so the button hints also
            // start off screen and slide in together. Indices 0, 2 and 4 need at least five
            // opponent entries.
            YButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X + 40, MapOverPosition.Y + 20);
            StartButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X + 56, (InfoBoxPosition[0].Y + InfoBox.Height + 18));
            SelectStartTextPos = new Vector2(StartButtonPos.X + 50, (InfoBoxPosition[0].Y + InfoBox.Height + 15));
            LeftTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X + 5, MapOverPosition.Y + 15);
            RightTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X + 55, MapOverPosition.Y + 15);
            HideMapTextPos = new Vector2(YButtonPos.X + YButton.Width + 15, MapOverPosition.Y + 30);
            // Dark backing strip behind the arena hints, 10 pixels narrower than the overlay and
            // 155 high; Update slides its X like the other elements.
            oppSelectBGRect = new Rectangle((int)MapOverPosition.X, (int)MapOverPosition.Y + 5, CharSelectBGTexture.Width - 10, 155);
            SelectMapTextPos = new Vector2(RightTriggerPos.X + 60, MapOverPosition.Y + 15);
            ArenaTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X + 70, MapOverPosition.Y + 15);
            OpponentTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X + 70, MapOverPosition.Y + 45);
            DirPadPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X, (InfoBoxPosition[0].Y + InfoBox.Height + 10));
            ChooseTeamTextPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X + 50, (InfoBoxPosition[0].Y + InfoBox.Height + 15));
            BackButtonPosition = new Vector2(MapOverPosition.X + CharSelectBGTexture.Width -162, InfoBoxPosition[0].Y + InfoBox.Height + 60);
            BackButtonTextPosition = new Vector2(BackButtonPosition.X + 42, InfoBoxPosition[0].Y + InfoBox.Height + 57);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draw information to the screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Draw order sets the layering: first the full-screen arena preview, then the darkened
            // strip and overlay, and finally the per-player panels on top.
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            // spriteBatcher
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // NonPremultiplied blending lets the straight alpha in OpacityColor fade textures and
            // text while the Y fade is held.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The preview and the arena/opponent labels are drawn with Color.White, so they stay
            // fully visible while the rest of the overlay fades.
            spriteBatch.Draw(BattleMapPreviews[oppSelect.SelectedOpponent], Vector2.Zero, Color.White);
            spriteBatch.Draw(pauseDark, oppSelectBGRect, Color.White);
            spriteBatch.Draw(CharSelectBGTexture, MapOverPosition, OpacityColor);
            spriteBatch.Draw(LeftTrigger, LeftTriggerPos, Color.White);
            spriteBatch.Draw(RightTrigger, RightTriggerPos, Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Select arena", SelectMapTextPos, Color.White);
            spriteBatch.Draw(YButton, YButtonPos, Color.White);
            spriteBatch.DrawString(Fonts.Griffon14, "Hold to view arena", HideMapTextPos, Color.White);
            spriteBatch.Draw(DirPad, DirPadPos, OpacityColor);
            spriteBatch.DrawString(Fonts.Griffon14, "Change team", ChooseTeamTextPos, OpacityColor);
            spriteBatch.Draw(BackButton, BackButtonPosition, OpacityColor);
            spriteBatch.DrawString(Fonts.Griffon14, "Main Menu", BackButtonTextPosition, OpacityColor);
            spriteBatch.DrawString(Fonts.Griffon14, "Arena: " + GameProperties.ArenaNames[oppSelect.SelectedOpponent], ArenaTextPos, Color.White);
            // The opponent index is cast to a character type for its label, so arena i is shown as
            // fighting character type i.
            spriteBatch.DrawString(Fonts.Griffon14, "Opponent Type: " + (WELSALORCharacterType)oppSelect.SelectedOpponent, OpponentTextPos, Color.White);
            if (drawStartButton)
            {
                spriteBatch.Draw(StartButton, StartButtonPos, OpacityColor);
            }
            // The message is drawn before the state checks below update it, so a change in menu
            // state shows on the next frame.
            spriteBatch.DrawString(Fonts.Griffon14, SelectStartMessage, SelectStartTextPos, SelectStartColor);
            if (menuState == MultiPlayerMenuState.Startable)
            {
                // Even in the Startable state a locked arena turns the prompt red and hides the
                // Start icon; HandleInput checks the same Unlocked flag before starting.
                if (oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked)
                {
                    SelectStartMessage = "Start game";
                    drawStartButton = true;
                    SelectStartColor.B = 255;
                    SelectStartColor.G = 255;
                }
                else
                {
                    SelectStartMessage = "Arena is locked. Pick an open arena";
                    drawStartButton = false;
                    SelectStartColor.B = 0;
                    SelectStartColor.G = 0;
                }
            }
            else
            {
                SelectStartMessage = "Choose Character";
                drawStartButton = false;
                SelectStartColor.B = 255;
                SelectStartColor.G = 255;
            }

            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                OpponentMenuEntry entry = oppSelect.OpponentMenuEntries[i];
                // Only the current opponent is highlighted, and only while this screen is active.
                bool isSelected = IsActive && (i == oppSelect.SelectedOpponent);
                entry.Draw(this, isSelected, gameTime, oppSelect.LockedTexture);
            }

            for (int player = 0; player < 4; player++)
            {
                // Each slot shows only its highlighted entry; the source rectangle picks frame
                // charSelectedIndex from the strip. For example, with 200 pixel frames, index 3
                // gives source x = 600.
                CharMenuEntry entry = charSelect[player].CharMenuEntries[charSelectedIndex[player]];
                Rectangle rectangle = new Rectangle(charWidth * charSelectedIndex[player], 0, charWidth, charStripTexture.Height);
                Vector2 position = new Vector2(entry.Position.X, entry.Position.Y);
                selectGo = new Vector2(entry.Position.X + 6, entry.Position.Y + 184);
                Vector2 charDrawPosition = new Vector2(entry.Position.X + 10, entry.Position.Y + 25);
                
                // Panel has three looks: empty team background with no controller, empty
                // background with a "Press A" prompt when connected but not joined, and team
                // colour with the character once joined.
                if (!controllerConnected[player])
                {
                    spriteBatch.Draw(NoTeamBG, position, OpacityColor);
                    spriteBatch.Draw(charBG, position, OpacityColor);
                }
                else if (!playerJoined[player])
                {
                    spriteBatch.Draw(NoTeamBG, position, OpacityColor);
                    spriteBatch.Draw(charBG, position, OpacityColor);
                    Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon14, "Press ", (position + JoinTextOffset), OpacityColor);
                    // The A button icon is drawn at 65% scale to fit inside the join prompt line.
                    spriteBatch.Draw(AButton, position + JoinAOffset, null, OpacityColor, 0.0f, Vector2.Zero, .65f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(PlayerTeamColorBG[player], position, OpacityColor);
                    spriteBatch.Draw(charBG, position, OpacityColor);
                    // Locked characters can still be browsed; they get a locked overlay and label,
                    // and characterSelected will not confirm them.
                    if (!charSelect[player].CharMenuEntries[charSelectedIndex[player]].Unlocked)
                    {
                        spriteBatch.Draw(lockedTexture, position, new Rectangle(0, 0, charBG.Width, charBG.Height), OpacityColor);
                        spriteBatch.DrawString(Fonts.Griffon14, "Locked", position + LockedOffset, OpacityColor);
                    }
                    spriteBatch.Draw(charStripTexture, charDrawPosition, rectangle, OpacityColor);
                }
                // The "go" marker is drawn for confirmed slots no matter which of the three panel
                // looks was chosen.
                if (playersSelected[player])
                {
                    spriteBatch.Draw(charSelected, selectGo, OpacityColor);
                }
                spriteBatch.Draw(InfoBox, InfoBoxPosition[player], OpacityColor);
                if(playerJoined[player])
                {
                    int offsetY = 10;
                    int offsetX = 10;
                    int yIncrement = 20;
                    // Stats come from playerData at the highlighted index, so the three lines
                    // change as the stick moves; each line is 20 pixels below the previous one.
                    spriteBatch.DrawString(Fonts.Griffon12, "Name: " + playerData[charSelectedIndex[player]].Name, new Vector2(InfoBoxPosition[player].X + offsetX, InfoBoxPosition[player].Y + offsetY), TextOpacityColor);
                    offsetY += yIncrement;
                    spriteBatch.DrawString(Fonts.Griffon12, "HP: " + playerData[charSelectedIndex[player]].Health, new Vector2(InfoBoxPosition[player].X + offsetX, InfoBoxPosition[player].Y + offsetY), TextOpacityColor);
                    offsetY += yIncrement;
                    spriteBatch.DrawString(Fonts.Griffon12, "MP: " + playerData[charSelectedIndex[player]].Mana, new Vector2(InfoBoxPosition[player].X + offsetX, InfoBoxPosition[player].Y + offsetY), TextOpacityColor);
                }
            }
            spriteBatch.End();
        }
        #endregion

        /// <summary>
        /// Raised through an entry's Selected event. Locked entries are ignored, so a player can
        /// only confirm an unlocked character.
        /// </summary>
        public void characterSelected(object sender, EventArgs e)
        {
            CharMenuEntry entry = (CharMenuEntry)sender;
            if (entry.Unlocked)
            {
                playersSelected[entry.PlayerNumber] = true;
            }
        }
        
        /// <summary>
        /// Joins the player, or selects the highlighted character once the player has joined.
        /// </summary>
        protected void OnSelectEntry(CharacterSelector characterSelector, int playerIndex)
        {
            // Ok acts in two stages: the first press only joins the slot, and later presses select
            // the highlighted entry, which reaches characterSelected through the Selected
            // subscription.
            if(menuState == MultiPlayerMenuState.ChosePlayers || menuState == MultiPlayerMenuState.Startable)
            {
                if(!playerJoined[playerIndex])
                    playerJoined[playerIndex] = true;
                else
                    characterSelector.CharMenuEntries[charSelectedIndex[playerIndex]].OnSelectEntry();
            }
        }


        #region Handle Input

        /// <summary>
        /// Handles each controller's input for teams, arena, characters, starting and leaving
        /// </summary>
        public override void HandleInput()
        {
            // Every per-controller check runs once per PlayerIndex, One through Four, and the cast
            // gives array index 0 to 3.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                int controller = (byte)i;
                controllerConnected[controller] = InputManagerMulti.IsGamePadConnected(controller);
                // Team changes work even before a player joins, so a slot can choose its colour
                // first. Only one direction is applied per pass.
                if (InputManagerMulti.IsGamePadDPadLeftTriggered(controller))
                {
                    playerTeam[controller] = WELSALORTeam.BlueTeamOne;
                    PlayerTeamColorBG[controller] = TeamBG[0];
                }
                else if (InputManagerMulti.IsGamePadDPadRightTriggered(controller))
                {
                    playerTeam[controller] = WELSALORTeam.RedTeamTwo;
                    PlayerTeamColorBG[controller] = TeamBG[1];
                }
                else if (InputManagerMulti.IsGamePadDPadUpTriggered(controller))
                {
                    playerTeam[controller] = WELSALORTeam.GreenTeamThree;
                    PlayerTeamColorBG[controller] = TeamBG[2];
                }
                else if (InputManagerMulti.IsGamePadDPadDownTriggered(controller))
                {
                    playerTeam[controller] = WELSALORTeam.YellowTeamFour;
                    PlayerTeamColorBG[controller] = TeamBG[3];
                }

                // Right or Left trigger
                if (InputManagerMulti.IsGamePadLeftTriggerTriggered(controller) || (controller == 0 && InputManager.IsKeyTriggered(Keys.L)))
                {
                    AudioManager.PlayCue("menu-move");
                    if(!opponentSelected)
                        oppSelect.SelectedOpponent -= 1;
                    // The wrap check runs even without the decrement, keeping the index inside the
                    // entry list. For example, with 7 entries, 0 minus 1 becomes 6.
                    if (oppSelect.SelectedOpponent < 0)
                        oppSelect.SelectedOpponent = oppSelect.OpponentMenuEntries.Count - 1;
                }
                else if (InputManagerMulti.IsGamePadRightTriggerTriggered(controller) || (controller == 0 && InputManager.IsKeyTriggered(Keys.R)))
                {
                    AudioManager.PlayCue("menu-move");
                    if (!opponentSelected)
                        oppSelect.SelectedOpponent += 1;
                    // The wrap mirrors the left trigger: with 7 entries, 6 plus 1 wraps to 0.
                    if (oppSelect.SelectedOpponent >= oppSelect.OpponentMenuEntries.Count)
                        oppSelect.SelectedOpponent = 0;
                }

                // Up or Down left stick
                if (InputManagerMulti.IsGamePadLeftStickUpTriggered(controller))
                {
                    // Browsing is only allowed for a joined slot that has not confirmed;
                    // confirming locks the highlighted character until OnCancel.
                    if (!playersSelected[controller] && playerJoined[controller])
                    {
                        charSelectedIndex[controller]--;
                        AudioManager.PlayCue("menu-move");
                    }
                    if (charSelectedIndex[controller] < 0)
                        charSelectedIndex[controller] = charSelect[controller].CharMenuEntries.Count - 1;
                }
                if (InputManagerMulti.IsGamePadLeftStickDownTriggered(controller))
                {
                    if (!playersSelected[controller] && playerJoined[controller])
                    {
                        charSelectedIndex[controller]++;
                        AudioManager.PlayCue("menu-move");
                    }
                    // Downward wrap: with 7 entries, moving down from index 6 returns to 0.
                    if (charSelectedIndex[controller] >= charSelect[controller].CharMenuEntries.Count)
                        charSelectedIndex[controller] = 0;
                }

                // Ok and cancel buttons used on per controller basis to change selected character
                if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, controller))
                {
                    OnSelectEntry(charSelect[controller], controller);
                }
                else if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, controller) || InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.ExitGame, controller))
                {
                    OnCancel(controller);
                }
                if (InputManagerMulti.IsGamePadStartPressed(controller) || Keyboard.GetState().IsKeyDown(Keys.Tab))
                {
                }
                // The fade sits inside the per-controller loop, so one HandleInput pass can change
                // alpha by up to four steps of 2. The bounds stop it at 1 going down (255, 253,
                // ... 3, 1) and at 253 going up, so the byte never wraps.
                if (InputManager.IsGamePadYPressed() || Keyboard.GetState().IsKeyDown(Keys.F))
                {
                    if (OpacityColor.A > 2)
                    {
                        OpacityColor.A -= fadeInc;
                        TextOpacityColor.A -= fadeInc;
                        SelectStartColor.A -= fadeInc;
                    }
                }
                else
                {
                    if (OpacityColor.A < 253)
                    {
                        OpacityColor.A += fadeInc;
                        TextOpacityColor.A += fadeInc;
                        SelectStartColor.A += fadeInc;
                    }
                }

                // Only the controlling player's Back press leaves for the main menu; other
                // controllers' Back presses are handled as cancel above.
                if (controller == (int)InputManager.controllingPlayer && InputManager.IsGamePadBackTriggered())
                {
                    GameLoadingScreen.LoadMenuScreen(ScreenManager, new MainMenuScreen());
                    ExitScreen();
                }

                if (InputManagerMulti.IsGamePadStartTriggered(controller) || Keyboard.GetState().IsKeyDown(Keys.S))
                {
                    // Starting needs a Startable state and an unlocked arena, the same conditions
                    // Draw uses to show the Start prompt.
                    if (menuState == MultiPlayerMenuState.Startable && oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked)
                    {
                        if (!startPressedOnce)
                        {
                            PlayerManager pm = new PlayerManager();
                            for (int j = 0; j < 4; j++)
                            {
                                if (playersSelected[j])
                                {
                                    // Only confirmed slots get a player; the character type comes
                                    // from the highlighted index and the team from playerTeam.
                                    // Unconfirmed joined slots are left out.
                                    pm.createAddPlayer((WELSALORCharacterType)charSelectedIndex[j], (PlayerIndex)j, playerNumber[j], playerTeam[j], false);
                                }
                            }
                            // The opponent index is also cast straight to the arena, so the index
                            // order must match the Arena order.
                            GameLoadingScreen.LoadVSGame(ScreenManager, pm, (Arena)oppSelect.SelectedOpponent);
                        }
                        startPressedOnce = true;
                    }
                }
                
                // The start condition is rebuilt from scratch on each pass: the teams of confirmed
                // slots are gathered, then compared.
                int selectedCharacters = 0;
                teamList.Clear();
                for (int j = 0; j < 4; j++)
                {
                    if (playersSelected[j])
                    {
                        selectedCharacters++;
                        teamList.Add(playerTeam[j]);
                    }
                }
                bool allSame = true;
                // With zero or one confirmed slot, allSame stays true; with more, any team that
                // differs from the first clears it. For example, Blue and Red clears it, while
                // Blue and Blue keeps it.
                if (teamList.Count > 1)
                {
                    WELSALORTeam first = teamList[0];
                    foreach (WELSALORTeam team in teamList)
                    {
                        if (first == team)
                            allSame = true;
                        else
                        {
                            allSame = false;
                            break;
                        }
                    }
                }
                // A game can start only with at least two confirmed players on at least two
                // different teams. For example, three players all on Green stay in ChosePlayers.
                if (selectedCharacters > 1 && !allSame)
                    menuState = MultiPlayerMenuState.Startable;
                else
                    menuState = MultiPlayerMenuState.ChosePlayers;
            }
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Slide-in animation: each frame moves every overlay element right by
            // storageMenuSpeed. For example, with a 1000 pixel overlay it starts at X = -1010 and
            // stops after 28 frames at X = -30.
            if (!mapOverLoaded)
            {
                MapOverPosition.X += storageMenuSpeed;
                oppSelectBGRect.X += storageMenuSpeed;
                YButtonPos.X += storageMenuSpeed;
                LeftTriggerPos.X += storageMenuSpeed;
                RightTriggerPos.X += storageMenuSpeed;
                HideMapTextPos.X += storageMenuSpeed;
                SelectMapTextPos.X += storageMenuSpeed;
                StartButtonPos.X += storageMenuSpeed;
                SelectStartTextPos.X += storageMenuSpeed;
                ArenaTextPos.X += storageMenuSpeed;
                OpponentTextPos.X += storageMenuSpeed;
                DirPadPos.X += storageMenuSpeed;
                ChooseTeamTextPos.X += storageMenuSpeed;
                BackButtonPosition.X += storageMenuSpeed;
                BackButtonTextPosition.X += storageMenuSpeed;

                for (int i = 0; i < 4; i++)
                {
                    InfoBoxPosition[i].X += storageMenuSpeed;
                    // Entry positions are rebuilt as new vectors, because the Position value is
                    // replaced through the property rather than changed in place.
                    for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                    {
                        charSelect[i].CharMenuEntries[j].Position = new Vector2(charSelect[i].CharMenuEntries[j].Position.X + storageMenuSpeed, charSelect[i].CharMenuEntries[j].Position.Y);
                    }
                }
                for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
                {
                    oppSelect.OpponentMenuEntries[i].Position = new Vector2(oppSelect.OpponentMenuEntries[i].Position.X + storageMenuSpeed, oppSelect.OpponentMenuEntries[i].Position.Y);
                }

                // The check follows the move, so the last step can end past MapOverEndX; after
                // that, positions stay fixed.
                if (MapOverPosition.X >= MapOverEndX)
                    mapOverLoaded = true;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Support Methods

        /// <summary>
        /// Cancelling only undoes a confirmation, so the slot can browse again. An unconfirmed slot
        /// is left as it is, and nothing here un-joins a player.
        /// </summary>
        protected void OnCancel(int index)
        {
            if (playersSelected[index])
            {
                playersSelected[index] = false;
            }
        }

        public void createGame()
        {
        }
        #endregion
    }
}
