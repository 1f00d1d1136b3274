/*
 * Shows the instructions with a loading bar for a fixed time, then starts the game. LoadGame keeps
 * the session (null for a local game), zeroes the timer and makes this screen the active and input
 * one. Each Update then adds the frame time to the timer and fills the bar. When the time is up,
 * it starts a new game, hands the session to the gameplay screen and switches to it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Shows the instructions with a filling loading bar for about three seconds, then starts the
    /// game and hands over to the gameplay screen.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        const float loadingTime = 3f;

        NetworkSession networkSession;
        float timer;

        public LoadingScreen(string name)
        {
            this.name = name;
        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
        }

        /// <summary>
        /// Starts a game, given its session or null for a local one.
        /// </summary>
        public void LoadGame(NetworkSession networkSession)
        {
            this.networkSession = networkSession;
            // Zeroed here so that each later game also starts with an empty bar.
            timer = 0;
            ScreenControl.setActiveDistinct(name);
            ScreenControl.setInputDistinct(name);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Menu.Update(gameTime, "instructions");
            Menu.Update(gameTime, "loadingBarEmpty");
            Menu.Update(gameTime, "loadingBarFilled");

            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Percentage of the time passed, truncated to an int: at 1.5 s it is 1.5 / 3 * 100 =
            // 50, and at 3.02 s it is capped at 100.
            Menu.getMenuChoice("loadingBarFilled").uISpriteObjectBase.filledValue = (int)MathHelper.Min(100, timer / loadingTime * 100);

            if (timer >= loadingTime)
            {
                GlobalProperties.lobby = false;
                GlobalProperties.newGame();
                ScreenControl.GamePlayScreen.setGamePlayScreen(networkSession);
                ScreenControl.setActiveDistinct("gamePlayScreen");
                ScreenControl.setInputDistinct("gamePlayScreen");
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Menu.Draw(spriteBatch, "instructions");
            Menu.Draw(spriteBatch, "loadingBarEmpty");
            Menu.Draw(spriteBatch, "loadingBarFilled");
        }
    }
}
