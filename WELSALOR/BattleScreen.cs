/*
 * Runs the overlay layer of a battle: the screen owns a SpriteManager that does the fighting. It
 * adds that manager to the game's components on load and removes and disposes it on unload.
 * HandleInput polls each player's gamepad: Start pauses play, starts the next round, advances to
 * the next opponent or restarts the match, depending on the shared GameProperties state, and Back
 * returns to the mode's select screen once a set is over. Update runs the growing, fading intro
 * text and the short input lock after a restart, and HandleInput arms that lock. Draw renders the
 * intro text, the pause backdrop and the game-over panel with per-player stats.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace welsalor
{
    class BattleScreen : GameScreen
    {
        /// <summary>
        /// pauseTexture serves as the pause backdrop, the full-screen game-over dimmer and the stat
        /// panel; startTexture and backTexture are the button icons beside the game-over messages.
        /// </summary>
        private Texture2D mapTexture, pauseTexture,
        startTexture, backTexture;

        private SpriteManager spriteManager;
        private bool isPaused;

        /// <summary>
        /// CurrentTextTexture points at either FightTexture or LevelUpTexture, and its width
        /// decides how much of the source image is drawn.
        /// </summary>
        private Texture2D HighScoreTexture,
            FightTexture,
            LevelUpTexture,
            CurrentTextTexture;
        /// <summary>
        /// Update sets both flags once ElapsedTime passes timeToPlayFight: FightAnimationFinished
        /// stops the growth and PlayFightAnimationOnce stops Draw from showing the text.
        /// ResetFightAnimation clears them again.
        /// </summary>
        public bool FightAnimationFinished = false;
        public bool PlayFightAnimationOnce = true;

        /// <summary>
        /// timeToPlayFight and ElapsedTime are in milliseconds. scaleInc is added once per update,
        /// not per millisecond, so the final size depends on the update rate: at 16 ms per update
        /// about 57 updates fit into 900 ms, giving a scale of roughly 1 + 57 × 0.16 ≈ 10.
        /// </summary>
        private float timeToPlayFight = 900,
                    ElapsedTime = 0,
                    scaleInc = .16f,
                    fightScale = 1;

        /// <summary>
        /// Source rectangle into the text texture. Its width is reset to the texture width, and
        /// only its top 100 rows are drawn.
        /// </summary>
        private Rectangle
            FightRect = new Rectangle(0, 0, 250, 100);

        /// <summary>
        /// The alpha drops by 5 per update while above 10: 255 − 49 × 5 = 10, so after 49 updates
        /// it holds at 10.
        /// </summary>
        private Color FightColor = new Color(255, 255, 255, 255);

        /// <summary>
        /// The X set here is replaced in LoadContent and ResetFightAnimation by a value centred on
        /// the real texture width.
        /// </summary>
        private Vector2 FightPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 250,
                                                    GraphicsData.ScreenCenterPoint.Y - 50);

        private float opacityInc = .5f;

        /// <summary>
        /// Stat panel of 600 × 427 pixels, spanning 300 pixels either side of the screen centre and
        /// from 210 above it to 217 below it.
        /// </summary>
        private Rectangle statBGRect = new Rectangle(
            (int)(GraphicsData.ScreenCenterPoint.X - 300),
            (int)(GraphicsData.ScreenCenterPoint.Y - 210),
            600,
            427);

        /// <summary>
        /// A 2 × 2 grid of stat blocks: left column 260 left of centre, right column 90 right of
        /// it, top row 170 above centre, bottom row 40 below it. getPlayerStatPosition picks a slot
        /// by player number.
        /// </summary>
        private Vector2 
            player1StatPos = new Vector2( GraphicsData.ScreenCenterPoint.X - 260, GraphicsData.ScreenCenterPoint.Y - 170),
            player2StatPos = new Vector2( GraphicsData.ScreenCenterPoint.X + 90,  GraphicsData.ScreenCenterPoint.Y - 170),
                        player3StatPos = new Vector2( GraphicsData.ScreenCenterPoint.X - 260, GraphicsData.ScreenCenterPoint.Y + 40),
                        player4StatPos = new Vector2( GraphicsData.ScreenCenterPoint.X + 90,  GraphicsData.ScreenCenterPoint.Y + 40);

        /// <summary>
        /// Only Pause changes this here. Once it is Visible, further Pause calls add no new
        /// PauseMenuScreen until something sets it back to Hidden.
        /// </summary>
        public PauseMenuState pauseMenuState = PauseMenuState.Hidden;

        /// <summary>
        /// Empty until set through the write-only properties below, so Draw renders nothing for
        /// them until then.
        /// </summary>
        private string gameOverMessage = "",
                       continueMessage = "",
                        backToMenuMessage = "";

        private Vector2 gameOverMessagePos = new Vector2(GraphicsData.ScreenCenterPoint.X,
                                                          GraphicsData.ScreenCenterPoint.Y - 15);

        /// <summary>
        /// Anchored to the title-safe bottom edge. Each button icon sits 40 pixels left of its
        /// label and 7 pixels lower, with the start row 30 pixels above the back row.
        /// </summary>
        private Vector2
            okMessagePosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 40,
                                            GraphicsData.VPort.TitleSafeArea.Bottom - 80),
            backToMenuPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 40,
                                            GraphicsData.VPort.TitleSafeArea.Bottom - 50),
            startButtonPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 80,
                                            GraphicsData.VPort.TitleSafeArea.Bottom - 73),
            backButtonPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - 80,
                                            GraphicsData.VPort.TitleSafeArea.Bottom - 43);

        /// <summary>
        /// Edge detection for held buttons: a press sets the flag, so a held Start does not pause
        /// again on every frame.
        /// </summary>
        private bool startPressLastFrame = false, backPressLastFrame = false;

        /// <summary>
        /// After a restart, Start is ignored for delayTime milliseconds so that the press which
        /// restarted the round does not also pause the new one. Update counts this time down.
        /// </summary>
        private bool PauseDelayOn = false;

        private float delayTime = 600;
        private float delayElapsed = 0;

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public BattleScreen(SpriteManager spriteManager)
        {
            // The manager is only stored here; it joins the game components in LoadContent.
            this.spriteManager = spriteManager;
            isPaused = false;
        }

        public override void UnloadContent()
        {
            // Removed from the components before disposal, so the game no longer updates or draws
            // the disposed manager.
            ScreenManager.Game.Components.Remove(spriteManager);
            spriteManager.Dispose();
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            //Sets the sprite manager's screen reference
            spriteManager.BattleScreenReference = this;

            // Textures come from the game-wide content manager, not from the sprite manager's own
            // content, which is destroyed separately.
            ContentManager content = ScreenManager.Game.Content;

            
            FightTexture = content.Load<Texture2D>("GUI\\Sprites\\Fight");
            LevelUpTexture = content.Load<Texture2D>("GUI\\Sprites\\LevelUp");

            //The texture for the pause menu
            pauseTexture = content.Load<Texture2D>("GUI\\Backgrounds\\pauseBG");

            //Game Over buttons
            startTexture = content.Load<Texture2D>("GUI\\Buttons\\StartButton");
            // Both button icons are drawn only on the game-over view.
            backTexture = content.Load<Texture2D>("GUI\\Buttons\\BackButton");

            // Drawn beside a Slayer player's score when that player's stats report a new high
            // score.
            HighScoreTexture = content.Load<Texture2D>("GUI\\Status\\win-mark");

            //Adds the sprite manager to game components
            ScreenManager.Game.Components.Add(spriteManager);

            //Set draw order
            spriteManager.DrawOrder = 0;
            // The sprite manager's lower draw order makes the battle draw first and these overlays
            // on top.
            ScreenManager.DrawOrder = 1;

            CurrentTextTexture = FightTexture;

            // Centres the text horizontally for its actual width; a 300-pixel texture gives X =
            // centre − 150.
            FightRect.Width = CurrentTextTexture.Width;
            FightPosition.X = GraphicsData.ScreenCenterPoint.X - FightRect.Width / 2;

            base.LoadContent();

            // Map music starts only after the base screen has loaded.
            spriteManager.battleMap.BattleMapAnimation.PlayMapMusic();
        }

        /// <summary>
        /// Lets other screens free the sprite manager's content without reaching into the manager
        /// directly.
        /// </summary>
        public void DestroySpriteManagerContent()
        {
            spriteManager.DestroyContentManager();
        }
        #endregion

        #region Handle Input
        public override void HandleInput()
        {
            // The loop breaks after handling a Start or Back press, so at most one press is acted
            // on per call and earlier players in the list win.
            foreach (Player p in spriteManager.playerManager.Players)
            {
                GamePadState gps = GamePad.GetState(p.PlayerControl.ControllingPlayer);

                //Start Button: pause game
                if (gps.Buttons.Start == ButtonState.Pressed && !PauseDelayOn)
                {
                    // In multi-controller modes the pad that pressed Start becomes the controlling
                    // pad for the following menu or loading screen.
                    if (GameProperties.gameType != GameType.SinglePlayer)
                        InputManager.controllingPlayer = p.PlayerControl.ControllingPlayer;
                    // A round ended but the set goes on: Reset begins the next round and arms the
                    // Start lock.
                    if (GameProperties.gameState == ActiveGameState.GameOver &&
                        GameProperties.setState == ActiveSetState.SetActive)
                    {
                        PauseDelayOn = true;
                        delayElapsed = 0;
                        spriteManager.Reset();
                    }
                    else if (GameProperties.gameState == ActiveGameState.GameOver &&
                        GameProperties.setState == ActiveSetState.SetOver)
                    {
                        // A beaten AI advances to the next opponent, with the arena taken from
                        // that opponent's character type cast to Arena. When the defeated opponent
                        // is Monkey, the end-of-game screen loads instead.
                        if (GameProperties.gameType == GameType.SinglePlayer &&
                            spriteManager.AIEnemyDefeated)
                        {
                            GameProperties.setState = ActiveSetState.SetActive;
                            GameProperties.gameState = ActiveGameState.Playing;

                            if (spriteManager.playerManager.Players[1].Type != WELSALORCharacterType.Monkey)
                            {
                                GameLoadingScreen.LoadSinglePlayerGame(ScreenManager,
                                spriteManager.playerManager.Players[0].Type,
                                GameHelper.nextOpponent(spriteManager.playerManager.Players[1].Type),
                                spriteManager.playerManager.Players[0].Team,
                                spriteManager.playerManager.Players[1].Team,
                                InputManager.controllingPlayer,
                                (Arena)GameHelper.nextOpponent(spriteManager.playerManager.Players[1].Type));
                            }
                            else
                                GameLoadingScreen.EndOfGame(ScreenManager);

                            // The next screen is queued first; then the manager's content is
                            // destroyed, the match state is cleared and this screen exits.
                            spriteManager.DestroyContentManager();
                            spriteManager.ResetMatch();
                            ExitScreen();
                        }

                        else
                        {
                            // Any other finished set, such as a single-player loss or a
                            // multiplayer or Slayer set, restarts the whole match in place behind
                            // the Start lock.
                            PauseDelayOn = true;
                            delayElapsed = 0;
                            spriteManager.ResetMatch();
                        }
                    }
                    else if (!startPressLastFrame)//pause game since player is playing
                    {
                        Pause(p);
                    }
                    startPressLastFrame = true;
                    break;
                }
                else if (p == spriteManager.playerManager.Players[spriteManager.playerManager.Players.Count - 1])
                    startPressLastFrame = false;

                //Back Button
                if (gps.Buttons.Back == ButtonState.Pressed)
                {
                    //Game is over return back to proper menu
                    if (GameProperties.gameState == ActiveGameState.GameOver &&
                        GameProperties.setState == ActiveSetState.SetOver &&
                        !backPressLastFrame)
                    {
                        // Each game mode returns to its own select screen. If gameType matches
                        // none of the three, ExitScreen still runs.
                        if (GameProperties.gameType == GameType.SinglePlayer)
                        {
                            GameLoadingScreen.LoadMenuScreen(ScreenManager,
                                new SingleSelectScreen(true));
                            spriteManager.DestroyContentManager();
                        }
                        else if (GameProperties.gameType == GameType.Multiplayer)
                        {
                            GameLoadingScreen.LoadMenuScreen(ScreenManager,
                                new VSSelectScreen(true));
                            spriteManager.DestroyContentManager();
                        }
                        else if (GameProperties.gameType == GameType.Slayer)
                        {
                            GameLoadingScreen.LoadMenuScreen(ScreenManager,
                                 new SlayerSelectScreen(true));
                            spriteManager.DestroyContentManager();
                        }
                        ExitScreen();
                    }
                    // The flag is set on any Back press, even during play, and cleared by any
                    // player visited without Back pressed.
                    backPressLastFrame = true;
                    break;
                }
                else
                    backPressLastFrame = false;
            }
            base.HandleInput();
        }
        #endregion

        #region Draw/Update


        /// <summary>
        /// Draw the battle screen overlays
        /// </summary>
        /// <param name="gameTime">Time</param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = this.ScreenManager.SpriteBatch;
            // NonPremultiplied blending makes FightColor's straight alpha fade the intro text.
            sb.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (PlayFightAnimationOnce)
            {
                // The origin is at the top-left, so scaling grows the text rightward and downward;
                // Update shifts FightPosition to keep it centred.
                sb.Draw(CurrentTextTexture, FightPosition,
                        FightRect,
                        FightColor,
                        0, Vector2.Zero,
                        fightScale,
                        SpriteEffects.None,
                        0);
            }

            //Draws the pause menu image, can't be done in manager
            //for some reason
            if (isPaused)
                sb.Draw(pauseTexture,
                    GraphicsData.ScreenSize,
                    Color.White);

            //Draws the game over image it's set to the screen width and height
            if (GameProperties.gameState == ActiveGameState.GameOver)
            {
                // Every game-over state dims the whole screen first.
                sb.Draw(pauseTexture,
                    GraphicsData.ScreenSize,
                    Color.White);

                //Check the set state to see if this is the end of the set
                if (GameProperties.setState == ActiveSetState.SetOver)
                {
                    sb.Draw(pauseTexture, statBGRect, Color.White);

                    // In Slayer mode the slayer gets no stat block, and the others also show a
                    // score and, if it applies, the high-score mark.
                    if (GameProperties.gameType == GameType.Slayer)
                    {
                        foreach (Player p in spriteManager.playerManager.Players)
                        {
                            if (!p.IsSlayer)
                            {
                                // sizeOffset stacks the lines: number at 0, Magic at 35, Attempts
                                // at 60, Hits at 85, Rating at 110, Score at 135. The mark then
                                // sits at 138 and 25 pixels to the left.
                                Vector2 sizeOffset = new Vector2(0, 0);
                                Vector2 markPos = new Vector2(-25, 0); 
                                sb.DrawString(Fonts.Griffon18, p.PlayerNumber.ToString(),
                                getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                sizeOffset.Y += 35;

                                    sb.DrawString(Fonts.Griffon14, "Magic Used: " + p.PlayerStatData.ManaUsed,
                                    getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                    sizeOffset.Y += 25;

                                    sb.DrawString(Fonts.Griffon14, "Attempts: " + p.PlayerStatData.ShotsFired,
                                        getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                    sizeOffset.Y += 25;

                                    sb.DrawString(Fonts.Griffon14, "Hits: " + p.PlayerStatData.Hits,
                                        getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                    sizeOffset.Y += 25;

                                    sb.DrawString(Fonts.Griffon14, "Rating: " + p.PlayerStatData.getRating(),
                                        getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                    sizeOffset.Y += 25;

                                    sb.DrawString(Fonts.Griffon14, "Score: " + p.PlayerStatData.SlashScore,
                                        getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                                    sizeOffset.Y += 3;

                                    if (p.PlayerStatData.NewHighScore)
                                        sb.Draw(HighScoreTexture, getPlayerStatPosition(p.PlayerNumber) + markPos + sizeOffset, Color.White);

                                    // Drawn once per listed player at a fixed position, so
                                    // repeated draws land on the same spot.
                                    sb.Draw(backTexture, backButtonPosition, Color.White);
                                    sb.DrawString(Fonts.Griffon18, backToMenuMessage, backToMenuPosition, Color.Wheat);
                            }
                        }
                    }
                    else
                    {
                        // Other modes show four stat lines per player and no score.
                        foreach (Player p in spriteManager.playerManager.Players)
                        {
                            Vector2 sizeOffset = new Vector2(0, 0);
                            sb.DrawString(Fonts.Griffon18, p.PlayerNumber.ToString(),
                            getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                            sizeOffset.Y += 35;

                            sb.DrawString(Fonts.Griffon14, "Magic Used: " + p.PlayerStatData.ManaUsed,
                            getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                            sizeOffset.Y += 25;

                            sb.DrawString(Fonts.Griffon14, "Attempts: " + p.PlayerStatData.ShotsFired,
                                getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                            sizeOffset.Y += 25;

                            sb.DrawString(Fonts.Griffon14, "Hits: " + p.PlayerStatData.Hits,
                                getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));
                            sizeOffset.Y += 25;

                            sb.DrawString(Fonts.Griffon14, "Rating: " + p.PlayerStatData.getRating(),
                                getPlayerStatPosition(p.PlayerNumber) + sizeOffset, GameHelper.getDrawColor(p.Team));

                            sb.Draw(backTexture, backButtonPosition, Color.White);
                            sb.DrawString(Fonts.Griffon18, backToMenuMessage, backToMenuPosition, Color.Wheat);
                        }
                    }
                }
                else //if not just draw the message
                {
                    // Between rounds only the centred message appears, without the stat panel or
                    // the back button.
                    Fonts.DrawCenteredText(sb, Fonts.Griffon26,
                        gameOverMessage, GraphicsData.ScreenCenterPoint, Color.Wheat);
                }

                // The continue text and start button show in every game-over state.
                sb.DrawString(Fonts.Griffon18,
                    continueMessage, okMessagePosition, Color.Wheat);

                sb.Draw(startTexture, startButtonPosition, Color.White);
            }

            sb.End();
        }

        /// <summary>
        /// Any value other than Fight selects the level-up texture. Call ResetFightAnimation
        /// afterwards so the rectangle width and centring match the new texture.
        /// </summary>
        public void SetDisplayTextLevelUp(BattleScreenText text)
        {
            if (text == BattleScreenText.Fight)
                CurrentTextTexture = FightTexture;
            else
                CurrentTextTexture = LevelUpTexture;
        }

        /// <summary>
        /// Restores the intro text to its starting size, place and opacity so the next Update runs
        /// the animation again.
        /// </summary>
        public void ResetFightAnimation()
        {
            ElapsedTime = 0;
            fightScale = 1;
            FightRect.Width = CurrentTextTexture.Width;
            FightPosition.X = GraphicsData.ScreenCenterPoint.X - FightRect.Width / 2;
            FightPosition.Y = GraphicsData.ScreenCenterPoint.Y - 50;
            FightRect.Height = 100;
            FightColor.A = 255;

            FightAnimationFinished = false;
            PlayFightAnimationOnce = true;
        }
        /// <summary>
        /// Update battle screen
        /// </summary>
        /// <param name="gameTime">Time</param>
        /// <param name="otherScreenHasFocus">If this screen has focus</param>
        /// <param name="coveredByOtherScreen">If this screen is covered</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The delay counts the Milliseconds part of each frame's elapsed time; with delayTime
            // 600 the lock lifts on the first update where the total exceeds 600.
            if (PauseDelayOn)
            {
                delayElapsed += gameTime.ElapsedGameTime.Milliseconds;

                if (delayElapsed > delayTime)
                {
                    PauseDelayOn = false;
                    delayElapsed = 0;
                }
            }
            //run the action after loadings that the screen is active and we haven't started playing
            if (spriteManager.battleMap.IsLoaded && !FightAnimationFinished)
            {
                ElapsedTime += gameTime.ElapsedGameTime.Milliseconds;

                if (FightColor.A > 10)
                    FightColor.A -= 5;

                fightScale += scaleInc;

                // Each update the drawn size grows by Width × scaleInc, so half of that is taken
                // off the position to keep the centre fixed: a 300 × 100 rectangle moves 24 pixels
                // left and 8 pixels up.
                FightPosition.X -= (FightRect.Width * (1f + scaleInc) - FightRect.Width) / 2;
                FightPosition.Y -= (FightRect.Height * (1f + scaleInc) - FightRect.Height) / 2;
            }

            // ElapsedTime advances only inside the block above, so this check cannot pass before
            // the map has loaded.
            if (ElapsedTime > timeToPlayFight)
            {
                PlayFightAnimationOnce = false;
                FightAnimationFinished = true;
            }
          
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Write-only; Draw does not read the stored texture.
        /// </summary>
        public Texture2D BGTexture
        {
            set { mapTexture = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The menu screen is added only from the Hidden state, but both pause flags are set on
        /// every call.
        /// </summary>
        public void Pause(Player player)
        {
            if (pauseMenuState == PauseMenuState.Hidden)
            {
                openPauseMenu(player);
                pauseMenuState = PauseMenuState.Visible;
            }
            isPaused = true;
            spriteManager.IsPaused = true;
        }

        /// <summary>
        /// Clears the pause flags on this screen and on the sprite manager; pauseMenuState is left
        /// as it is.
        /// </summary>
        public void UnPause()
        {
            isPaused = false;
            spriteManager.IsPaused = false;
        }

        /// <summary>
        /// Read by Draw as the centred text shown between rounds.
        /// </summary>
        public string GameOverMessage
        {
            set
            {
                gameOverMessage = value;
            }
        }

        public string ContinueMessage
        {
            set
            {
                continueMessage = value;
            }
        }

        public string BackToMenuMessage
        {
            set
            {
                backToMenuMessage = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The pause screen receives this screen and the pausing player, so it can act on them
        /// later.
        /// </summary>
        public void openPauseMenu(Player player)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(this, player));
        }
        #endregion

        /// <summary>
        /// Any unmatched player number falls back to the first slot.
        /// </summary>
        public Vector2 getPlayerStatPosition(WELSALORPlayerNumber pNum)
        {
            switch (pNum)
            {
                case WELSALORPlayerNumber.Player1:
                    return player1StatPos;
                case WELSALORPlayerNumber.Player2:
                    return player2StatPos;
                case WELSALORPlayerNumber.Player3:
                    return player3StatPos;
                case WELSALORPlayerNumber.Player4:
                    return player4StatPos;
            }

            return player1StatPos;
        }
    }
}
