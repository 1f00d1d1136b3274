/*
 * Game component whose constructor looks up the game's IGraphicsDeviceService and stores it in a
 * static field, so code without a Game reference can reach the graphics device; Update just calls
 * the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    public class LoadingScreenHelper : DrawableGameComponent
    {
        /// <summary>
        /// Stays null until a helper has been constructed, and a second helper overwrites it.
        /// </summary>
        public static IGraphicsDeviceService graphicsDeviceService;
        
        public LoadingScreenHelper(Game game) : base(game)
        {
            graphicsDeviceService = (IGraphicsDeviceService)game.Services.GetService(typeof(IGraphicsDeviceService));

            
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
