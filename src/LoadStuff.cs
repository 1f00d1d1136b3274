/*
 * Loads the two menu sprite sheets once through the given ContentManager and hands them, and the
 * manager, to the rest of the game. initialize must run first, or every getter returns null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    public static class LoadStuff
    {
        static ContentManager Content;

 
        public static SpriteSheet spriteSheet1, spriteSheet2;

       

     

        public static void initialize(ContentManager content)
        {
            Content = content;
            spriteSheet1 = Content.Load<SpriteSheet>("menu/menuSheet1");
            spriteSheet2 = Content.Load<SpriteSheet>("menu/menuSheet2");
            
        }

        public static ContentManager getContentManager()
        {
            return Content;
        }

        public static SpriteSheet GetSp1()
        {
            return spriteSheet1;
        }

        public static SpriteSheet GetSp2()
        {
            return spriteSheet2;
        }

    }
}
