/*
 * A screen with no content or drawing of its own; each update only advances the base-class counter
 * of how long the screen has been active.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Gold_Grab_Christmas
{ 
    class BackgroundScreen : GameScreen
    {
        public BackgroundScreen()
        {
          
        }


        /// <summary>
        /// Because this override does not call the base method, this screen never subscribes the
        /// base class's sign-out handler.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {

        }

        public override void UnloadContent()
        {

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

        }
    }
}
