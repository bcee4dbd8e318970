/*
 * Shows a popup that lists one character's controls. The constructor stores the message, the
 * player data and the character type, and picks that type's portrait cell. LoadContent loads every
 * texture, works out the anchor positions and wraps the message. Draw then lays out button icons
 * with the player's move descriptions in two columns below the message. UpdateScreen pulses the
 * alpha of the "Ok" label, and HandleInput raises Accepted on Ok or Cancelled on Back and then
 * exits. LoadContent must run before Draw, because all textures, most positions and the wrapped
 * message are set there.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using welsalor_data;




#endregion

namespace welsalor
{
    /// <summary>
    /// Popup screen showing a character's controls.
    /// </summary>
    internal class ControlHelperScreen : GameScreen
    {
        PlayerData playerData;
        WELSALORCharacterType playerType;
        /// <summary>
        /// Alpha of the "Ok" label. After the first step down from 255, UpdateScreen keeps it
        /// between 5 and 250 in steps of opacInc.
        /// </summary>
        byte opacity = 255;
        byte opacInc = 5;
        #region Event

        /// <summary>
        /// Event raised when the screen is accepted.
        /// </summary>
        public event EventHandler<EventArgs> Accepted;


        /// <summary>
        /// Event raised when the screen is cancelled.
        /// </summary>
        public event EventHandler<EventArgs> Cancelled;

        #endregion
        string message;
        bool wayDown = true;


        Color OkColor = new Color(255,255,255, 255);
        Color charDrawColor = new Color(255, 255, 255, 190);
        float buttonScale = 0.85f;

        Texture2D backgroundTexture;
        Vector2 backgroundPosition;
        Rectangle backgroundDisplayRect;
        Texture2D characterStrip;
        Vector2 charStripPosition;
        /// <summary>
        /// Source rectangle for one 180x260 cell of the character strip. The constructor moves X to
        /// the cell for the character type.
        /// </summary>
        Rectangle charDisplayRect = new Rectangle(0, 0, 180, 260);
        Texture2D Controller;
        Vector2 ControllerPosition;

        Texture2D statusDescription;
        Vector2 statusDescriptionPosition;

        Texture2D confirmTexture;
        Vector2 confirmPosition;

        Texture2D BButton;
        Texture2D YButton;
        Texture2D XButton;
        Texture2D LeftTrigger;
        Texture2D RightTrigger;
        Texture2D LeftBumper;
        Texture2D RightBumper;
        Vector2 messagePosition;
        /// <summary>
        /// Y is fixed at construction as the title-safe top plus 85, and LoadContent fills in X.
        /// Every control row in Draw is offset from this point.
        /// </summary>
        Vector2 controlsStartPos = new Vector2(0, GraphicsData.VPort.TitleSafeArea.Top + 85);


        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlHelperScreen(string message, PlayerData playerData, WELSALORCharacterType type)
        {
            playerType = type;
            this.playerData = playerData;
            this.message = message;
            // Picks the strip column from the enum value: a type whose value is 2 gives X = 360.
            // The strip's cells are therefore expected in enum order.
            charDisplayRect.X = 180 * (int)type;

            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        #endregion

        #region Update and Draw


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            


            backgroundTexture = content.Load<Texture2D>(@"GUI\Backgrounds\ControlScreenBG");
            confirmTexture = content.Load<Texture2D>(@"GUI\Buttons\AButton");
            YButton = content.Load<Texture2D>(@"GUI\Buttons\YButton"); 
            XButton = content.Load<Texture2D>(@"GUI\Buttons\XButton");
            BButton = content.Load<Texture2D>(@"GUI\Buttons\BButton");
            LeftTrigger = content.Load<Texture2D>(@"GUI\Buttons\LeftTrigger"); 
            RightTrigger = content.Load<Texture2D>(@"GUI\Buttons\RightTrigger");
            LeftBumper = content.Load<Texture2D>(@"GUI\Buttons\LeftBumper");
            RightBumper = content.Load<Texture2D>(@"GUI\Buttons\RightBumper");
            statusDescription = content.Load<Texture2D>(@"GUI\Status\StatusBarDescription");
            characterStrip = content.Load<Texture2D>(@"Character\CharSelectStrip");

            // The portrait cell is drawn 50 pixels right of and 390 above the screen centre. At
            // scale 3 its 780-pixel height reaches down to 390 below the centre.
            charStripPosition = new Vector2(GraphicsData.ScreenCenterPoint.X + 50, 
                GraphicsData.ScreenCenterPoint.Y - 390);
            Controller = content.Load<Texture2D>(@"GUI\Backgrounds\Controller");

            statusDescriptionPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - statusDescription.Width / 2, 0);
            // Completes controlsStartPos, whose Y was already set by the field initializer.
            controlsStartPos.X = GraphicsData.VPort.TitleSafeArea.Left + 100;

            backgroundPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - backgroundTexture.Width / 2,
                                          GraphicsData.ScreenCenterPoint.Y - (backgroundTexture.Height / 2));

            ControllerPosition = new Vector2(controlsStartPos.X, 0);
            // Draw stretches the background into this fixed 1320x780 area, which starts 20 pixels
            // left of and above the origin.
            backgroundDisplayRect = new Rectangle(-20, -20, 1320, 780);
            confirmPosition.X = GraphicsData.VPort.TitleSafeArea.Left + 10;
            // Anchors the A button 15 pixels above the bottom of the title-safe area.
            confirmPosition.Y = GraphicsData.VPort.TitleSafeArea.Bottom - confirmTexture.Height - 15;

            // Wraps the message once here, so Draw only centres the already broken text each
            // frame.
            message = Fonts.BreakTextIntoLines(message, 36, 10);
            // X is the screen centre because Draw centres the text on this point with
            // Fonts.DrawCenteredText.
            messagePosition.X = GraphicsData.ScreenCenterPoint.X;
            messagePosition.Y = GraphicsData.VPort.TitleSafeArea.Top + 21;
        }

        public override void UpdateScreen(GameTime gameTime)
        {
            // Both ends are tested before the step. At 5, wayDown turns false and the next value
            // is 10. At 250, it turns true and the next value is 245. The byte therefore never
            // wraps below 0 or above 255.
            if (opacity <= opacInc)
            {
                wayDown = false;
            }
            else if (opacity >= (255 - opacInc))
            {
                wayDown = true;
            }
            if (wayDown) opacity -= opacInc;
            else opacity += opacInc;
            // Only the "Ok" label uses this pulsing alpha; everything else is drawn with fixed
            // colours.
            OkColor.A = opacity;
            base.UpdateScreen(gameTime);
        }

        public override void HandleInput()
        {
            // Ok is tested first, so if Ok and Back trigger in the same frame only Accepted is
            // raised. In each branch the event handlers run before ExitScreen is called.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                if (Accepted != null) Accepted(this, EventArgs.Empty);
                ExitScreen();

            }
            else if (InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                if (Cancelled != null) Cancelled(this, EventArgs.Empty);
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {

            // counter is the running Y offset below controlsStartPos: 0 for the X row, 65 for the
            // A row, 130 for the controller and left bumper, 170 for the right bumper and 235 for
            // the left trigger.
            int counter = 0;
            int rowHeight = 65;
            int offSet = 65;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(backgroundTexture, backgroundDisplayRect, Color.White);
            // Draws the chosen 180x260 cell at scale 3 (540x780 on screen) with alpha 190, which
            // NonPremultiplied blending renders partly see-through.
            spriteBatch.Draw(characterStrip, charStripPosition, charDisplayRect, charDrawColor, 0, Vector2.Zero, 3, SpriteEffects.None, 0);


            spriteBatch.Draw(confirmTexture, confirmPosition, Color.White);
                // The label's X offset is the measured width of "Ok" plus 22, so it moves with the
                // font's size.
                spriteBatch.DrawString(Fonts.Griffon18, "Ok",
                                       new Vector2(confirmPosition.X + (Fonts.Griffon18.MeasureString("Ok").X + 22), confirmPosition.Y + 5), OkColor);

                Fonts.DrawCenteredText(spriteBatch, Fonts.Griffon26, message, messagePosition, Color.White);


                #region Button/Special Info

                // Left-column rows draw buttons at scale 0.85, with descriptions offSet (65)
                // pixels to the right and 7 pixels lower.
                spriteBatch.Draw(XButton, controlsStartPos, null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(Fonts.Griffon14, playerData.PunchDescription,
                    new Vector2(controlsStartPos.X + offSet, controlsStartPos.Y + counter + 7), Color.White);
                counter += rowHeight;


                // confirmTexture is the A-button image, reused here for the kick row.
                spriteBatch.Draw(confirmTexture, new Vector2(controlsStartPos.X, controlsStartPos.Y + counter), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);

                spriteBatch.DrawString(Fonts.Griffon14, playerData.KickDescription,
                    new Vector2(controlsStartPos.X + offSet, controlsStartPos.Y + counter + 7), Color.White);
                counter += rowHeight;


                // The controller image sits below the two button rows, and its "Move" caption is
                // placed 5 pixels above its bottom edge.
                ControllerPosition.X = controlsStartPos.X;
                ControllerPosition.Y = controlsStartPos.Y + counter;
                spriteBatch.Draw(Controller, ControllerPosition, Color.White);
                spriteBatch.DrawString(Fonts.Griffon14, " Move",
                     new Vector2(ControllerPosition.X + 10, ControllerPosition.Y+Controller.Height - 5), Color.White);


                // The right column starts 330 pixels right of controlsStartPos. The two bumper
                // rows are only 40 pixels apart, closer than rowHeight.
                spriteBatch.Draw(LeftBumper, new Vector2(controlsStartPos.X + 330, controlsStartPos.Y + counter + 5), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);

                spriteBatch.DrawString(Fonts.Griffon14, " Defense - " + playerData.DefenseDescription,
                    new Vector2(controlsStartPos.X + offSet + 330, controlsStartPos.Y + counter + 4), Color.White);
                counter += 40;

                spriteBatch.Draw(RightBumper, new Vector2(controlsStartPos.X + 330, controlsStartPos.Y + counter + 5), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(Fonts.Griffon14, " " + playerData.Special3Description,
                    new Vector2(controlsStartPos.X + offSet + 330, controlsStartPos.Y + counter + 4), Color.White);
                counter += rowHeight;

                spriteBatch.Draw(LeftTrigger, new Vector2(controlsStartPos.X + 330, controlsStartPos.Y + counter), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);

                spriteBatch.DrawString(Fonts.Griffon14, " Turn off defense shield",
                    new Vector2(controlsStartPos.X + offSet + 330, controlsStartPos.Y + counter + 9), Color.White);


                // Places the status description 190 pixels below the left-trigger row, at
                // controlsStartPos.Y + 425. Its X was centred in LoadContent.
                statusDescriptionPosition.Y =  controlsStartPos.Y + counter + 190;

                spriteBatch.Draw(statusDescription, statusDescriptionPosition, Color.White);

                // Y and B fill the top two right-column slots at fixed offsets 0 and 65 rather
                // than using counter. Their text starts at 385, not offSet + 330 = 395.
                spriteBatch.Draw(YButton, new Vector2(controlsStartPos.X + 330, controlsStartPos.Y), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(Fonts.Griffon14, " " + playerData.Special2Description,
                    new Vector2(controlsStartPos.X + 385, controlsStartPos.Y + 7), Color.White);
                
                
                spriteBatch.Draw(BButton, new Vector2(controlsStartPos.X + 330, controlsStartPos.Y + rowHeight), null, Color.White, 0, Vector2.Zero, buttonScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(Fonts.Griffon14, " " + playerData.Special1Description,
                    new Vector2(controlsStartPos.X + 385, controlsStartPos.Y + 72), Color.White);

                spriteBatch.End();
                #endregion
        }
        #endregion
    }

 
}
