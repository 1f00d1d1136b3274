/*
 * Menu option drawn as an animated sprite. The constructor wraps the sprite sheet, the selected
 * and unselected frame ranges and the position in an active uISprite. Update and Draw pass
 * straight through to that sprite, and OnSelectEntry raises Selected with the index of the player
 * who pressed.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    class MenuChoice
    {
        public uISprite uISpriteObjectBase;
        SpriteSheet spriteSheet;
        int spriteIndexSelected, spriteIndexUnselected, animationFramesPerSecond, animationFrameCount;
        Vector2 worldLocation;

        //hanterar signalen när man trycker en knapp
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// The null check means that selecting a choice with no subscribers does nothing instead of
        /// throwing NullReferenceException.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuChoice(SpriteSheet spriteSheet, int spriteIndexSelected, int spriteIndexUnselected, int animationFramesPerSecond, int animationFrameCount, Vector2 worldLocation, float globalSize)
        {
            this.spriteSheet = spriteSheet;
            this.spriteIndexSelected = spriteIndexSelected;
            this.spriteIndexUnselected = spriteIndexUnselected;
            this.animationFramesPerSecond = animationFramesPerSecond;
            this.animationFrameCount = animationFrameCount;
            this.worldLocation = worldLocation;

            // Zero velocity keeps the choice fixed on screen. The sprite's selected flag starts
            // false, so it shows the unselected frames until a caller sets
            // uISpriteObjectBase.selected.
            uISpriteObjectBase = new uISprite(this.spriteSheet, this.spriteIndexSelected, this.spriteIndexUnselected, this.animationFramesPerSecond, this.animationFrameCount, this.worldLocation, new Vector2(0, 0));
            // Marked active at once; an inactive uISprite neither animates nor draws.
            uISpriteObjectBase.active = true;
        }


        //Uppdatering av menyvalet
        public void Update(GameTime gameTime)
		{
            uISpriteObjectBase.Update(gameTime);
		}

		//Ritar menyvalet
        
		public void Draw(SpriteBatch spriteBatch)
		{
            uISpriteObjectBase.Draw(spriteBatch);
        }
    }
}
