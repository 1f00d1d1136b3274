using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Opens over the game: Resume Game and Quit Game during play, Play Again and Quit Game at
    /// game over. Closes itself once the game is back in the menus.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        NetworkSession networkSession;

        MenuEntry resumeEntry = new MenuEntry("Resume Game", true);
        MenuEntry playAgainEntry = new MenuEntry("Play Again", true);
        MenuEntry quitEntry = new MenuEntry("Quit Game", true);

        public PauseMenuScreen(string name)
            : base(name)
        {
            isPausScreen = true;
            resumeEntry.Selected += delegate(object sender, PlayerIndexEventArgs e) { Resume(); };
            playAgainEntry.Selected += PlayAgainEntrySelected;
            quitEntry.Selected += QuitEntrySelected;
        }

        /// <summary>
        /// Opens the menu with input and the covered effect. Without a session passed in, the one
        /// the game is playing in, if any, is used.
        /// </summary>
        public void SetPausMenu(NetworkSession networkSession)
        {
            this.networkSession = networkSession ?? (NetworkSession)GlobalProperties.game.Services.GetService(typeof(NetworkSession));

            MenuEntries.Clear();
            MenuEntries.Add(GameManager.sceneState == GameManager.SceneState.gameOver ? playAgainEntry : resumeEntry);
            MenuEntries.Add(quitEntry);

            Audio.playSoundEffect("pausSound");
            EffectManager.activateCoveredEffect();
            ScreenControl.setActive(name);
            ScreenControl.setInputDistinct(name);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (GameManager.gameState == GameManager.GameState.Menu)
                DeActivate();
        }

        void Resume()
        {
            GlobalProperties.gamePaused = false;
            EffectManager.deActivateCoveredEffect();
            DeActivate();
            ScreenControl.setInputDistinct("gamePlayScreen");
        }

        /// <summary>
        /// Escape resumes during play and does nothing at game over.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            if (GameManager.sceneState != GameManager.SceneState.gameOver)
                Resume();
        }

        /// <summary>
        /// Back to the lobby with the same seats. In a network game the host ends the game, which
        /// brings every machine back to the lobby; the others wait for the host.
        /// </summary>
        void PlayAgainEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (networkSession != null)
            {
                if (networkSession.IsHost)
                    networkSession.EndGame();
                return;
            }
            EffectManager.deActivateCoveredEffect();
            GlobalProperties.ResetGame(3);
            ScreenControl.setActiveDistinct("lobbyScreen");
            ScreenControl.setInputDistinct("lobbyScreen");
        }

        void QuitEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenControl.MessageBox.setMessage(Resources.ConfirmQuitGame, true);
            ScreenControl.MessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            ScreenControl.MessageBox.Cancelled += CancelMBox;
            ScreenControl.setActive("messageBoxScreen");
            ScreenControl.setInputDistinct("messageBoxScreen");
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            unsubscribeMessageBox();
            if (networkSession != null)
                NetworkSessionComponent.LeaveSession(e.PlayerIndex);
            networkSession = null;
            EffectManager.deActivateCoveredEffect();
            GlobalProperties.ResetGame(1);
            ScreenControl.setActiveDistinct("mainMenuScreen");
            ScreenControl.setInputDistinct("mainMenuScreen");
        }

        void CancelMBox(object sender, PlayerIndexEventArgs e)
        {
            unsubscribeMessageBox();
            ScreenControl.setInputDistinct(name);
        }

        void unsubscribeMessageBox()
        {
            ScreenControl.MessageBox.Accepted -= ConfirmQuitMessageBoxAccepted;
            ScreenControl.MessageBox.Cancelled -= CancelMBox;
        }
    }
}
