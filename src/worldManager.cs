/*
 * Static holder for the single World. Initialize must run before Update or Draw, because both read
 * world. Update and Draw do nothing while world.active is false and otherwise pass the elapsed
 * seconds of the frame.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Avatar_Gold_Grab_Christmas
{
    public static class WorldManager
    {

        public static World world;

        /// <summary>
        /// Calling this again replaces the current world with a freshly loaded one.
        /// </summary>
        public static void Initialize(ContentManager content)
        {
            world = new World();
            world.LoadContent(content);
        }

        public static void Update(GameTime gameTime)
        {
            // The second argument to World.Update is always false here.
            if(world.active)
                world.Update((float)gameTime.ElapsedGameTime.TotalSeconds, false);
        }

        public static void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if(world.active)
                world.Draw((float)gameTime.ElapsedGameTime.TotalSeconds, spriteBatch);
        }
    }
}
