using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        /// <summary>
        /// Each event carries the player who actually pressed the button, which differs from
        /// ControllingPlayer when that is null.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public string message;

        /// <summary>
        /// Decides both whether the YES/NO prompts are drawn and how high the message sits.
        /// </summary>
        bool includeUsageText;

        public MessageBoxScreen(string name)
        {
            this.name = name;

            this.IsPopup = true;
        }

        /// <summary>
        /// Lets the caller set the message and specify whether to include the
        /// standard "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public virtual void setMessage(string message, bool includeUsageText)
        {
            this.includeUsageText = includeUsageText;
            this.message = message;
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {

        }

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            //prevent accidental pressing out of loading screen.
            if (activeForThisLong < recieveInput)
                return;

            // Filled by whichever check matches; when ControllingPlayer is null it names the pad
            // that pressed.
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Handlers run before the box closes, so a handler that opens another screen does
                // so while this one is still active.
                this.DeActivate();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                this.DeActivate();

            }
        }

        public override void Draw(GameTime gameTime,SpriteBatch spriteBatch)
        {
            SpriteFont font = GlobalProperties.lessThickFont;
            Vector2 screenSize = new Vector2(GlobalProperties.ScreenSize.X, GlobalProperties.ScreenSize.Y);
            Color fontColor = Color.White;


            Menu.Draw(spriteBatch, "messagebackground");

            // With the prompts shown, the message moves up from 48% to 42% of screen height so it
            // clears the YES/NO row at 49%; the origin of half the text width centres it on the
            // 50% mark.
            if (includeUsageText)
                spriteBatch.DrawString(font, message, new Vector2(GlobalProperties.getOneWidhtPercentage(50), GlobalProperties.getOneHeightPercentage(42)), Color.White, 0, new Vector2(font.MeasureString(message).X / 2, 0), .75f * GlobalProperties.getSize(), SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(font, message, new Vector2(GlobalProperties.getOneWidhtPercentage(50), GlobalProperties.getOneHeightPercentage(48)), Color.White, 0, new Vector2(font.MeasureString(message).X / 2, 0), .75f * GlobalProperties.getSize(), SpriteEffects.None, 0);

           if (includeUsageText)
           {
               Menu.Draw(spriteBatch, "aButton");
               Menu.Draw(spriteBatch, "bButton");
               // YES and NO sit at 40% and 57.5% of the width with a top-left origin, beside the A
               // and B button sprites.
               spriteBatch.DrawString(font, "YES", new Vector2(GlobalProperties.getOneWidhtPercentage(40), GlobalProperties.getOneHeightPercentage(49)), Color.Green, 0, new Vector2(0, 0), 1 * GlobalProperties.getSize(), SpriteEffects.None, 0);
               spriteBatch.DrawString(font, "NO", new Vector2(GlobalProperties.getOneWidhtPercentage(57.5f), GlobalProperties.getOneHeightPercentage(49)), Color.Red, 0, new Vector2(0, 0), 1 * GlobalProperties.getSize(),0, 0);
           }
        }
    }
}
