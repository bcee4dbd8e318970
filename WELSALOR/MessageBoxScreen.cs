/*
 * Popup confirmation screen that draws a centred panel with the message and button prompts, and
 * turns input into events. Ok raises Accepted and Back raises Cancelled, each followed by
 * ExitScreen so the box fades off over 0.2 seconds. A further option puts Buy on the Y button,
 * which opens the marketplace for the controlling player when a purchase is allowed. LoadContent
 * reads ScreenManager, so ScreenManager must be set before that call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace welsalor
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;

        Texture2D backgroundTexture;
        Vector2 backgroundPosition;

        Texture2D backTexture;
        Vector2 backPosition;

        Texture2D yButtonTexture;

        Texture2D selectTexture;
        Vector2 selectPosition;

        Vector2 confirmPosition;
        Vector2 messagePosition;
        #endregion

        #region Events

        /// <summary>
        /// okOnly replaces the Yes/No pair with a single Ok prompt; showMarketPlaceOption adds the
        /// Buy prompt and enables the Y button.
        /// </summary>
        bool okOnly = false;
        bool showMarketPlaceOption = false;

        public event EventHandler<EventArgs> Accepted;
        public event EventHandler<EventArgs> Cancelled;
        #endregion

        #region Initialization

        /// <summary>
        /// Yes/No box with no marketplace option.
        /// </summary>
        public MessageBoxScreen(string message)
        {
            this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }
        public MessageBoxScreen(string message, bool okOnly, bool showMarketPlaceOption)
        {
            this.message = message;
            this.showMarketPlaceOption = showMarketPlaceOption;

            IsPopup = true;
            this.okOnly = okOnly;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        #endregion

        #region Load Content

        /// <summary>
        /// Loads background texture for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // Every position below is derived from the background texture size, so the layout
            // follows the art.
            ContentManager content = ScreenManager.Game.Content;

            backgroundTexture = content.Load<Texture2D>("GUI\\Backgrounds\\Confirm");
            backTexture = content.Load<Texture2D>("GUI\\Buttons\\BButton");
            selectTexture = content.Load<Texture2D>("GUI\\Buttons\\AButton");
            yButtonTexture = content.Load<Texture2D>("GUI\\Buttons\\YButton"); 

            // Centres the panel on the screen. Both buttons sit 100 pixels above its bottom edge,
            // Back 50 in from the left and Select 100 in from the right.
            backgroundPosition = new Vector2(GraphicsData.ScreenCenterPoint.X - backgroundTexture.Width / 2, GraphicsData.ScreenCenterPoint.Y - backgroundTexture.Height / 2);
            backPosition = backgroundPosition + new Vector2(50, backgroundTexture.Height - 100);
            selectPosition = backgroundPosition + new Vector2(backgroundTexture.Width - 100, backgroundTexture.Height - 100);

            confirmPosition.X = backgroundPosition.X + (backgroundTexture.Width - Fonts.MenuFont.MeasureString("Confirmation").X) / 2;
            confirmPosition.Y = backgroundPosition.Y + 47;

            // The message is wrapped only here. Text assigned later in HandleInput is not wrapped
            // and is drawn at the position computed below.
            message = Fonts.BreakTextIntoLines(message, 36, 10);

            // Centres the wrapped block horizontally by its measured width.
            messagePosition.X = backgroundPosition.X + (int)((backgroundTexture.Width - Fonts.MenuFont.MeasureString(message).X) / 2);
            messagePosition.Y = backgroundPosition.Y + 20;


        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput()
        {
            // Checked in the order Ok, Back, Y, so only one action is handled per call.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, EventArgs.Empty);

                ExitScreen();
            }
            else if (InputManager.IsActionTriggered(InputManager.Action.Back))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, EventArgs.Empty);

                ExitScreen();
            }
            else if (InputManager.IsGamePadYTriggered())
            {
                // Any exception from the purchase check or the marketplace call is caught and
                // shown as the same refusal text.
                try
                {
                    // Y does nothing unless the marketplace option is on.
                    if (showMarketPlaceOption)
                    {
                        if (InputManager.controllingPlayer.CanBuyGame())
                        {
                            Guide.ShowMarketplace(InputManager.controllingPlayer); 
                            ExitScreen();
                        }
                        else
                        {
                            message = "Cannot proceed to marketplace!";
                        }
                        // The option is turned off after one attempt, so the Buy prompt disappears
                        // and Y stops working.
                        showMarketPlaceOption = false;
                    }
                }
                catch (Exception)
                {
                    message = "Cannot proceed to marketplace!";
                    showMarketPlaceOption = false;
                }
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The NonPremultiplied blend state treats texture alpha as straight alpha.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            spriteBatch.Draw(backgroundTexture, backgroundPosition, Color.White);

            string yesText = "Yes";
            // Ok-only boxes show the single prompt as Ok beside the A button.
            if (okOnly)
                yesText = "Ok";
            if (!okOnly)
            {
                spriteBatch.Draw(backTexture, backPosition, Color.White);
                spriteBatch.DrawString(Fonts.Griffon18, "No", new Vector2(backPosition.X + backTexture.Width + 5, backPosition.Y + 5), Color.White);
            }
            // The Buy prompt uses backPosition, the slot the No prompt takes when okOnly is false.
            if (showMarketPlaceOption)
            {
                spriteBatch.Draw(yButtonTexture, backPosition, Color.White);
                spriteBatch.DrawString(Fonts.Griffon18, "Buy", new Vector2(backPosition.X + backTexture.Width + 5, backPosition.Y + 5), Color.White);
            }
                spriteBatch.Draw(selectTexture, selectPosition, Color.White);

            // The label is right-aligned to end 4 pixels left of the select button.
            spriteBatch.DrawString(Fonts.Griffon18, yesText, new Vector2(selectPosition.X - (Fonts.Griffon18.MeasureString(yesText).X+4), selectPosition.Y + 5), Color.White);

            // The message is drawn last, on top of the panel and prompts.
            spriteBatch.DrawString(Fonts.Griffon18, message, messagePosition, Color.White);
            spriteBatch.End();

        }


        #endregion
    }
}
