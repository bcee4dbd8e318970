/*
 * Runs the Slayer-mode character select screen for up to four local players, who share one team
 * and one arena choice. The constructor builds one character selector per player slot plus an
 * arena selector and attaches the Selected handlers. LoadContent loads textures and character data
 * and places every element one panel-width off the left edge; Update then slides them all right
 * each frame until the panel arrives. HandleInput polls each slot for joining, browsing, locking
 * in, team and arena changes, fading and starting, and keeps the per-slot flags and menuState that
 * Draw reads. Draw renders each slot according to those flags and rewrites the start prompt for
 * the next frame.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using welsalor_data;
#endregion

namespace welsalor
{
    /// <summary>
    /// The Char Select screen displays the name of a character and a few of their stats
    /// when they are highlighted.
    /// </summary>
    class SlayerSelectScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Alpha step for the fade. Because the fade runs once per slot inside HandleInput's loop,
        /// one HandleInput call can move alpha by up to 8.
        /// </summary>
        const byte fadeInc = 2;
        /// <summary>
        /// One selector per player slot, 0 to 3. Every entry in slot i carries PlayerNumber i, so
        /// the shared characterSelected handler knows which slot to lock in.
        /// </summary>
        CharacterSelector[] charSelect;
        SlayerSelector oppSelect;
        Rectangle oppSelectBGRect;

        /// <summary>
        /// Highlighted character per slot. The same number picks the slot's menu entry, the
        /// portrait column in charStripTexture and the playerData record, and it is cast to
        /// WELSALORCharacterType when the game starts, so all four orderings must agree.
        /// </summary>
        int[] charSelectedIndex = new int[4];
        /// <summary>
        /// Maps slot i to the player-number value passed to createAddPlayer.
        /// </summary>
        WELSALORPlayerNumber[] playerNumber = new WELSALORPlayerNumber[]{WELSALORPlayerNumber.Player1,
                                                      WELSALORPlayerNumber.Player2, WELSALORPlayerNumber.Player3, WELSALORPlayerNumber.Player4};
        /// <summary>
        /// Tint for the panel, the player cards and some prompts. Only its alpha changes: it goes
        /// down while Y or F is held so the arena preview shows through.
        /// </summary>
        Color OpacityColor = new Color(255, 255, 255, 255);
        Color TextOpacityColor = Color.LightGray;
        /// <summary>
        /// Rewritten at the end of each Draw call, so the text drawn is always the one chosen
        /// during the previous frame.
        /// </summary>
        String SelectStartMessage = "Choose Character";
        Color SelectStartColor = new Color(255, 255, 255, 255);
        Vector2[] InfoBoxPosition = new Vector2[4];
        Vector2 LockedOffset = new Vector2(10, 0);
        bool drawStartButton = true;
        Texture2D[] BattleMapPreviews = new Texture2D[8];
        PlayerData[] playerData = new PlayerData[8];

        /// <summary>
        /// Top of the arena row; the character cards sit below it by the height of the arena lock
        /// texture plus 15.
        /// </summary>
        float yLine = GraphicsData.VPort.TitleSafeArea.Top + 95;
        float xCharPos = 0f;

        MultiPlayerMenuState menuState;

        Texture2D charStripTexture;
        Texture2D charBG, NoTeamBG;
        Texture2D[] TeamBG = new Texture2D[4];
        Texture2D YButton, StartButton, AButton;
        Texture2D LeftTrigger, RightTrigger, DirPad;
        Texture2D lockedTexture;
        Vector2 YButtonPos, StartButtonPos, LeftTriggerPos, RightTriggerPos, DirPadPos;
        Vector2 HideMapTextPos, SelectStartTextPos, SelectMapTextPos, ArenaTextPos, OpponentTextPos, ChooseTeamTextPos;
        Texture2D InfoBox;
        Texture2D BackButton;
        Vector2 BackButtonPosition, BackButtonTextPosition;
        Vector2 JoinTextOffset, JoinAOffset;

        Vector2 MapOverPosition = new Vector2(), MapOverStartPosition;
        /// <summary>
        /// The slide-in stops once MapOverPosition.X reaches this value.
        /// </summary>
        float MapOverEndX = -40;
        Texture2D CharSelectBGTexture;
        Texture2D pauseTexture, pauseDark;
        Texture2D charSelected;
        Vector2 selectGo;

        bool LoadRequested = false;
        /// <summary>
        /// Pixels moved per Update call by every element while the panel slides in.
        /// </summary>
        int storageMenuSpeed = 35;
        /// <summary>
        /// Set once the slide-in has finished; after that, positions stay fixed.
        /// </summary>
        bool mapOverLoaded = false;

        WELSALORCharacterType[] PlayerType = new WELSALORCharacterType[4];
        /// <summary>
        /// One team shared by everyone. Any player's D-pad changes it and all four backgrounds, and
        /// every player created at start receives it.
        /// </summary>
        WELSALORTeam playerTeam = WELSALORTeam.BlueTeamOne;
        Texture2D[] PlayerTeamColorBG = new Texture2D[4];
        Vector2 startMessagePosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 50,
                                                GraphicsData.VPort.TitleSafeArea.Bottom - 50);
        /// <summary>
        /// Per-slot flags. controllerConnected is refreshed on every HandleInput call. playerJoined
        /// is set by the first Ok press and is not cleared in this class. playersSelected is set by
        /// locking in an unlocked character and cleared by OnCancel.
        /// </summary>
        bool[] playersSelected = new bool[4], playerJoined = new bool[4],
               controllerConnected = new bool[4];

        Vector2 oppSelectPosition;

        int charWidth;
        IAsyncResult result;
        object stateobj;
        GamePadState currentState;
        /// <summary>
        /// Blocks a second game load. S is tested as held and the start check repeats for each
        /// slot, so without this flag one press could load the game several times.
        /// </summary>
        bool startPressedOnce = false;
        /// <summary>
        /// While true, the triggers leave the arena selection unchanged.
        /// </summary>
        bool opponentSelected = false;
        
        #endregion

        
        #region Initialization

        /// <summary>
        /// Constructor.  
        /// </summary>
        public SlayerSelectScreen(bool changeProperties)
        {
            // Load music if one wants to
            if (changeProperties)
            {
                AudioManager.PlayMusic("Theme");
            }

            // When changeProperties is false, input setup, the game type, menuState and the
            // save-slot unlock updates are all skipped, and menuState keeps its default value.
            if (changeProperties)
            {
                InputManagerMulti.Initialize();
                InputManagerMulti.setUpControllingPlayers();
                
                GameProperties.gameType = GameType.Slayer;
                menuState = MultiPlayerMenuState.ChosePlayers;
            }
            charSelect = new CharacterSelector[4];
            oppSelectPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left+70, yLine);
            oppSelect = new SlayerSelector(oppSelectPosition);
            // Marks each arena entry locked or unlocked from the current save slot.
            if (changeProperties)
                GameHelper.updateOpponentMenuEntries(GameProperties.SaveGameSlot, oppSelect.OpponentMenuEntries);
            for (int i = 0; i < 4; i++)
            {
                charSelect[i] = new CharacterSelector();
                // Tags each entry with its owning slot so characterSelected can find it from the
                // sender alone.
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                    charSelect[i].CharMenuEntries[j].PlayerNumber = i;
                if (changeProperties)
                    GameHelper.updateCharMenuEntries(GameProperties.SaveGameSlot, charSelect[i].CharMenuEntries);
            }
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                {
                    // Every entry of every slot feeds the same handler, which tells the slots
                    // apart by the entry's PlayerNumber.
                    charSelect[i].CharMenuEntries[j].Selected += new EventHandler<EventArgs>(characterSelected);
                }
            }

            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                oppSelect.OpponentMenuEntries[i].Selected += new EventHandler<EventArgs>(OpponentSelected);
            }
        }

        /// <summary>
        /// Attached to every arena entry's Selected event. Its body is empty, so arena changes come
        /// only from the triggers in HandleInput.
        /// </summary>
        public void OpponentSelected(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            charBG = content.Load<Texture2D>("GUI\\CharSelect\\CharSelectBG_VS");
            charStripTexture = content.Load<Texture2D>("Character\\CharSelectStrip_VS");
            // Seven portraits sit side by side in the strip. For example, a strip 1400 wide gives
            // charWidth 200, and character 3 is read from x 600.
            charWidth = charStripTexture.Width / 7;
            charSelected = content.Load<Texture2D>("GUI\\CharSelect\\go_VS");

            // The order must match WELSALORTeam's numeric values, because the loop below indexes
            // TeamBG with (int)playerTeam, and HandleInput uses indexes 0 to 3 for Blue, Red,
            // Green and Yellow.
            TeamBG[0] = content.Load<Texture2D>("GUI\\CharSelect\\BlueTeam_VS");
            TeamBG[1] = content.Load<Texture2D>("GUI\\CharSelect\\RedTeam_VS");
            TeamBG[2] = content.Load<Texture2D>("GUI\\CharSelect\\GreenTeam_VS");
            TeamBG[3] = content.Load<Texture2D>("GUI\\CharSelect\\YellowTeam_VS");
            NoTeamBG = content.Load<Texture2D>("GUI\\CharSelect\\NoTeam_VS");
            InfoBox = content.Load<Texture2D>("GUI\\CharSelect\\InfoBox_VS");
            lockedTexture = content.Load<Texture2D>("GUI\\Backgrounds\\charLockedBG");
            // The order must match the portrait columns and the character entries, because Draw
            // reads playerData[charSelectedIndex[i]].
            playerData[0] = content.Load<PlayerData>("Character\\Alien\\AlienData");
            playerData[1] = content.Load<PlayerData>("Character\\Cyborg\\CyborgData");
            playerData[2] = content.Load<PlayerData>("Character\\Elf\\ElfData");
            playerData[3] = content.Load<PlayerData>("Character\\Mage\\MageData");
            playerData[4] = content.Load<PlayerData>("Character\\Monkey\\MonkeyData");
            playerData[5] = content.Load<PlayerData>("Character\\Ninja\\NinjaData");
            playerData[6] = content.Load<PlayerData>("Character\\NJDevil\\NJDevilData");
            YButton = content.Load<Texture2D>("GUI\\Buttons\\YButton");
            BackButton = content.Load<Texture2D>("GUI\\Buttons\\BackButton");
            StartButton = content.Load<Texture2D>("GUI\\Buttons\\StartButton");
            AButton = content.Load<Texture2D>("GUI\\Buttons\\AButton");
            LeftTrigger = content.Load<Texture2D>("GUI\\Buttons\\LeftTrigger");
            RightTrigger = content.Load<Texture2D>("GUI\\Buttons\\RightTrigger");
            DirPad = content.Load<Texture2D>("GUI\\Buttons\\DirPad");

            // Offsets from a card's corner for the "Press" text and the scaled A button shown to
            // connected players who have not joined.
            JoinTextOffset = new Vector2(55f, NoTeamBG.Height - 30);
            JoinAOffset = new Vector2(85f, NoTeamBG.Height - 47);
            CharSelectBGTexture = content.Load<Texture2D>("GUI\\Backgrounds\\CharSelectOver");
            pauseTexture = content.Load<Texture2D>("GUI\\Backgrounds\\pauseBG");
            pauseDark = content.Load<Texture2D>("GUI\\Backgrounds\\pauseDarkBG");

            // Indexed by SelectedOpponent, so the order must follow the arena entries.
            BattleMapPreviews[0] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\MoonPreview");
            BattleMapPreviews[1] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\ChipPreview");
            BattleMapPreviews[2] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\GrassPreview");
            BattleMapPreviews[3] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\DungeonPreview");
            BattleMapPreviews[4] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\ChessPreview");
            BattleMapPreviews[5] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\DesertPreview");
            BattleMapPreviews[6] = content.Load<Texture2D>("Maps\\SlayerMapTextures\\Preview\\SnowPreview");

            oppSelect.LoadContent(content);
            xCharPos = GraphicsData.VPort.TitleSafeArea.Left+25;
            // Everything starts one panel-width plus 10 pixels left of the screen, so Update can
            // slide it in.
            MapOverStartPosition = new Vector2( -10 - CharSelectBGTexture.Width,
                                            GraphicsData.VPort.TitleSafeArea.Top + 15);
            MapOverPosition = new Vector2(-10 - CharSelectBGTexture.Width,
                                            GraphicsData.VPort.TitleSafeArea.Top+15);
            // Every slot starts with the background of the initial team.
            for (int i = 0; i < 4; i++)
            {
                PlayerTeamColorBG[i] = TeamBG[(int)playerTeam];
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                {
                    // All entries of slot i share one position, 200 pixels apart per slot. This
                    // reads opponent entry 0's X before the loop below shifts it, so both lists
                    // get the same single left shift; swapping the loops would shift the cards
                    // twice.
                    charSelect[i].CharMenuEntries[j].Position = new Vector2( -10 - CharSelectBGTexture.Width + oppSelect.OpponentMenuEntries[0].Position.X+200*i,
                                                            yLine + oppSelect.LockedTexture.Height+15);
                }
                // Each info box sits 10 pixels below its slot's card.
                InfoBoxPosition[i] = new Vector2(charSelect[i].CharMenuEntries[0].Position.X,
                                        (charSelect[i].CharMenuEntries[0].Position.Y + charBG.Height + 10));
            }

            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                oppSelect.OpponentMenuEntries[i].Position = new Vector2((-10 - CharSelectBGTexture.Width) + (oppSelect.OpponentMenuEntries[i].Position.X),
                                            (oppSelect.OpponentMenuEntries[i].Position.Y));
            }
            

            // The prompt positions are derived from the already shifted arena entries, so they
            // start off-screen too. Entries 0, 2 and 4 are read, so at least five arena entries
            // must exist.
            YButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X + 40,
                                        MapOverPosition.Y + 20);
            StartButtonPos = new Vector2(oppSelect.OpponentMenuEntries[2].Position.X + 56,
                                        InfoBoxPosition[0].Y + InfoBox.Height + 18);
            SelectStartTextPos = new Vector2(StartButtonPos.X + 50,
                                        InfoBoxPosition[0].Y + InfoBox.Height + 15);
            LeftTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X +5,
                                        MapOverPosition.Y + 15);
            RightTriggerPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X + 55,
                                        MapOverPosition.Y + 15);
            HideMapTextPos = new Vector2(YButtonPos.X + YButton.Width + 15,
                                        MapOverPosition.Y + 30);
            // A dark band 155 high behind the arena row, starting 5 pixels below the panel's top.
            oppSelectBGRect = new Rectangle((int)MapOverPosition.X,
                                        (int)MapOverPosition.Y+5,
                                        CharSelectBGTexture.Width - 10,
                                        155);
            SelectMapTextPos = new Vector2(RightTriggerPos.X + 60,
                                        MapOverPosition.Y + 15);
            ArenaTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X + 70,
                                        MapOverPosition.Y + 15);
            OpponentTextPos = new Vector2(oppSelect.OpponentMenuEntries[4].Position.X + 70,
                                        MapOverPosition.Y + 45);
            DirPadPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X,
                                            InfoBoxPosition[0].Y + InfoBox.Height + 10);
            ChooseTeamTextPos = new Vector2(oppSelect.OpponentMenuEntries[0].Position.X + 50,
                                        InfoBoxPosition[0].Y + InfoBox.Height + 15);
            BackButtonPosition = new Vector2(MapOverPosition.X + CharSelectBGTexture.Width - 162,
                                        InfoBoxPosition[0].Y + InfoBox.Height + 60);
            BackButtonTextPosition = new Vector2(BackButtonPosition.X + 42,
                                        InfoBoxPosition[0].Y + InfoBox.Height + 57);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Draws the Char Select screen.  Many of the symbols are hand
        /// drawn into this screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clear Screen
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            // Paint the background in.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Where the map is being drawn.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                // Background Map
                spriteBatch.Draw(BattleMapPreviews[oppSelect.SelectedOpponent], Vector2.Zero, Color.White);

                // Hide Map View Overlay
                spriteBatch.Draw(pauseDark, oppSelectBGRect, Color.White);

                // The panel uses OpacityColor, so it fades while Y or F is held, revealing the
                // preview underneath.
                spriteBatch.Draw(CharSelectBGTexture, MapOverPosition, OpacityColor);
                //Button Prompts
                spriteBatch.Draw(LeftTrigger, LeftTriggerPos, Color.White);
                // The trigger and Y prompts are drawn in plain white, so they stay visible while
                // the panel fades; the team and Main Menu prompts below fade with it.
                spriteBatch.Draw(RightTrigger, RightTriggerPos, Color.White);
                spriteBatch.DrawString(Fonts.Griffon14, "Select arena", SelectMapTextPos, Color.White);
                spriteBatch.Draw(YButton, YButtonPos, Color.White);
                spriteBatch.DrawString(Fonts.Griffon14, "Hold to view arena", HideMapTextPos, Color.White);
                spriteBatch.Draw(DirPad, DirPadPos, OpacityColor);
                spriteBatch.DrawString(Fonts.Griffon14, "Change team", ChooseTeamTextPos, OpacityColor);
                spriteBatch.Draw(BackButton, BackButtonPosition, OpacityColor);
                spriteBatch.DrawString(Fonts.Griffon14, "Main Menu", BackButtonTextPosition, OpacityColor);
                //Slayer Arena Information
            spriteBatch.DrawString(Fonts.Griffon14, "Arena: " + GameProperties.SlayerArenaNames[oppSelect.SelectedOpponent], ArenaTextPos, Color.White);
            // The arena index is cast directly to a character type, so arena n names the nth
            // WELSALORCharacterType value as the opponent.
            spriteBatch.DrawString(Fonts.Griffon14, "Opponent Type: " + (WELSALORCharacterType)oppSelect.SelectedOpponent, OpponentTextPos, Color.White);
                //Starting Game
            if (drawStartButton == true)
            {
                spriteBatch.Draw(StartButton, StartButtonPos, OpacityColor);
            }
            // Drawn before the block below updates it, so this shows the message and colour chosen
            // in the previous Draw call.
            spriteBatch.DrawString(Fonts.Griffon14, SelectStartMessage, SelectStartTextPos, SelectStartColor);
            // Startable with an unlocked arena gives a white "Start game" prompt. A locked arena
            // turns the text red by zeroing green and blue and hides the Start button. Otherwise
            // the prompt asks players to choose a character.
            if (menuState == MultiPlayerMenuState.Startable)
            {
                if (oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked == true)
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
            }else{
                SelectStartMessage = "Choose Character";
                drawStartButton = false;
                SelectStartColor.B = 255;
                SelectStartColor.G = 255;
            }

            // Draw the other menu items.
            for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
            {
                OpponentMenuEntry menuEntry = oppSelect.OpponentMenuEntries[i];
                // Only the current arena entry is highlighted, and only while this screen is
                // active.
                menuEntry.Draw(this, IsActive && (i == oppSelect.SelectedOpponent), gameTime, oppSelect.LockedTexture);
            }

            for (int i = 0; i < 4; i++)
            {
                // Each slot draws only its currently highlighted entry, at that entry's position.
                CharMenuEntry menuEntry = charSelect[i].CharMenuEntries[charSelectedIndex[i]];
                // Picks the portrait column for the highlighted character from the strip.
                Rectangle source = new Rectangle(charWidth * charSelectedIndex[i], 0, charWidth, charStripTexture.Height);
                Vector2 position = new Vector2(menuEntry.Position.X, menuEntry.Position.Y);
                // Position of the "go" marker near the bottom of the card.
                selectGo = new Vector2(menuEntry.Position.X + 6, menuEntry.Position.Y + 184);
                Vector2 positionText = new Vector2(menuEntry.Position.X+10, menuEntry.Position.Y + 25);
                // A slot without a controller shows an empty card. A connected slot that has not
                // joined adds the join prompt. A joined slot shows its team colour, the portrait
                // and, for a locked character, the lock overlay.
                if(!controllerConnected[i]){//if the controller is no connected
                    spriteBatch.Draw(NoTeamBG, position, OpacityColor);
                    spriteBatch.Draw(charBG, position, OpacityColor);

                }else{
                    if(!playerJoined[i]){//If the person hasn't joined
                        spriteBatch.Draw(NoTeamBG, position, OpacityColor);
                        spriteBatch.Draw(charBG, position, OpacityColor);

                        Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon14, "Press ", position + JoinTextOffset, OpacityColor);
                        spriteBatch.Draw(AButton, position + JoinAOffset, null, OpacityColor, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 0);
                    }else{
                        spriteBatch.Draw(PlayerTeamColorBG[i], position, OpacityColor);
                        spriteBatch.Draw(charBG, position, OpacityColor);

                        if(!charSelect[i].CharMenuEntries[charSelectedIndex[i]].Unlocked){
                            // The lock texture is clipped to the card's size so it covers only the
                            // card.
                            spriteBatch.Draw(lockedTexture, position, new Rectangle(0, 0, charBG.Width, charBG.Height), OpacityColor);
                            spriteBatch.DrawString(Fonts.Griffon14, "Locked", position + LockedOffset, OpacityColor);
                        }

                        spriteBatch.Draw(charStripTexture, positionText, source, OpacityColor);
                    }
                }
                // The marker is drawn for any locked-in slot, independent of the connection branch
                // above.
                if(playersSelected[i]){
                    spriteBatch.Draw(charSelected, selectGo, OpacityColor);
                }
                spriteBatch.Draw(InfoBox, InfoBoxPosition[i], OpacityColor);
                // Stats come from playerData at the highlighted index, so they update live while
                // the player browses.
                if (playerJoined[i] == true)
                {
                    //Character Info
                    int offsetY = 10;
                    int offsetX = 10;
                    int increment = 20;
                    spriteBatch.DrawString(Fonts.Griffon12, "Name: " + playerData[charSelectedIndex[i]].Name, new Vector2(InfoBoxPosition[i].X + offsetX, InfoBoxPosition[i].Y + offsetY), TextOpacityColor);
                    offsetY += increment;
                    spriteBatch.DrawString(Fonts.Griffon12, "HP: " + playerData[charSelectedIndex[i]].Health, new Vector2(InfoBoxPosition[i].X + offsetX, InfoBoxPosition[i].Y + offsetY), TextOpacityColor);
                    offsetY += increment;
                    spriteBatch.DrawString(Fonts.Griffon12, "MP: " + playerData[charSelectedIndex[i]].Mana, new Vector2(InfoBoxPosition[i].X + offsetX, InfoBoxPosition[i].Y + offsetY), TextOpacityColor);
                }
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Marks the entry's slot as locked in. A locked character can be highlighted and shown but
        /// can never be locked in here.
        /// </summary>
        public void characterSelected(object sender, EventArgs e){
            CharMenuEntry selected = (CharMenuEntry)sender;
            
            if(selected.Unlocked){
                playersSelected[selected.PlayerNumber] = true;
            }
        }
        /// <summary>
        /// OnSelectEntry
        /// </summary>
        /// <param name="characterSelector">character selector of the player</param>
        /// <param name="playerIndex">player index</param>
        protected void OnSelectEntry(CharacterSelector characterSelector, int playerIndex)
        {
            // Ok is honoured only in the two selection states.
            if ((menuState == MultiPlayerMenuState.ChosePlayers) || (menuState == MultiPlayerMenuState.Startable))
            {          
                // The first Ok press only joins the slot. Later presses pass the highlighted
                // entry's selection on, and characterSelected, attached to the entries' Selected
                // event, is what locks the slot in.
                if (!playerJoined[playerIndex])
                {
                    playerJoined[playerIndex] = true;
                }
                else
                {
                    characterSelector.CharMenuEntries[charSelectedIndex[playerIndex]].OnSelectEntry();
                }
            }
            
        }
        
        /// <summary>
        /// HandleInput 
        /// </summary>
        public override void HandleInput()
        {
            // Each call walks all four slots. Keyboard checks do not depend on the slot, so a held
            // key takes effect in every iteration.
            for (PlayerIndex playerIndex = 0; playerIndex <= (PlayerIndex)3; playerIndex++)
            {
                int index = (int)playerIndex;
                // Refreshed every call so a controller plugged in or pulled out changes its card
                // on the next Draw.
                controllerConnected[index] = InputManagerMulti.IsGamePadConnected(index);
                // Left, right, up and down pick Blue, Red, Green and Yellow. In this else-if chain
                // left wins when several directions are active together, and any slot, joined or
                // not, can change the team for everyone.
                if (InputManagerMulti.IsGamePadDPadLeftTriggered(index)||Keyboard.GetState().IsKeyDown(Keys.Left))
                {
                    playerTeam = WELSALORTeam.BlueTeamOne;
                    for (int i = 0; i < 4; i++)
                        PlayerTeamColorBG[i] = TeamBG[0];
                }
                else if (InputManagerMulti.IsGamePadDPadRightTriggered(index)||Keyboard.GetState().IsKeyDown(Keys.Right))
                {
                    playerTeam = WELSALORTeam.RedTeamTwo;
                    for (int i = 0; i < 4; i++)
                        PlayerTeamColorBG[i] = TeamBG[1];
                }
                else if (InputManagerMulti.IsGamePadDPadUpTriggered(index)||Keyboard.GetState().IsKeyDown(Keys.Up))
                {
                    playerTeam = WELSALORTeam.GreenTeamThree;
                    for (int i = 0; i < 4; i++)
                        PlayerTeamColorBG[i] = TeamBG[2];
                }
                else if (InputManagerMulti.IsGamePadDPadDownTriggered(index)||Keyboard.GetState().IsKeyDown(Keys.Down))
                {
                    playerTeam = WELSALORTeam.YellowTeamFour;
                    for (int i = 0; i < 4; i++)
                        PlayerTeamColorBG[i] = TeamBG[3];
                }
                // The L and R keys work only in slot 0's iteration, so one key press moves the
                // arena by a single step.
                if (InputManagerMulti.IsGamePadLeftTriggerTriggered(index) || (index == 0 && InputManager.IsKeyTriggered(Keys.L)))
                {
                    AudioManager.PlayCue("menu-move");
                    if(opponentSelected == false ){
                        oppSelect.SelectedOpponent--;
                    }
                    // Wraps around. For example, stepping back from index 0 gives -1, which
                    // becomes Count - 1.
                    if (oppSelect.SelectedOpponent < 0)
                        oppSelect.SelectedOpponent = oppSelect.OpponentMenuEntries.Count - 1;
                }
                else if (InputManagerMulti.IsGamePadRightTriggerTriggered(index)|| (index == 0 && InputManager.IsKeyTriggered(Keys.R)))
                {
                    AudioManager.PlayCue("menu-move");
                    if(opponentSelected == false ){
                        oppSelect.SelectedOpponent += 1;
                    }
                    if (!(oppSelect.SelectedOpponent < oppSelect.OpponentMenuEntries.Count))
                        oppSelect.SelectedOpponent = 0;
                }
                // Stick up moves to the previous character, only for a joined slot that is not
                // locked in. The wrap check below runs either way.
                if (InputManagerMulti.IsGamePadLeftStickUpTriggered(index))
                {
                    if (!playersSelected[index] && playerJoined[index])
                    {
                        charSelectedIndex[index]--;
                        AudioManager.PlayCue("menu-move");
                    }
                    // Wraps so that stepping back from the first character lands on the last one.
                    if (charSelectedIndex[index] < 0)
                        charSelectedIndex[index] = charSelect[index].CharMenuEntries.Count - 1;
                }
                if (InputManagerMulti.IsGamePadLeftStickDownTriggered(index))
                {
                    if (!playersSelected[index] && playerJoined[index])
                    {
                        charSelectedIndex[index]++;
                        AudioManager.PlayCue("menu-move");
                    }
                    // Moving past the last character returns to index 0.
                    if ((!(charSelectedIndex[index] < charSelect[index].CharMenuEntries.Count)))
                        charSelectedIndex[index] = 0;
                }
                // Ok takes priority. Back or ExitGame in the same frame is ignored, and either of
                // those only releases a lock-in.
                if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Ok, index))
                {
                    OnSelectEntry(charSelect[index], index);
                }
                else if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.Back, index) || InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.ExitGame, index))
                {
                    OnCancel(index);
                }
                if (InputManagerMulti.IsGamePadStartPressed(index) || Keyboard.GetState().IsKeyDown(Keys.Tab))
                {
                }
                // Y on the gamepad, not tied to a slot, or F fades the three colours down
                // together. For example, holding from alpha 255 gives 247 after one call, and the
                // fade stops at 1; releasing raises alpha back up to 253. The checks keep the byte
                // alpha from wrapping, and the three alphas stay equal because they all start at
                // 255.
                if (InputManager.IsGamePadYPressed() || Keyboard.GetState().IsKeyDown(Keys.F))
                {
                    if (OpacityColor.A > fadeInc)
                    {
                        OpacityColor.A -= fadeInc;
                        TextOpacityColor.A -= fadeInc;
                        SelectStartColor.A -= fadeInc;
                    }
                }
                else
                {
                    if (OpacityColor.A < (255 - fadeInc))
                    {
                        OpacityColor.A += fadeInc;
                        TextOpacityColor.A += fadeInc;
                        SelectStartColor.A += fadeInc;
                    }
                }
                // Only the controlling player's Back returns to the main menu; this screen then
                // removes itself.
                if (index == (int)InputManager.controllingPlayer && InputManager.IsGamePadBackTriggered())
                {
                    // Return to the Main Menu
                    GameLoadingScreen.LoadMenuScreen(this.ScreenManager, new MainMenuScreen());
                    this.ExitScreen();
                }
                #region Loading Game
                // Start or S starts the game only when at least one slot is locked in and the
                // arena is unlocked.
                if (InputManagerMulti.IsGamePadStartTriggered(index) || Keyboard.GetState().IsKeyDown(Keys.S))
                {
                    if (menuState == MultiPlayerMenuState.Startable)
                    {
                        if(oppSelect.OpponentMenuEntries[oppSelect.SelectedOpponent].Unlocked ==  true){
                            if(!startPressedOnce){
                                PlayerManager playerManager = new PlayerManager();
                                for (int i = 0; i < 4; i++)
                                {
                                    if (playersSelected[i])
                                    {
                                        // Only locked-in slots become players, each with the
                                        // shared team; the highlighted index doubles as the
                                        // character type.
                                        playerManager.createAddPlayer((WELSALORCharacterType)charSelectedIndex[i], (PlayerIndex)i, playerNumber[i], playerTeam, false);
                                    }
                                }
                                // The arena index is cast straight to SlayerArena, so the arena
                                // entries must follow that enum's order.
                                GameLoadingScreen.LoadSlashGame(ScreenManager, playerManager, (SlayerArena)oppSelect.SelectedOpponent);
                            }
                            // Set after the first accepted start, so every later start check in
                            // this and later calls does nothing.
                            startPressedOnce = true;
                            
                        }
                    }
                }
                // menuState is recomputed at the end of every slot iteration. A slot's start check
                // therefore sees the count from the previous iteration or the previous call.
                int playersSelectedCount = 0;
                for (int i = 0; i < 4; i++)
                {
                    if (playersSelected[i])
                    {
                        playersSelectedCount++;
                    }
                }
                if (playersSelectedCount > 0)
                {
                    menuState = MultiPlayerMenuState.Startable;
                }
                else
                {
                    menuState = MultiPlayerMenuState.ChosePlayers;
                }
                #endregion
                
            }
        }
        
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime">gameTime</param>
        /// <param name="otherScreenHasFocus">otherScreenHasFocus</param>
        /// <param name="coveredByOtherScreen">coveredByOtherScreen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Every element moves right by the same amount each call, so their relative layout
            // holds. The stop test comes after the move, so the panel can pass MapOverEndX by up
            // to 34 pixels. For example, a panel 1200 wide starts at -1210 and stops after 34
            // calls at -20.
            if (!mapOverLoaded)
            {
                // Map Over Movement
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
                    for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                    {
                        charSelect[i].CharMenuEntries[j].Position = new Vector2(charSelect[i].CharMenuEntries[j].Position.X + storageMenuSpeed,
                                                                                charSelect[i].CharMenuEntries[j].Position.Y);
                    }
                }
                for (int i = 0; i < oppSelect.OpponentMenuEntries.Count; i++)
                {
                    oppSelect.OpponentMenuEntries[i].Position = new Vector2(oppSelect.OpponentMenuEntries[i].Position.X + storageMenuSpeed,
                                                                            oppSelect.OpponentMenuEntries[i].Position.Y);
                }
                if (MapOverPosition.X >= MapOverEndX)
                    mapOverLoaded = true;
            }

            
            // The base update runs on every call, during the slide-in and after it.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        

        /// <summary>
        /// OnCancel
        /// </summary>
        /// <param name="index">player index</param>
        protected void OnCancel(int index)
        {
            
            // Releases only the lock-in. The slot stays joined, so the player can browse again and
            // re-lock with Ok.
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
