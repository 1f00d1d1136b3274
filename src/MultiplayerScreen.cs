/*
 * A menu with live, local and exit entries that routes the player into networked or local play. In
 * trial mode both play entries go to the buy screen instead. The live entry sets up the profile
 * sign-in and session screens and subscribes to sign-in and missing-privilege events: sign-in
 * opens the session screen, and a missing privilege shows a message box. The local entry resets
 * the game, keeps the choosing player's event arguments, and opens the lobby on sign-in. After
 * sign-in, each player slot becomes either a gamer or a bot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    class MultiplayerScreen : MenuScreen
    {
        #region Fields

        #region Duplicates

        /// <summary>
        /// Static, so it is shared by every instance. It is saved when local play is chosen so that
        /// ProfileSignInEvent can later pass the choosing controller to initiateGamer.
        /// </summary>
        public static PlayerIndexEventArgs playerIndexEventArgs;

        #endregion

        public bool hasFocus = true;
        public bool isActive = true;

        #endregion

        #region Initialization

        public MultiplayerScreen(string name) : base(name)
        {
            this.name = name;
            MenuEntry liveMenuEntry = new MenuEntry("live", false);
            MenuEntry localMenuEntry = new MenuEntry("local", false);
            MenuEntry backMenuEntry = new MenuEntry("exit", false);
            liveMenuEntry.Selected += LiveMenuEntrySelected;
            localMenuEntry.Selected += LocalMenuEntrySelected;
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(liveMenuEntry);
            MenuEntries.Add(localMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }
        /// <summary>
        /// Empty; all set-up happens in the constructor.
        /// </summary>
        public void Initialize()
        {
        }

        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }

        #endregion

        #region Handle Input

        void LiveMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // In trial mode neither play option is offered; input and display both move to the buy
            // screen.
            if (Guide.IsTrialMode)
            {
                ScreenControl.setInputDistinct("buyTheGameScreen");
                ScreenControl.setActiveDistinct("buyTheGameScreen");
            }
            else
            {
                GlobalProperties.setGameType("liveGame");

                CreateOrFindSession(NetworkSessionType.PlayerMatch, e.PlayerIndex);
            }
        }

        void LocalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                ScreenControl.setInputDistinct("buyTheGameScreen");
                ScreenControl.setActiveDistinct("buyTheGameScreen");
            }
            else
            {
                GlobalProperties.ResetGame(1);

                playerIndexEventArgs = e;

                if (Guide.IsTrialMode)
                {
                    ScreenControl.ProfileSignInScreen.ControllingPlayer = e.PlayerIndex;
                    ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.PlayerMatch, true);
                }
                else
                {
                    GlobalProperties.setGameType("localGame");

                    ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.Local, false);
                    ScreenControl.ProfileSignInScreen.ControllingPlayer = e.PlayerIndex;
                    // The handler removes itself after one sign-in; removing it first keeps a
                    // second choice before signing in from subscribing it twice.
                    ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
                    ScreenControl.ProfileSignInScreen.ProfileSignedIn += ProfileSignInEvent;
                }
            }
        }

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        /// <summary>
        /// Backing out with the controller does the same as choosing the exit entry.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        private void CreateOrFindSession(NetworkSessionType sessionType,
                                             PlayerIndex playerIndex)
        {
            // Both screens get the choosing controller, so sign-in and the session search act for
            // the same player.
            ScreenControl.ProfileSignInScreen.ControllingPlayer = playerIndex;
            ScreenControl.CreateOrFindSessionScreen.ControllingPlayer = playerIndex;
            ScreenControl.CreateOrFindSessionScreen.setCreateOrFindSession(NetworkSessionType.PlayerMatch);
            ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.PlayerMatch, true);
            // Whichever of these two fires removes both; removing them first keeps a second choice
            // before either fires from subscribing them twice.
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEventOnline;
            ScreenControl.ProfileSignInScreen.NoGoldAcces -= NoGoldAccesMethod;
            ScreenControl.ProfileSignInScreen.ProfileSignedIn += ProfileSignInEventOnline;
            ScreenControl.ProfileSignInScreen.NoGoldAcces += NoGoldAccesMethod;

        }

        private void NoGoldAccesMethod(object sender, EventArgs e)
        {
            ScreenControl.setActive("messageBoxScreen");
            ScreenControl.setInputDistinct("messageBoxScreen");
            ScreenControl.MessageBox.setMessage(Resources.ErrorGamerPrivilege, false);
            // Dims what lies under the message box; the box's Accepted and Cancelled handlers lift
            // it again.
            EffectManager.activateCoveredEffect();

            // These two are added without a prior removal. Each of them removes both, so after one
            // answer neither stays subscribed.
            ScreenControl.MessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenControl.MessageBox.Cancelled += CancelMBox;
            ScreenControl.MessageBox.Activate();


            // Both removed here, so a later sign-in or missing-privilege event runs neither.
            ScreenControl.ProfileSignInScreen.NoGoldAcces -= NoGoldAccesMethod;
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEventOnline;
        }

        void ProfileSignInEventOnline(object sender, EventArgs e)
        {  
            ScreenControl.setInputDistinct("createOrFindSessionScreen");
            ScreenControl.setActiveDistinct("createOrFindSessionScreen");

            GlobalProperties.lobby = true;            

            // A slot with a gamer identity is set up as that gamer; any other slot becomes a bot.
            foreach (PlayerData playerItem in GlobalProperties.playerList)
            {
                if (playerItem.PlayerObject.gamerIdentity != null)
                    playerItem.PlayerObject.initiateGamer(playerItem.PlayerObject.gamerIdentity);
                else
                {
                    playerItem.PlayerObject.initiateBot();
                }
            }

            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEventOnline;
            ScreenControl.ProfileSignInScreen.NoGoldAcces -= NoGoldAccesMethod;
        }

        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Accepting and cancelling do the same thing: lift the covering effect, return input
            // to this screen, and drop both message-box handlers so a later message box does not
            // reach them.
            EffectManager.deActivateCoveredEffect();
            covered = false;
            ScreenControl.setInputDistinct("multiplayerScreen");            
            ScreenControl.MessageBox.Cancelled -= CancelMBox;
            ScreenControl.MessageBox.Accepted -= ConfirmExitMessageBoxAccepted;       
        }

        private void CancelMBox(object sender, PlayerIndexEventArgs e)
        {
            EffectManager.deActivateCoveredEffect();
            covered = false;
            ScreenControl.setInputDistinct("multiplayerScreen");            
            ScreenControl.MessageBox.Cancelled -= CancelMBox;
            ScreenControl.MessageBox.Accepted -= ConfirmExitMessageBoxAccepted;
        }

        private void ProfileSignInEvent(object sender, EventArgs e)
         {
             GlobalProperties.setGameType("localGame");
             ScreenControl.LobbyScreen.changeLobbyType(null);
             ScreenControl.setInputDistinct("lobbyScreen");
             ScreenControl.setActiveDistinct("lobbyScreen");
             GlobalProperties.lobby = true;

             // Same split as the online handler, but gamers here also get the controller saved
             // when local play was chosen.
             foreach (PlayerData playerItem in GlobalProperties.playerList)
             {
                 if (playerItem.PlayerObject.gamerIdentity != null)
                     playerItem.PlayerObject.initiateGamer(playerItem.PlayerObject.gamerIdentity, playerIndexEventArgs.PlayerIndex);
                 else
                 {
                     playerItem.PlayerObject.initiateBot();
                 }
             }

             ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
         }

        #endregion

    }
}
