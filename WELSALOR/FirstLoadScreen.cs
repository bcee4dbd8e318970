/*
 * Plays the opening sequence before the main menu: a logo fades in on black, then a night title
 * scene shows an elf running in, casting a firefly ball that drifts up to a spot above the centre,
 * and running back off. Draw keeps the clock by counting its own calls in LOGOCOUNT, which gates
 * both phases. HandleInput moves the elf and the firefly and reads the gamepads, while
 * UpdateScreen only steps the elf's frames. When the firefly is in its target zone and a player
 * has pressed A, the prepared main menu replaces this screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace welsalor
{
    class FirstLoadScreen : GameScreen
    {

        private MainMenuScreen mainMenuScreen;


        private Texture2D DWlogoTexture;
        private Vector2 DWlogoPosition;        
        private Texture2D AButtonTexture;
        private Texture2D TitleTexture;
        private Texture2D menuBGTexture;
        private Texture2D nightCoverTexture;
        
        

        private Vector2 TitlePosition;
        private Vector2 AButtonPosition;
        private Vector2 ElfPosition;
        private Vector2 FireBallFinalPos;
        private Rectangle FireBallFinalRect;
        private Rectangle FireBallRect;
        private Vector2 FireflyBallPosition;

        /// <summary>
        /// Makes the cast step happen only once, the first time the elf stops after running in.
        /// </summary>
        private bool hasNotCast = true;
        /// <summary>
        /// Set once the elf turns back; it keeps the run-in branch from firing again as the elf's X
        /// drops below 400 on the way out.
        /// </summary>
        private bool runningOffScreen = false;        
        private bool otherScreensAreGone = false;

        private ElfLoadingSprite elf;
        private int updateCount = 0;
        private int ELF_RUN_SPEED = 8;

        private bool AButtonPressed = false;
        /// <summary>
        /// LOGOCOUNT counts Draw calls, not time; the logo shows while the count is below LOGOTIME
        /// (140), and input and the elf start only once it is above.
        /// </summary>
        private int LOGOTIME;
        private int LOGOCOUNT;
        private int CURSOR_BLINK_RATE;
        private int LOGOFADE_RATE;
        /// <summary>
        /// Logo alpha; it starts rising after 50 draws at 10 per draw, reaches 250 at draw 75, is
        /// clamped to 254 at draw 76 and stays there.
        /// </summary>
        private int LOGOFADE;
        private float curveAngle = 0;        
        private float curveInc = 0.08f;
        public int startFade;
        private bool startCycle;

        private Color startColor;



        public FirstLoadScreen()
        {
            elf = new ElfLoadingSprite();            
            mainMenuScreen = new MainMenuScreen();            

            
            LOGOTIME = 140;
            LOGOCOUNT = 0;
            CURSOR_BLINK_RATE = 30;
            LOGOFADE_RATE = 10;            
            LOGOFADE = 0;
            startFade = 255;
            startCycle = true;
            
            startColor = new Color(250,238,200,255);
            // Starts 250 pixels left of the title-safe area's edge; LoadContent replaces Y so the
            // sprite's bottom sits on the screen's bottom edge.
            ElfPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Left - 250, GraphicsData.VPort.TitleSafeArea.Bottom - 200);
            FireflyBallPosition = new Vector2();
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            // Prepares the main menu now so that HandleInput can add it at once with
            // AddScreenImmediate.
            ScreenManager.InitializeScreen(this.mainMenuScreen);

            DWlogoTexture = content.Load<Texture2D>("Screens\\dwlogo");            
            menuBGTexture = content.Load<Texture2D>("GUI\\Backgrounds\\MainMenuBG");
            nightCoverTexture = content.Load<Texture2D>("GUI\\Backgrounds\\NightCover");
            AButtonTexture = content.Load<Texture2D>("GUI\\Buttons\\AButton");

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            
            DWlogoPosition = new Vector2((viewport.Width - DWlogoTexture.Width) / 2,
                                          (viewport.Height - DWlogoTexture.Height) / 2);
            AButtonPosition = new Vector2(GraphicsData.VPort.TitleSafeArea.Right - 60, GraphicsData.VPort.TitleSafeArea.Bottom - 60);

            elf.LoadContent(content);
            
            ElfPosition.Y = GraphicsData.ScreenSize.Height - elf.getElfSprite().Height;
            
            // Centred horizontally and placed on the line a quarter of the way down the screen,
            // measured to the middle of the firefly frame.
            FireBallFinalPos = new Vector2(GraphicsData.ScreenCenterPoint.X - elf.getFireBallDisplayRect().Width / 2, (GraphicsData.ScreenCenterPoint.Y/2) - elf.getFireBallDisplayRect().Height / 2);
            // A 200x30 target zone reaching 100 px left of and 20 px above the final position; the
            // firefly counts as arrived once the 5x5 FireBallRect probe touches it, so it need not
            // land exactly.
            FireBallFinalRect = new Rectangle((int)FireBallFinalPos.X-100, (int)FireBallFinalPos.Y-20, 200, 30);
            FireBallRect = new Rectangle(0, 0, 5, 5);
            

            base.LoadContent();
        }

        public override void HandleInput()
        {
            FireBallRect.X = (int)FireflyBallPosition.X;
            FireBallRect.Y = (int)FireflyBallPosition.Y;

            // Leaving needs both the firefly in the zone and an A press; this check runs first on
            // each call, before any movement.
            if (FireBallRect.Intersects(FireBallFinalRect) && AButtonPressed)
            {                
                ScreenManager.AddScreenImmediate(mainMenuScreen);                                                                            
                ExitScreen();
            }

            if (LOGOCOUNT > LOGOTIME)
            {
                // Gamepads are polled from One to Four, and the first one holding A becomes the
                // controlling player; AButtonPressed stops any later press from changing that.
                for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                {
                    if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed && AButtonPressed == false)
                    {
                        AButtonPressed = true;
                        InputManager.setControllingPlayer(i);
                        GameProperties.ControllingPlayerSession = i;
                        break;
                    }
                }

                if (ElfPosition.X < 400 && runningOffScreen == false)
                {

                    ElfPosition.X += ELF_RUN_SPEED;

                }
                else if (hasNotCast)
                {
                    hasNotCast = false;
                    elf.changeToCast();
                    FireflyBallPosition = (ElfPosition + elf.getFireflyStartPos());
                }
                else if (elf.isLastFrameCast())
                {
                    // After the cast animation reaches its last frame, the elf waits until
                    // updateCount passes 10, on the 11th call, before turning to run off.
                    updateCount++;

                    if (updateCount > 10)
                    {
                        elf.runOffscreen();
                        runningOffScreen = true;
                    }

                    if (runningOffScreen == true)
                    {
                        if (ElfPosition.X > -300)
                        ElfPosition.X -= ELF_RUN_SPEED;
                    }

                    if (FireflyBallPosition != FireBallFinalPos)
                    {
                   
                        // Larger Y is lower on screen, so this branch lifts the firefly toward the
                        // target.
                        if (FireflyBallPosition.Y > FireBallFinalPos.Y)
                        {

                            int y = (int)(FireflyBallPosition.Y - FireBallFinalPos.Y);

                            // While more than 3 whole pixels remain, it rises 2.5 px per step and
                            // sways by 4*sin(curveAngle) truncated to whole pixels, so a 300 px
                            // gap takes about 119 steps. Within 3 px, only X eases 0.3 px toward
                            // the target.
                            if (y > 3)
                            {
                                FireflyBallPosition.Y -= 2.5f;
                                FireflyBallPosition.X += (int)(4 * Math.Sin(this.curveAngle));
                                this.curveAngle += curveInc;
                            }
                            else
                            {
                                if (FireflyBallPosition.X > FireBallFinalPos.X)                                    
                                    FireflyBallPosition.X -= .3f;                                
                                else if (FireflyBallPosition.X < FireBallFinalPos.X)                                    
                                    FireflyBallPosition.X += .3f;                                
                            }

                        }
                        else if (FireflyBallPosition.Y < FireBallFinalPos.Y)
                        {
                            
                            FireflyBallPosition.Y += 1f;

                        }                        
                    }                    
                }

                // Base input handling runs only after the logo phase, inside the LOGOCOUNT check.
                base.HandleInput();
            }
        }

        public override void UpdateScreen(GameTime gameTime)
        {         
            // Only the elf's frame timing follows elapsed milliseconds; everything else in this
            // screen advances per call.
            elf.UpdateElfFrame(gameTime.ElapsedGameTime.Milliseconds);
            base.UpdateScreen(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            LOGOCOUNT++;


            if (LOGOFADE < 253 && LOGOCOUNT > 50)
            {
                LOGOFADE += LOGOFADE_RATE;
                if (LOGOFADE > 253)
                   LOGOFADE = 254;

            }
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            if (LOGOCOUNT < LOGOTIME)
            {
                ScreenManager.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                spriteBatch.Draw(DWlogoTexture, DWlogoPosition, new Color(255, 255, 255, LOGOFADE));

            }
            else
            {
                ScreenManager.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                // The prompt alpha moves by 30 every third draw. It falls from 255 until it drops
                // below zero, is reset to 1, then rises until it passes 255 and is clamped back to
                // 255. Resetting before the byte cast keeps the alpha within 0 to 255.
                if (startCycle)
                {
                    if (LOGOCOUNT % 3 == 0)
                        startFade -= CURSOR_BLINK_RATE;                    
                    if (startFade < 0)
                    {

                        startCycle = false;
                        startFade = 1;    
                    }
                }
                else
                {
                    if (LOGOCOUNT % 3 == 0)
                        startFade += CURSOR_BLINK_RATE;                    
                    if (startFade > 255)
                    {
                        startCycle = true;
                        startFade = 255;                        
                    }
                }

                startColor.A = (byte)startFade;

                spriteBatch.Draw(menuBGTexture, Vector2.Zero, Color.White);
                spriteBatch.Draw(nightCoverTexture, GraphicsData.ScreenSize, Color.White);

                spriteBatch.Draw(elf.getElfSprite(), ElfPosition, elf.getElfDisplayRect(), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                if (elf.isLastFrameCast())
                {
                    spriteBatch.Draw(elf.getFireflyBall(), FireflyBallPosition, elf.getFireBallDisplayRect(), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);                    
                }
                
                if(!AButtonPressed)
                    spriteBatch.Draw(AButtonTexture, AButtonPosition, startColor);


            }

            spriteBatch.End();
        }
    }
}
