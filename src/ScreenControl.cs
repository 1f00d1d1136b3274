/*
 * Keeps every game screen in one ordered list and drives them each frame: Initialize builds the
 * screens, registers them and loads their content, then Update and Draw walk that list. Each
 * screen carries its own active and handleInput flags, and the name-based methods flip those flags
 * to switch what is shown and which screen reacts to input. A single InputState is refreshed once
 * per Update and handed to every screen that takes input. Initialize must run before Update or
 * Draw, since until then the list is empty and the screen fields are null.
 */
#region Using Statements

using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

#endregion

namespace Avatar_Gold_Grab_Christmas
{
    static class ScreenControl
    {
        /// <summary>
        /// List order is the order of every per-frame pass, so screens added later update and draw
        /// after the earlier ones.
        /// </summary>
        static List<GameScreen> screenList = new List<GameScreen>();

        static InputState input = new InputState();

        public static GameScreen MainMenuScreen;
        public static GameScreen BuyTheGameScreen;
        public static MultiplayerScreen MultiplayerScreen;
        public static ProfileSignInScreen ProfileSignInScreen;
        public static LobbyScreen LobbyScreen;
        public static CreateOrFindSessionScreen CreateOrFindSessionScreen;
        public static JoinSessionScreen JoinSessionScreen;
        public static MessageBoxScreen MessageBox;
        public static NetworkErrorScreen NetworkErrorScreen;
        public static LoadingScreen LoadingScreen;
        public static NetworkBusyScreen NetworkBusyScreen;
        public static GameplayScreen GamePlayScreen;  
        public static PauseMenuScreen PauseMenuScreen;
        public static PressStartScreen PressStartScreen;
        public static SpriteBatch sharedSpriteBatch;

        public static SpriteFont font;

        public static void Initialize(ContentManager content)
        {
            //Main menu screen
            font = content.Load<SpriteFont>("Fonts/AJ");
            MainMenuScreen = new MainMenuScreen("mainMenuScreen");
            PressStartScreen = new PressStartScreen("pressStartScreen");
            BuyTheGameScreen = new BuyTheGameScreen("buyTheGameScreen");            
            MultiplayerScreen = new MultiplayerScreen("multiplayerScreen");
            ProfileSignInScreen = new ProfileSignInScreen("profileSignInScreen");
            LobbyScreen = new LobbyScreen("lobbyScreen");
            GamePlayScreen = new GameplayScreen("gamePlayScreen");
            CreateOrFindSessionScreen = new CreateOrFindSessionScreen("createOrFindSessionScreen");
            JoinSessionScreen = new JoinSessionScreen("joinSessionScreen");
            PauseMenuScreen = new PauseMenuScreen("pauseMenuScreen");
            LoadingScreen = new LoadingScreen("loadingScreen");
            NetworkBusyScreen = new NetworkBusyScreen("networkBusyScreen");
            NetworkErrorScreen = new NetworkErrorScreen("networkErrorScreen");
            MessageBox = new MessageBoxScreen("messageBoxScreen");

            // Only the press-start screen starts active and taking input; every other screen waits
            // until it is activated by name.
            PressStartScreen.active = true;
            PressStartScreen.handleInput = true;

            // GamePlayScreen is added before PauseMenuScreen, so when both are active the pause
            // menu is drawn after the gameplay screen.
            screenList.Add(MainMenuScreen);
            screenList.Add(PressStartScreen);
            screenList.Add(BuyTheGameScreen);
            screenList.Add(MultiplayerScreen);
            screenList.Add(ProfileSignInScreen);
            screenList.Add(LobbyScreen);
            screenList.Add(GamePlayScreen);
            screenList.Add(CreateOrFindSessionScreen);
            screenList.Add(JoinSessionScreen);
            screenList.Add(PauseMenuScreen);
            screenList.Add(LoadingScreen);
            screenList.Add(NetworkBusyScreen);
            screenList.Add(NetworkErrorScreen);
            screenList.Add(MessageBox);

            foreach (GameScreen screen in screenList)
            {
                screen.LoadContent(content);
            }
    }
        public static void Update(GameTime gameTime)
        {
            input.Update();

            foreach (GameScreen screen in screenList)
            {        
                // Inactive screens have activeForThisLong set back to zero, so a screen that is
                // activated again starts that count from zero rather than carrying over time from
                // an earlier activation.
                if (screen.active)
                {
                    screen.Update(gameTime);
                    // Input goes only to screens that are both active and flagged, so a screen can
                    // be updated and drawn while ignoring input.
                    if (screen.handleInput)
                        screen.HandleInput(input);
                }
                else
                    screen.activeForThisLong = 0;
            }
        }

        /// <summary>
        /// Gives input to the screen with this name and takes it from all others; a name no screen
        /// has leaves none taking input, while duplicate names all take it.
        /// </summary>
        public static void setInputDistinct(string name)
        {
            foreach (GameScreen screen in screenList)
            {
               if (screen.name == name)
                   screen.handleInput = true;
               else
                   screen.handleInput = false;
            }
            
        }

        public static void DeActivateEverything()
        {
            foreach (GameScreen screen in screenList)
            {
                screen.DeActivate();
            }
            
        }

        /// <summary>
        /// Stores the batch so other code can reach it through sharedSpriteBatch; it stays null
        /// until the first Draw.
        /// </summary>
        public static void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sharedSpriteBatch = spriteBatch;
            foreach (GameScreen screen in screenList)
            {
                if (screen.active)
                    screen.Draw(gameTime, spriteBatch);
            }
        }

        /// <summary>
        /// Activates the named screen and calls DeActivate on every other one, whereas setActive
        /// only activates and leaves the rest as they are.
        /// </summary>
        public static void setActiveDistinct(string name)
        {
            foreach (GameScreen screen in screenList)
            {
                if (screen.name == name)
                    screen.Activate();
                else
                    screen.DeActivate();
            }
        }

        public static void setActive(string name)
        {
            foreach (GameScreen screen in screenList)
            {
                if (screen.name == name)
                    screen.Activate();
            }
        }

        /// <summary>
        /// Writes the active flag directly instead of calling DeActivate, and leaves handleInput as
        /// it was.
        /// </summary>
        public static void deActivate(string name)
        {
            foreach (GameScreen screen in screenList)
            {
                if (screen.name == name)
                    screen.active = false;
            }
        }
    }
}
