/*
 * A four-slot versus setup screen. Each gamepad, with the keyboard standing in for slot one, joins
 * a slot, picks a character from a portrait strip, picks a team and locks in; any slot can also
 * cycle the shared battle map. HandleInput changes per-slot arrays indexed by pad number:
 * playersLive for joined slots, playersSelected for locked ones, selectedEntryVS for the portrait
 * and playerTeam for the team. Draw renders straight from these arrays, with the chosen map's
 * preview as the backdrop. Once at least two slots are locked, Start builds a PlayerManager
 * holding one human player per locked slot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class VSSelectScreenOld : MenuScreen
    {
        #region Random Variables and Things
        SaveGameSlot saveGameSlot;
        /// <summary>
        /// Holds the map list. Its SelectedOpponent index is shared by all four slots and picks
        /// both the highlighted entry and the preview texture.
        /// </summary>
        OpponentSelector mapSelect;

        Vector2 mapSelectPosition;
        Vector2 playerSelectTextPos;
        Vector2 teamSelectTextPos;
        Vector2 teamSelectPos;
        Vector2[] charBGPosition = new Vector2[4];
        Vector2[] charToSelectPosition = new Vector2[4];
        Vector2 startTextPos = new Vector2(GraphicsData.VPort.Width / 2, GraphicsData.VPort.Height - 70);
        /// <summary>
        /// Offset of the GO badge from the top-left corner of a slot panel.
        /// </summary>
        Vector2 goOffset = new Vector2(5, 184);
        Vector2[] goPosition = new Vector2[4];
        
        Texture2D charStripTexture;
        Texture2D charBG;
        Texture2D charBGClosed;
        Texture2D GO;
        Texture2D[] TeamColorBG = new Texture2D[4];
        Texture2D TeamSelectTexture;
        Texture2D[] BattleMapPreviews = new Texture2D[8];
        Texture2D charSelected;
        //Array of character choices
        CharacterSelector[] charSelect = new CharacterSelector[4];
        /// <summary>
        /// Size of one portrait cell in the character strip; Draw multiplies its width by the
        /// slot's selection index.
        /// </summary>
        Rectangle sourcerect = new Rectangle(0, 0, 150, 217);
        
        //Array of hightlighted entries
        int[] selectedEntryVS = new int[4];

        /// <summary>
        /// canStart is recomputed at the end of each pad's pass in HandleInput. startPressedOnce
        /// keeps the roster from being built more than once.
        /// </summary>
        bool canStart = false;
        bool startPressedOnce = false;

        //Holds the Team selection
        WELSALORTeam[] playerTeam = new WELSALORTeam[]
        {
            WELSALORTeam.BlueTeamOne, WELSALORTeam.RedTeamTwo,
            WELSALORTeam.GreenTeamThree, WELSALORTeam.YellowTeamFour
        };

        /// <summary>
        /// Both arrays are indexed by PlayerIndex value, 0 to 3.
        /// </summary>
        bool[] playersLive = new bool[4];
        bool[] playersSelected = new bool[4];

        WELSALORPlayerNumber[] playerNumber = new WELSALORPlayerNumber[]
        {
            WELSALORPlayerNumber.Player1, WELSALORPlayerNumber.Player2,
            WELSALORPlayerNumber.Player3, WELSALORPlayerNumber.Player4
        };



        #endregion

        //VSSelectScreenOld screen initialize method
        public VSSelectScreenOld()
            : base()
        {
            InputManagerMulti.Initialize();
            InputManagerMulti.setUpControllingPlayers();//Set the inital controlling player
            
            //Inform for multiplayer
            GameProperties.gameType = GameType.Multiplayer;

            mapSelectPosition =
                new Vector2(GraphicsData.VPort.TitleSafeArea.Left + 60, GraphicsData.ScreenCenterPoint.Y - 120);
            mapSelect = new OpponentSelector(mapSelectPosition);

            //Set up CharMenuEntries for 4 people
            for (int i = 0; i < 4; i++)
            {
                // Each slot gets its own selector; here only its entry count is used, to bound and
                // wrap that slot's portrait index.
                charSelect[i] = new CharacterSelector();

                // Every entry's Selected event goes to characterSelected, whose empty body leaves
                // all selection state to HandleInput.
                for (int j = 0; j < charSelect[i].CharMenuEntries.Count; j++)
                    charSelect[i].CharMenuEntries[j].Selected += characterSelected;
            }

            //First player has joined;
            playersLive[(int)InputManager.controllingPlayer] = true;

            // Needs mapSelect already built, because it fills that selector's entry list.
            GameHelper.updateOpponentMenuEntries(saveGameSlot, mapSelect.OpponentMenuEntries);
        }//End of VSSelectScreen initialize


        public void characterSelected(object sender, EventArgs e)
        {
        }//End of characterSelected

        //VSSelectScreenOld screen load content method
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;            
            //Backgrounds
            charBG = content.Load<Texture2D>(@"GUI\CharSelect\CharSelectBG_VS");
            //Character images texture
            charStripTexture = content.Load<Texture2D>(@"Character\CharSelectStrip_VS");
            charBGClosed = content.Load<Texture2D>(@"GUI\CharSelect\NoTeam_VS");
            GO = content.Load<Texture2D>(@"GUI\CharSelect\go_VS");
            TeamColorBG[0] = content.Load<Texture2D>(@"GUI\CharSelect\BlueTeam_VS");
            TeamColorBG[1] = content.Load<Texture2D>(@"GUI\CharSelect\RedTeam_VS");
            TeamColorBG[2] = content.Load<Texture2D>(@"GUI\CharSelect\GreenTeam_VS");
            TeamColorBG[3] = content.Load<Texture2D>(@"GUI\CharSelect\YellowTeam_VS");
            TeamSelectTexture = content.Load<Texture2D>(@"GUI\Buttons\DirPad");

            //Texture for previews
            BattleMapPreviews[0] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\AlienMapPreview");
            // Previews are indexed by SelectedOpponent, so their order must match the map entry
            // order. Slots 2, 4 and 6 reuse textures loaded above.
            BattleMapPreviews[1] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\CyborgMapPreview");
            BattleMapPreviews[2] = BattleMapPreviews[0];
            BattleMapPreviews[3] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\MageMapPreview");
            BattleMapPreviews[4] = BattleMapPreviews[0];
            BattleMapPreviews[5] = content.Load<Texture2D>(@"Maps\MapTextures\Preview\NinjaMapPreview");
            BattleMapPreviews[6] = BattleMapPreviews[1];

            // Must load before the layout below, which reads the first entry's position and
            // texture height.
            mapSelect.LoadContent(content);

            //Positions
            int topOfScreen = (int)mapSelect.OpponentMenuEntries[0].Position.Y + mapSelect.OpponentMenuEntries[0].Texture.Height + 20;
            //Including an X Offset from the OpponentAI Selection Screen
            int xOffset = (int)mapSelect.OpponentMenuEntries[0].Position.X;
            // The layout hangs off the first map entry: slot panels sit 20 px below it in four
            // columns 200 px apart. For example, an xOffset of 60 puts the panels at x 60, 260,
            // 460 and 660.
            playerSelectTextPos = 
                new Vector2(xOffset + 100, GraphicsData.VPort.TitleSafeArea.Top + 30);
            charBGPosition[0] = new Vector2(xOffset, topOfScreen);
            charBGPosition[1] = new Vector2(xOffset + 200, topOfScreen);
            charBGPosition[2] = new Vector2(xOffset + 400, topOfScreen);
            charBGPosition[3] = new Vector2(xOffset + 600, topOfScreen);
            // Each portrait sits 15 px below the top edge of its panel.
            charToSelectPosition[0] = new Vector2(charBGPosition[0].X, charBGPosition[0].Y + 15);
            charToSelectPosition[1] = new Vector2(charBGPosition[1].X, charBGPosition[1].Y + 15);
            charToSelectPosition[2] = new Vector2(charBGPosition[2].X, charBGPosition[2].Y + 15);
            charToSelectPosition[3] = new Vector2(charBGPosition[3].X, charBGPosition[3].Y + 15);
            goPosition[0] = new Vector2(charBGPosition[0].X + goOffset.X, charBGPosition[0].Y + goOffset.Y);//Blue
            goPosition[1] = new Vector2(charBGPosition[1].X + goOffset.X, charBGPosition[1].Y + goOffset.Y);//Red
            goPosition[2] = new Vector2(charBGPosition[2].X + goOffset.X, charBGPosition[2].Y + goOffset.Y);//Green
            goPosition[3] = new Vector2(charBGPosition[3].X + goOffset.X, charBGPosition[3].Y + goOffset.Y);//Yellow
            teamSelectPos = new Vector2(xOffset + 100, GraphicsData.VPort.TitleSafeArea.Bottom - 100);
            teamSelectTextPos = new Vector2(xOffset + 200, GraphicsData.VPort.TitleSafeArea.Bottom - 70);
        }//End of LoadContent


        //VSSelectScreenOld screen draw method
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(Color.Black);//Clear the necessary transparency
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch; 

            // NonPremultiplied blending, so the textures' straight alpha is used as is.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // The selected map's preview fills the background from the top-left corner.
            spriteBatch.Draw(BattleMapPreviews[mapSelect.SelectedOpponent], Vector2.Zero, Color.White);
            spriteBatch.DrawString(Fonts.Griffon48, "Player Select", playerSelectTextPos, Color.WhiteSmoke);
            spriteBatch.DrawString(Fonts.Griffon18, "Team Select", teamSelectTextPos, Color.WhiteSmoke);
            spriteBatch.Draw(TeamSelectTexture, teamSelectPos, Color.WhiteSmoke);
            
            //"Press Start" if two or more players are selected
            if (canStart)
                spriteBatch.DrawString(Fonts.HeaderFont, "Press Start", startTextPos, Color.White);

            for (int i = 0; i < mapSelect.OpponentMenuEntries.Count; i++)
            {
                OpponentMenuEntry entry = mapSelect.OpponentMenuEntries[i];
                // An entry is highlighted only while this screen is active and that entry is the
                // shared selection.
                bool isSelected = IsActive && (i == mapSelect.SelectedOpponent);
                entry.Draw(this, isSelected, gameTime, mapSelect.LockedTexture);
            }
            
            //Draw the menu entries in this screen
            for (int i = 0; i < 4; i++)
            {
                // A joined slot shows its team's colour panel, chosen by the team's integer value,
                // which must be 0 to 3 to index TeamColorBG. A slot nobody has joined shows the
                // closed panel.
                spriteBatch.Draw(playersLive[i] ? TeamColorBG[(int)playerTeam[i]] : charBGClosed,
                                    charBGPosition[i], Color.White);
                
                // The portrait cell is the strip column at index × 150; for example, index 3 reads
                // x 450 to 599.
                if(playersLive[i])
                    spriteBatch.Draw(charStripTexture, charToSelectPosition[i],
                                    new Rectangle(selectedEntryVS[i]*sourcerect.Width, 0, sourcerect.Width, sourcerect.Height), 
                                    Color.White);

                if (playersSelected[i])
                    spriteBatch.Draw(GO, goPosition[i], Color.White);

                // The frame is drawn last so it lies over the panel, the portrait and the GO
                // badge.
                spriteBatch.Draw(charBG, charBGPosition[i], Color.White);
            }

            spriteBatch.End();
        }//End of Draw


        //VSSelectScreenOld screen handle input method
        public override void HandleInput()
        {
            //Multiplayer Mode
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                // Keyboard fallbacks are tested only when indexValue is 0, so the keyboard acts as
                // pad one.
                int indexValue = (int)index;

                //Controller / Key Input
                if (InputManagerMulti.IsGamePadATriggered(indexValue) || (indexValue == 0 && InputManager.IsKeyTriggered(Keys.Enter)))
                {
                    // The first press joins the slot and a second press locks it in; B below
                    // unlocks the slot but keeps it joined.
                    if (playersLive[(int)index])
                        playersSelected[(int)index] = true;
                    else
                        playersLive[(int)index] = true;
                }
                else if (InputManagerMulti.IsGamePadBTriggered(indexValue))
                {
                    playersSelected[(int)index] = false;
                }
                //Switching Team Selection
                if (InputManagerMulti.IsGamePadDPadLeftTriggered(indexValue))
                {
                    // Each D-pad direction sets one team outright instead of cycling, and several
                    // slots may pick the same team.
                    playerTeam[(int)index] = WELSALORTeam.BlueTeamOne;
                }
                else if (InputManagerMulti.IsGamePadDPadRightTriggered(indexValue))
                {
                    playerTeam[(int)index] = WELSALORTeam.RedTeamTwo;
                }
                else if (InputManagerMulti.IsGamePadDPadUpTriggered(indexValue))
                {
                    playerTeam[(int)index] = WELSALORTeam.GreenTeamThree;
                }
                else if (InputManagerMulti.IsGamePadDPadDownTriggered(indexValue))
                {
                    playerTeam[(int)index] = WELSALORTeam.YellowTeamFour;
                }

                //Map selection
                if (InputManagerMulti.IsGamePadLeftTriggerTriggered(indexValue) || (indexValue == 0 && InputManager.IsKeyTriggered(Keys.L)))
                {
                    // Every pad edits the same map index, which wraps at both ends: with 7
                    // entries, stepping left from 0 gives 6.
                    mapSelect.SelectedOpponent -= 1;

                    if (mapSelect.SelectedOpponent < 0)
                        mapSelect.SelectedOpponent = mapSelect.OpponentMenuEntries.Count - 1;
                }
                else if (InputManagerMulti.IsGamePadRightTriggerTriggered(indexValue) || (indexValue == 0 && InputManager.IsKeyTriggered(Keys.R)))
                {
                    mapSelect.SelectedOpponent += 1;

                    if (mapSelect.SelectedOpponent >= mapSelect.OpponentMenuEntries.Count)
                        mapSelect.SelectedOpponent = 0;
                }

                //Character selection
                if (playersLive[(int)index])
                {
                    // CursorDown or NumPad8 lowers the portrait index and wraps to the last entry;
                    // CursorUp or NumPad2 raises it and wraps to 0. Slots nobody has joined cannot
                    // change their index.
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorDown, indexValue)
                        || (indexValue == 0 && InputManager.IsKeyTriggered(Keys.NumPad8)))
                    {
                        selectedEntryVS[(int)index]--;

                        if (selectedEntryVS[(int)index] < 0)
                            selectedEntryVS[(int)index] = charSelect[(int)index].CharMenuEntries.Count - 1;
                    }
                    if (InputManagerMulti.IsActionTriggered(InputManagerMulti.Action.CursorUp, indexValue)
                        || (indexValue == 0 && InputManager.IsKeyTriggered(Keys.NumPad2)))
                    {
                        selectedEntryVS[(int)index]++;

                        if (selectedEntryVS[(int)index] >= charSelect[(int)index].CharMenuEntries.Count)
                            selectedEntryVS[(int)index] = 0;
                    }
                }

                //Locking in characters
                if (InputManagerMulti.IsGamePadStartTriggered(indexValue) || Keyboard.GetState().IsKeyDown(Keys.S))
                {
                    //"START" pressed
                    if (canStart)
                    {
                        // The S key is read as held rather than freshly pressed, and it is tested
                        // on every pad's pass, so this guard alone stops a held S from rebuilding
                        // the roster. Each locked slot becomes a human player on the pad matching
                        // its slot. Its portrait index is cast straight to the character type, so
                        // the strip order and the enum order must agree.
                        if (!startPressedOnce)
                        {
                            PlayerManager pManager = new PlayerManager();

                            for (int i = 0; i < 4; i++)
                            {
                                if (playersSelected[i])
                                {
                                    pManager.createAddPlayer(
                                        (WELSALORCharacterType)selectedEntryVS[i], (PlayerIndex)i,
                                        playerNumber[i], playerTeam[i], false);
                                }
                            }
                        }
                        
                        startPressedOnce = true;
                    }
                }

                //Check to see if a player may start or not
                int totalSelected = 0;
                // The count is redone after each pad's pass, so a Start press from a later pad in
                // the same call already sees locks made by earlier pads in that call. More than
                // one lock enables Start.
                for (int i = 0; i < 4; i++)
                {
                    if (playersSelected[i])
                        totalSelected++;
                }
                //Checking to see if 2 or more players have been selected
                if (totalSelected > 1)
                    canStart = true;
                else
                    canStart = false;
            }
        }//End of handle input

    }//End of class
}
