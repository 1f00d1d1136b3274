#region Using Statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

#endregion

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// This screen implements the actual game logic. It is just a
    /// placeholder to get the idea across: you'll probably want to
    /// put some more interesting gameplay in here!
    /// </summary>
    public class GameplayScreen : GameScreen
    {
        #region Fields
        World world;
        Random random = new Random();

        // this reference is only non-null when the game is part of a networked session.
        NetworkSession networkSession;
        EventHandler<NetworkSessionEndedEventArgs> sessionEHandler;
        EventHandler<GameEndedEventArgs> gameEHandler;
        EventHandler<GamerLeftEventArgs> gamerLeftEHandler;

        ContentManager content;

        #endregion        

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(string name) : 
            base()
        {
            this.name = name;
        }

        /// <summary>
        /// Binds this screen to a session and, in live multiplayer, subscribes to its ended and
        /// gamer-left events. Calling it twice on the same session adds each handler a second time,
        /// so every event would run twice.
        /// </summary>
        public void setGamePlayScreen(NetworkSession networkSession)
        {
            // Live multiplayer needs a session to subscribe to, so a null one is rejected before
            // any field changes.
            if (GlobalProperties.liveMultiplayer)
            {
                if (networkSession == null)
                {
                    throw new ArgumentNullException("networkSession");
                }
            }

            // Outside live multiplayer this may be null, which makes HandleInput fall back to
            // polling all four local pads.
            this.networkSession = networkSession;
            world = WorldManager.world;

            if (GlobalProperties.liveMultiplayer)
            {
                sessionEHandler += networkSession_SessionEnded;
                networkSession.SessionEnded += sessionEHandler;

                gameEHandler += networkSession_GameEnded;
                networkSession.GameEnded += gameEHandler;

                gamerLeftEHandler += networkSession_GamerLeft;
                networkSession.GamerLeft += gamerLeftEHandler;
            }
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent(ContentManager content)
        {
            // A manager of its own, so UnloadContent frees this screen's content and not the game's.
            this.content = new ContentManager(content.ServiceProvider, content.RootDirectory);
            gameFont = this.content.Load<SpriteFont>("Fonts/AJ");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. When the network session is back in the
        /// lobby, the game is reset and the lobby screen takes over.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Runs every frame while active, even when this screen is not taking input.
            base.Update(gameTime);

            if (networkSession != null)
            {
                // Once the session is back in the lobby this screen tears down the UI, resets the
                // game and hands input to the lobby screen. It deactivates itself last, so it runs
                // this branch only once per return to the lobby.
                if (networkSession.SessionState == NetworkSessionState.Lobby)
                {
                    System.Console.WriteLine("här hela tiden?");
                    UserInterface.HideUI();
                    GlobalProperties.showUI = false;

                    EffectManager.deActivateCoveredEffect();
                    GlobalProperties.ResetGame(3);

                    ScreenControl.LobbyScreen.Activate();
                    ScreenControl.setInputDistinct("lobbyScreen");
                    DeActivate();
                }
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
		    // Ignores input for the first frames after activation, since ScreenControl resets
		    // activeForThisLong to 0 while the screen is inactive. This keeps the press that
		    // opened the screen from also pausing it.
		    if (activeForThisLong < recieveInput)
			    return;
            if (input == null)
                throw new ArgumentNullException("input");

            // Input comes from the controlling player if one is set, then from each local network
            // gamer, and otherwise from all four pad slots.
            if (ControllingPlayer.HasValue)
            {
                HandlePlayerInput(input, ControllingPlayer.Value);
            }
            else if (networkSession != null)   // If this is a multiplayer game, handle input from any local players.
            {
                foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                {
                    // Stops at the first gamer whose input paused the game, so one pause is not
                    // handled again for the others.
                    if (!HandlePlayerInput(input, gamer.SignedInGamer.PlayerIndex))
                    {
                        break;
                    }
                }
            }
            else
            {
                if (GlobalProperties.singlePlayer)
                {
                    HandlePlayerInput(input, PlayerIndex.One);
                    HandlePlayerInput(input, PlayerIndex.Two);
                    HandlePlayerInput(input, PlayerIndex.Three);
                    HandlePlayerInput(input, PlayerIndex.Four);
                }
                else
                {
                    HandlePlayerInput(input, PlayerIndex.One);
                    HandlePlayerInput(input, PlayerIndex.Two);
                    HandlePlayerInput(input, PlayerIndex.Three);
                    HandlePlayerInput(input, PlayerIndex.Four);
                }
            }
        }

        /// <summary>
        /// Returns false when this call paused the game, so callers stop passing further players'
        /// input this frame. A pad counts as disconnected only if it was connected before and is
        /// not now.
        /// </summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            KeyboardState keyboardState = input.CurrentKeyboardStates[(int)playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];
            bool isDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[(int)playerIndex];

            // A pending game-over pause or a pulled pad opens the pause menu at once. This path
            // does not check gamePaused and does not start the covered effect.
            if (GlobalProperties.gameOverTimeToPaus || isDisconnected)
            {
                GlobalProperties.gameOverTimeToPaus = false;
                GlobalProperties.gamePaused = true;
                ScreenControl.PauseMenuScreen.SetPausMenu(null);
                return false; //no more updates for this screen!!!
            }
            else if (input.IsPauseGame(PlayerIndex.One) || isDisconnected)
            {
                // Skips a repeat pause while already paused, but still returns false so input
                // handling stops.
                if (!GlobalProperties.gamePaused)
                {
                    GlobalProperties.gameOverTimeToPaus = false;
                    GlobalProperties.gamePaused = true;
                    ScreenControl.PauseMenuScreen.SetPausMenu(null);
                    EffectManager.activateCoveredEffect();
                }
                return false; //no more updates for this screen!!!
            }
            else if (input.IsPauseGame(PlayerIndex.Two) || isDisconnected)
            {
                if (!GlobalProperties.gamePaused)
                {
                    GlobalProperties.gameOverTimeToPaus = false;
                    GlobalProperties.gamePaused = true;
                    ScreenControl.PauseMenuScreen.SetPausMenu(null);
                    EffectManager.activateCoveredEffect();
                }
                return false; //no more updates for this screen!!!
            }
            else if (input.IsPauseGame(PlayerIndex.Three) || isDisconnected)
            {
                if (!GlobalProperties.gamePaused)
                {
                    GlobalProperties.gameOverTimeToPaus = false;
                    GlobalProperties.gamePaused = true;
                    ScreenControl.PauseMenuScreen.SetPausMenu(null);
                    EffectManager.activateCoveredEffect();
                }
                return false; //no more updates for this screen!!!
            }
            else if (input.IsPauseGame(PlayerIndex.Four) || isDisconnected)
            {
                if (!GlobalProperties.gamePaused)
                {
                    GlobalProperties.gameOverTimeToPaus = false;
                    GlobalProperties.gamePaused = true;
                    ScreenControl.PauseMenuScreen.SetPausMenu(null);
                    EffectManager.activateCoveredEffect();
                }
                return false; //no more updates for this screen!!!
            }
            return true;
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Only the covered effect is drawn here; the game world is drawn elsewhere.
            EffectManager.CoveredEffect.Draw(spriteBatch);
        }

        /// <summary>
        /// Event handler for when the host has ended the game.
        /// </summary>
        void networkSession_GameEnded(object sender, GameEndedEventArgs e)
        {
            // Ending the game marks an unfinished world as exited. A won world is kept so its
            // result stays, and any exited world is dropped.
            if (world != null && !world.GameWon && !world.GameExited)
            {
                world.GameExited = true;
            }
            if (world == null || world.GameExited)
            {
                world = null;
            }
        }

        /// <summary>
        /// A lost session marks the world as exited, resets the game and closes this screen. The
        /// session is cleared so Update and HandleInput stop using it.
        /// </summary>
        void networkSession_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            if (world != null && !world.GameExited)
            {
                world.GameExited = true;
                this.world = null;
            }
            this.networkSession = null;
            GlobalProperties.ResetGame(2);
            ExitScreen();
            networkSession = null;
        }

        private void networkSession_GamerLeft(object sender, GamerLeftEventArgs e)
        {
            // Get the PlayerData associated with the gamer who just left
            PlayerData playerData = e.Gamer.Tag as PlayerData;
            // The player count drops for every leaving gamer, even one with no PlayerData tag.
            GlobalProperties.numberOfPlayersInGame--;

            if (playerData != null)
            {
                // If the player is still active, then kill them
                if (playerData.PlayerObject != null)
                {
                    // Kill the player off
                    playerData.PlayerObject.Die(null, true);
                }
            }
        }

        #endregion
        private SpriteFont gameFont;        
    }
}
