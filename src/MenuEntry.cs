#region File Description
//-----------------------------------------------------------------------------
// MenuEntry.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;
        public bool textOrGraphics = false;


        /////////  METODER \\\\\\\\\
        public MenuEntry(string text, bool textOrGraphic)
        {
            this.text = text;
            textOrGraphics = textOrGraphic;
        }

        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }
        ///////////  HÄR DEFINIERAS HUR SAKER SKA UPPDATERAS   \\\\\\\\\\
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            if (textOrGraphics)
            {
                //// deklareras ett slags speed
                float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

                /// deklarerar vilken färg/storlek en vald menyknapp ska ha genom att öka och
                /// minska storlek
                if (isSelected)
                    selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
                else
                    selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
            }
            else
            {
                // The selected flag is only written once Menu reports it is initialized, but
                // Menu.Update below runs on every call. The entry's text is what is passed to find
                // its graphic.
                if (Menu.initialized)
                {
                    if (isSelected) Menu.getMenuChoice(text).uISpriteObjectBase.selected = true;
                    else Menu.getMenuChoice(text).uISpriteObjectBase.selected = false;
                }
                Menu.Update(gameTime, text);
            }


        }
        /////// DRAW METHODS \\\\\\\

        /// <summary>
        /// Draws the entry as pulsating text or as its menu graphic.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
            GameTime gameTime, SpriteBatch spriteBatch)
        {
            // draw the selected entry in yellow, otherwise white
            SpriteFont wantedFont = GlobalProperties.lessThickFont;

            if (textOrGraphics)
            {
                Color color = isSelected ? Color.Yellow : Color.White;

                double time = gameTime.TotalGameTime.TotalSeconds;

                // Pulsate ranges from -0.5 to 1.5. At full fade the scale swings between 0.475 and
                // 0.575; unselected, with fade at 0, it stays at 0.5.
                float pulsate = (float)Math.Sin(time * 6) + 0.5f;

                float scale = 0.5f + pulsate * 0.05f * selectionFade;

                // Draw text, centered on the middle of each line.
                Vector2 origin = new Vector2(0, wantedFont.LineSpacing / 2);


                spriteBatch.DrawString(wantedFont, text, position, color, 0,
                    origin, scale, SpriteEffects.None, 0);
            }
            else
            {
                Menu.Draw(spriteBatch, text);
            }
        }

        public virtual void Draw(MenuScreen screen, bool isSelected,
            GameTime gameTime, Color wantedColor, float wantedSize, SpriteBatch spriteBatch)
        {
            SpriteFont wantedFont = GlobalProperties.lessThickFont;

            if (textOrGraphics)
            {
                Color color = isSelected ? wantedColor : wantedColor;

                double time = gameTime.TotalGameTime.TotalSeconds;

                // With wantedSize 1, pulsate spans 0 to 2 and the scale at full fade spans 1.0 to
                // 1.1; with 0.5 it matches the other overload.
                float pulsate = (float)Math.Sin(time * 6) + wantedSize;

                float scale = wantedSize + pulsate * 0.05f * selectionFade;

                // Draw text, centered on the middle of each line.
                Vector2 origin = new Vector2(0, wantedFont.LineSpacing / 2);


                spriteBatch.DrawString(wantedFont, text, position, color, 0,
                    origin, scale, SpriteEffects.None, 0);
            }
            else
            {
                Menu.Draw(spriteBatch, text);
            }
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return ScreenControl.font.LineSpacing;
        }

        /// <summary>
        /// Queries how wide the entry is, used for centering on the screen.
        /// </summary>
        public virtual int GetWidth(MenuScreen screen)
        {
            return (int)ScreenControl.font.MeasureString(Text).X;
        }

        /////// DATAMEMBERS \\\\\\\\\\\
        string text;
        /// <summary>
        /// Starts at 0, so a new entry draws unpulsed until it has been selected for a few frames.
        /// </summary>
        float selectionFade;
        Vector2 position;
    }
}
