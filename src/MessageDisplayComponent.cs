/*
 * Holds each notice alongside a three-second countdown. Update decrements every countdown and
 * drops the notices that have expired. Draw stacks the rest upward and right-aligned from an
 * anchor near the lower right corner. The constructor registers the component as a service, so
 * other code can find it. DrawOrder 1000 draws it after components with a lower order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Shows short notices, such as a gamer joining, in the lower right corner for a few seconds,
    /// newest last. Registers itself in Game.Services as IMessageDisplay.
    /// </summary>
    class MessageDisplayComponent : DrawableGameComponent, IMessageDisplay
    {
        static readonly TimeSpan showTime = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Kept parallel to timesLeft: index i in both lists is the same notice, so they are added
        /// to and removed from in pairs.
        /// </summary>
        List<string> messages = new List<string>();
        List<TimeSpan> timesLeft = new List<TimeSpan>();
        SpriteBatch spriteBatch;
        SpriteFont font;

        public MessageDisplayComponent(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IMessageDisplay), this);
            DrawOrder = 1000;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Game.Content.Load<SpriteFont>("Fonts/AJ");
        }

        public void ShowMessage(string message, params object[] parameters)
        {
            // string.Format throws when the message names more placeholders than there are
            // parameters.
            messages.Add(string.Format(message, parameters));
            timesLeft.Add(showTime);
        }

        public override void Update(GameTime gameTime)
        {
            // Walking backward keeps RemoveAt from skipping the entry that slides into the removed
            // slot.
            for (int i = messages.Count - 1; i >= 0; i--)
            {
                // At 60 frames a second, about 16.7 ms is taken off each frame, so a notice lasts
                // roughly 180 frames.
                timesLeft[i] -= gameTime.ElapsedGameTime;
                if (timesLeft[i] <= TimeSpan.Zero)
                {
                    messages.RemoveAt(i);
                    timesLeft.RemoveAt(i);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (messages.Count == 0)
                return;

            float scale = 0.6f * GlobalProperties.getSize();
            // The anchor is the bottom-right corner of the newest line, at 97% of the width and
            // 95% of the height.
            Vector2 position = new Vector2(GlobalProperties.getOneWidhtPercentage(97), GlobalProperties.getOneHeightPercentage(95));
            spriteBatch.Begin();
            // Drawn bottom up, so the newest message is the lowest one.
            for (int i = messages.Count - 1; i >= 0; i--)
            {
                Vector2 size = font.MeasureString(messages[i]) * scale;
                // The height is subtracted before drawing so each line sits above the previous
                // one. Subtracting size.X right-aligns it to the anchor.
                position.Y -= size.Y;
                spriteBatch.DrawString(font, messages[i], new Vector2(position.X - size.X, position.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
