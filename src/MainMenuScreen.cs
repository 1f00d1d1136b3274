/*
 * Runs the main menu screen. Each Update polls the signed-in gamers and the trial status, and
 * through the State setter rebuilds the list of menu entries. Update also reacts to a disconnect
 * flag left by the lobby by raising a message box. Selecting an entry hands input and visibility
 * to another named screen through ScreenControl; single player first runs a profile sign-in, and
 * its completion event opens the lobby. Quitting by the Exit entry or by cancel shares one
 * confirm-message-box flow, and each message-box flow subscribes its handlers before activation
 * and removes them in the handler that closes it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Avatar_Gold_Grab_Christmas
{
    class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Last trial status seen by the State setter; a mismatch with Guide.IsTrialMode forces the
        /// entry list to be rebuilt even when the sign-in state is unchanged.
        /// </summary>
        private bool trialMode = false; // show the player the "Buy" link
        /// <summary>
        /// When true, the next State assignment rebuilds the entries regardless of the other
        /// checks, and the setter then clears it.
        /// </summary>
        bool updateState;

        /// <summary>
        /// Assigned every frame by Update, but the setter only rebuilds MenuEntries when the state,
        /// the trial status or updateState differ, so an unchanged frame costs only the comparison.
        /// Each of the three handled states produces the same three entries: Singleplayer,
        /// Multiplayer, then BuyTheGame in trial mode or Exit otherwise.
        /// </summary>
        MainMenuState State
        {
            get
            {
                return state;
            }
            set
            {
                if (state != value || trialMode != Guide.IsTrialMode || updateState)
                {
                    updateState = false;
                    state = value;
                    // update if we've gone in or out of trial mode
                    trialMode = Guide.IsTrialMode;

                    // When MenuEntries is null the rebuild is skipped, but state and trialMode
                    // have already been recorded, so a later call with the same values will not
                    // retry it.
                    if (MenuEntries != null)
                    {
                        switch (state)
                        {
                            // Clearing first keeps the order fixed. Only one of BuyTheGame and
                            // Exit is ever listed, and in Menu those two sprites share the same 80
                            // percent screen slot.
                            case MainMenuState.SignedInLive:
                                MenuEntries.Clear();
                                MenuEntries.Add(Singleplayer);
                                MenuEntries.Add(Multiplayer);
                                if (Guide.IsTrialMode)
                                    MenuEntries.Add(BuyTheGame);
                                else
                                    MenuEntries.Add(Exit);
                                
                                break;
                            case MainMenuState.SignedInLocal:
                                MenuEntries.Clear();
                                MenuEntries.Add(Singleplayer);
                                MenuEntries.Add(Multiplayer);
                                if (Guide.IsTrialMode)
                                    MenuEntries.Add(BuyTheGame);
                                else
                                    MenuEntries.Add(Exit);
                                
                                break;
                            case MainMenuState.SignedOut:
                                MenuEntries.Clear();
                                MenuEntries.Add(Singleplayer);
                                MenuEntries.Add(Multiplayer);
                                if (Guide.IsTrialMode)
                                    MenuEntries.Add(BuyTheGame);
                                else
                                    MenuEntries.Add(Exit);
                                
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty is only the initial value, so the first Update always differs from it and triggers
        /// the first rebuild.
        /// </summary>
        private enum MainMenuState
        {
            Empty,
            SignedOut,
            SignedInLocal,
            SignedInLive
        }

        private MainMenuState state = MainMenuState.Empty;

        /// <summary>
        /// These entry names match keys in Menu's lookup switches.
        /// </summary>
        private MenuEntry Singleplayer = new MenuEntry("singleplayer", false);

        private MenuEntry Multiplayer = new MenuEntry("multiplayer", false);

        private MenuEntry BuyTheGame = new MenuEntry("buythegame", false) ;

        private MenuEntry Exit = new MenuEntry("exit", false);

        public bool hasFocus = true;

        public bool isActive = true;
        

        /// <summary>
        /// Wires each entry's Selected event once for the screen's lifetime and adds all four
        /// entries. This four-entry list lasts only until the first Update, whose State assignment
        /// replaces it with three.
        /// </summary>
        public MainMenuScreen(string name)
            : base ( name)
        {
            Singleplayer.Selected += SinglePlayerMenuEntrySelected;
            Multiplayer.Selected += MultiPlayerMenuEntrySelected;
            BuyTheGame.Selected += BuyTheGameMenuEntrySelected;
            Exit.Selected += ExitMenuEntrySelected;

            MenuEntries.Add(Singleplayer);
            MenuEntries.Add(Multiplayer);
            MenuEntries.Add(BuyTheGame);
            MenuEntries.Add(Exit);
        }
        
        /// <summary>
        /// init
        /// </summary>
        public void Initialize()
        { }

        /// <summary>
        /// load content
        /// </summary>
        /// <param name="content"></param>
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // if all players gets disconnected in LobbyScreen, show a messageBox telling that
            if (GlobalProperties.disconnected)
            {
                ScreenControl.setActive("messageBoxScreen");
                ScreenControl.setInputDistinct("messageBoxScreen");
                EffectManager.activateCoveredEffect();


                // BackToMainMenu is attached to both outcomes and detaches itself from both, so
                // either button closes the box and returns input to this screen.
                ScreenControl.MessageBox.Accepted += BackToMainMenu;
                ScreenControl.MessageBox.Cancelled += BackToMainMenu;
                ScreenControl.MessageBox.Activate();
                // Clearing the flag here makes the box appear once per disconnect instead of being
                // raised again every frame.
                GlobalProperties.disconnected = false;
            }

            // One gamer signed in to Live is enough for SignedInLive. With gamers present but none
            // on Live the state is SignedInLocal, and with none it is SignedOut.
            bool isLiveSignIn = false;

            // Test for live signin
            if (SignedInGamer.SignedInGamers.Count > 0)
            {
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (gamer.IsSignedInToLive)
                    {
                        isLiveSignIn = true;
                        break;
                    }
                }

                // This user is logged on
                State = isLiveSignIn ? MainMenuState.SignedInLive : MainMenuState.SignedInLocal;
            }
            else
            {
                State = MainMenuState.SignedOut;
            }
        }


        // Event handler for when the Singleplayer menu entry is selected.
        private void SinglePlayerMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // When GlobalProperties.trialTimeUp is set, single player opens buyTheGameScreen
            // instead of the sign-in flow.
            if(GlobalProperties.trialTimeUp)
            {
                ScreenControl.setInputDistinct("buyTheGameScreen");
                ScreenControl.setActiveDistinct("buyTheGameScreen");
            }
            else
            {
            GlobalProperties.setGameType("singlePlayer");
            // The sign-in screen acts for the controller that made the selection.
            ScreenControl.ProfileSignInScreen.ControllingPlayer = e.PlayerIndex;
            // Subscribed on each selection and removed in ProfileSignInEvent. Removing it first
            // keeps a second selection, before sign-in completes, from adding a second handler.
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
            ScreenControl.ProfileSignInScreen.ProfileSignedIn += new EventHandler<EventArgs>(ProfileSignInEvent);
            // Starts sign-in for a local session; the lobby opens only when ProfileSignedIn fires
            // and reaches ProfileSignInEvent.
            ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.Local, false);
            }
        }


        // Event handler for when the Multiplayer menu entry is selected.
        private void MultiPlayerMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Input is moved before activation, the same order every navigation handler here uses.
            ScreenControl.setInputDistinct("multiplayerScreen");
            ScreenControl.setActiveDistinct("multiplayerScreen");
            
        }
        // Event handler for when the BuyTheGame menu entry is selected.
        private void BuyTheGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenControl.setInputDistinct("buyTheGameScreen");
            ScreenControl.setActiveDistinct("buyTheGameScreen");
        }

        // Event handler for when the Exit menu entry is selected.
        private void ExitMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Marks this screen covered while the confirm box is up; CancelMBox clears it again.
            covered = true;
            ScreenControl.setInputDistinct("messageBoxScreen");
            ScreenControl.MessageBox.setMessage(Resources.ConfirmQuitGame, true);
            // Both confirm handlers are attached on every opening and both are detached in
            // CancelMBox, so repeated cancels never stack them.
            ScreenControl.MessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            EffectManager.activateCoveredEffect();
            ScreenControl.MessageBox.Cancelled += CancelMBox;
            ScreenControl.MessageBox.Activate();

        }

        /// <summary>
        /// shows the "buy game" offer if the player is signed in
        /// </summary>
        void ShowOffer(PlayerIndex playerIndex)
        {
            // Looks up the signed-in gamer by the given controller index and opens the marketplace
            // for that gamer's own index.
            Guide.ShowMarketplace(
                Gamer.SignedInGamers[playerIndex].PlayerIndex);
        }
      
        /// <summary>
        /// Backing out of the main menu asks the same quit question as the Exit entry, with
        /// identical handler wiring and the same covered overlay.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            covered = true;
            ScreenControl.setInputDistinct("messageBoxScreen");
            ScreenControl.MessageBox.setMessage(Resources.ConfirmQuitGame, true);
            ScreenControl.MessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            EffectManager.activateCoveredEffect();
            ScreenControl.MessageBox.Cancelled += CancelMBox;
            ScreenControl.MessageBox.Activate();
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // The highscore sprite drawn here is also the anchor for both record text positions
            // below.
            Menu.Draw(spriteBatch, "highscore");
            Menu.Draw(spriteBatch, "pawnLogo");
            // Record text is centred horizontally on the highscore sprite using half its measured
            // width. The record time goes 3% above it and the gamer tag 8% below, scaled by the
            // global size factor.
            spriteBatch.DrawString(GlobalProperties.lessThickFont, GlobalProperties.recordText, new Vector2(Menu.getMenuChoice("highscore").uISpriteObjectBase.worldLocation.X, Menu.getMenuChoice("highscore").uISpriteObjectBase.worldLocation.Y - GlobalProperties.getOneHeightPercentage(3)), Color.Gold, 0, new Vector2(GlobalProperties.lessThickFont.MeasureString(GlobalProperties.recordText).X / 2, 0), 1.55f * GlobalProperties.getSize(), SpriteEffects.None, 0);
            spriteBatch.DrawString(GlobalProperties.lessThickFont, GlobalProperties.currentRecordGamerTag, new Vector2(Menu.getMenuChoice("highscore").uISpriteObjectBase.worldLocation.X, Menu.getMenuChoice("highscore").uISpriteObjectBase.worldLocation.Y + GlobalProperties.getOneHeightPercentage(8)), Color.Gold, 0, new Vector2(GlobalProperties.lessThickFont.MeasureString(GlobalProperties.currentRecordGamerTag).X / 2, 0), 1.4f * GlobalProperties.getSize(), SpriteEffects.None, 0);
            
            // Drawn last so that, while a message box is up, the covered overlay sits above the
            // menu sprites and the record text.
            EffectManager.CoveredEffect.Draw(spriteBatch);
        }

        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Ends the whole game through the shared game instance held in GlobalProperties.
            GlobalProperties.game.Exit();    
        }

        private void CancelMBox(object sender, PlayerIndexEventArgs e)
        {
            // Undoes each step of the exit confirmation in turn: overlay off, covered cleared,
            // input back to mainMenuScreen, and both confirm handlers detached.
            EffectManager.deActivateCoveredEffect();
            covered = false;
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.MessageBox.Cancelled -= CancelMBox ;
            ScreenControl.MessageBox.Accepted -= ConfirmExitMessageBoxAccepted;

        }

        private void ProfileSignInEvent(object sender, EventArgs e)
        {
            GlobalProperties.setGameType("singlePlayer");
            ScreenControl.LobbyScreen.changeLobbyType(null);
            ScreenControl.setInputDistinct("lobbyScreen");
            ScreenControl.setActiveDistinct("lobbyScreen");
            // Removing itself here makes the subscription one-shot, matching the remove-then-add
            // in SinglePlayerMenuEntrySelected.
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
        }

        private void BackToMainMenu(object sender, PlayerIndexEventArgs e)
        {
            // Counterpart of CancelMBox for the disconnect box; it detaches the single handler
            // from both events.
            EffectManager.deActivateCoveredEffect();
            covered = false;
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.MessageBox.Cancelled -= BackToMainMenu;
            ScreenControl.MessageBox.Accepted -= BackToMainMenu;
        }
    }

}
