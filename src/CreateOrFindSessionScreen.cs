/*
 * Menu screen for choosing whether to host a network session or look for one, with a third entry
 * to go back. Create and Find each start an asynchronous NetworkSession call and pass its
 * IAsyncResult to the shared NetworkBusyScreen. A completion handler is subscribed to that
 * screen's OperationCompleted event, and that handler ends the call and moves on to the lobby or
 * the join-session screen. If the call fails at the start or at the end, the shared MessageBox is
 * shown over the covered effect, and both of its buttons lead to BackToCreateAndFind, which
 * returns input here. setCreateOrFindSession must be called before an entry is chosen, because
 * both network calls read sessionType.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{//Lets the player choose to host a game or find an existing one
    class CreateOrFindSessionScreen : MenuScreen
    {

        /// <summary>
        /// Read by both ChooseGamers and the Begin calls, so every session this screen creates or
        /// searches for uses this type.
        /// </summary>
        NetworkSessionType sessionType;
        public void setCreateOrFindSession(NetworkSessionType sessionType)
        {
            this.sessionType = sessionType;
        }

        public bool hasFocus = true;
        public bool isActive = true;

        /// <summary>
        /// The entries are added in the order Create Game, Find Games, Back, and that order sets
        /// the index that Draw compares with selectedEntry.
        /// </summary>
        public CreateOrFindSessionScreen(string name)
            : base(name)
        {
            this.name = name;
            // Create our menu entries.

            MenuEntry createGameMenuEntry = new MenuEntry("Create Game", true);
            MenuEntry findGamesMenuEntry = new MenuEntry("Find Games", true);
            MenuEntry cancelMenuEntry = new MenuEntry("Back", true);

            // Hook up menu event handlers.
            createGameMenuEntry.Selected += CreateSessionEntrySelected;
            findGamesMenuEntry.Selected += FindSessionEntrySelected;
            cancelMenuEntry.Selected += BackMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(createGameMenuEntry);
            MenuEntries.Add(findGamesMenuEntry);
            MenuEntries.Add(cancelMenuEntry);
        }

        public void Initialize()
        {

        }

        public override void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            base.LoadContent(content);
        }

        /// <summary>
        /// ControllingPlayer.Value throws InvalidOperationException when no controlling player is
        /// set; the catch below turns that into the generic error message like any other failure.
        /// </summary>
        void CreateSessionEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                //Choose gamers
                //Try to create a game, start the networkBusyScreen and sets up what happens after network is done

                IEnumerable<SignedInGamer> gamers =
                                NetworkSessionComponent.ChooseGamers(sessionType, ControllingPlayer.Value);

                // Allows 4 gamers in total with 0 private slots. No session properties, callback
                // or state are passed, because completion arrives through
                // NetworkBusyScreen.OperationCompleted instead.
                IAsyncResult result = NetworkSession.BeginCreate(sessionType, gamers,
                                                        4,
                                                        0, null, null, null);

                ScreenControl.NetworkBusyScreen.setNetworkBusyScreen(result);

                // Removing before adding means that choosing Create several times leaves at most
                // one subscription; removing a handler that is not subscribed does nothing.
                ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                                CreateSessionOperationCompleted;

                ScreenControl.NetworkBusyScreen.OperationCompleted +=
                                                CreateSessionOperationCompleted;

                // Only after the result and handler are in place is the busy screen activated and
                // given exclusive input, so its completion always has a listener.
                ScreenControl.NetworkBusyScreen.Activate();

                ScreenControl.setInputDistinct("networkBusyScreen");

            }
            catch (Exception exception)
            {
                //if network fail, go back to create or find-menu
                ScreenControl.MessageBox.setMessage(NetworkErrorScreen.GetErrorMessage(exception), false);
                // The message box is made active on top of this screen rather than replacing it,
                // and all input goes to the box until it closes.
                ScreenControl.setActive("messageBoxScreen");
                ScreenControl.setInputDistinct("messageBoxScreen");

                EffectManager.activateCoveredEffect();

                // Hooked to both Accepted and Cancelled, so closing the box either way comes back
                // here; BackToCreateAndFind removes both subscriptions itself.
                ScreenControl.MessageBox.Accepted += BackToCreateAndFind;
                ScreenControl.MessageBox.Cancelled += BackToCreateAndFind;

                ScreenControl.MessageBox.Activate();
            }
        }

        /// <summary>
        /// Shared return path for every error box on this screen: it clears the covered effect,
        /// gives input back to this menu and unhooks itself from both MessageBox events, so later
        /// message boxes elsewhere do not route here.
        /// </summary>
        void BackToCreateAndFind(object sender, PlayerIndexEventArgs e)
        {
            EffectManager.deActivateCoveredEffect();
            covered = false;

            ScreenControl.setInputDistinct("createOrFindSessionScreen");

            ScreenControl.MessageBox.Cancelled -= BackToCreateAndFind;
            ScreenControl.MessageBox.Accepted -= BackToCreateAndFind;
        }

        /// <summary>
        /// Same flow as Create, but it uses BeginFind with no search properties and completes in
        /// FindSessionsOperationCompleted.
        /// </summary>
        void FindSessionEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                //try to find a game, start the networkbusyscreen and sets up what happens after the network is done
                IEnumerable<SignedInGamer> gamers =
                                NetworkSessionComponent.ChooseGamers(sessionType, ControllingPlayer.Value);

                // No callback or state is passed; the busy screen reports completion.
                IAsyncResult result = NetworkSession.BeginFind(sessionType, gamers, null, null, null);

                ScreenControl.NetworkBusyScreen.setNetworkBusyScreen(result);

                ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                                FindSessionsOperationCompleted;

                // Remove-then-add again keeps a single subscription across repeated Find
                // selections.
                ScreenControl.NetworkBusyScreen.OperationCompleted +=
                                                FindSessionsOperationCompleted;



                ScreenControl.NetworkBusyScreen.Activate();

                ScreenControl.setInputDistinct("networkBusyScreen");
            }
            catch (Exception exception)
            {
                //if network fail, go back to create or find-menu
                ScreenControl.MessageBox.setMessage(NetworkErrorScreen.GetErrorMessage(exception), false);
                ScreenControl.setActive("messageBoxScreen");
                ScreenControl.setInputDistinct("messageBoxScreen");

                EffectManager.activateCoveredEffect();

                ScreenControl.MessageBox.Accepted += BackToCreateAndFind;
                ScreenControl.MessageBox.Cancelled += BackToCreateAndFind;

                ScreenControl.MessageBox.Activate();
            }
        }

        void FindSessionsOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            // If we could not find any sessions, show a
            // message and go back to the create or find menu.
            try
            {
                // EndFind rethrows any failure of the search, which sends control to the catch
                // below.
                AvailableNetworkSessionCollection availableSessions =
                                                NetworkSession.EndFind(e.AsyncResult);

                // An empty result is disposed at once because nothing else will hold it, and the
                // player is shown the no-sessions message instead of an empty join list.
                if (availableSessions.Count == 0)
                {
                    availableSessions.Dispose();
                    ScreenControl.MessageBox.setMessage(Resources.NoSessionsFound, false);
                    ScreenControl.setActive("messageBoxScreen");
                    ScreenControl.setInputDistinct("messageBoxScreen");

                    EffectManager.activateCoveredEffect();

                    ScreenControl.MessageBox.Accepted += BackToCreateAndFind;
                    ScreenControl.MessageBox.Cancelled += BackToCreateAndFind;

                    ScreenControl.MessageBox.Activate();
                    // Each branch, including the catch, unsubscribes from the shared busy screen,
                    // so a later Create completion does not also run this handler.
                    ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                                    FindSessionsOperationCompleted; 
                }
                else
                {
                    // A non-empty collection is passed on without being disposed; the join screen
                    // holds it from here.
                    ScreenControl.JoinSessionScreen.setJoinSessionScreen(availableSessions);
                    ScreenControl.setActiveDistinct("joinSessionScreen");
                    ScreenControl.setInputDistinct("joinSessionScreen");
                    ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                                    FindSessionsOperationCompleted;
                }
            }
            catch (Exception exception)
            {
                //if network fail, go back to create or find-menu
                ScreenControl.MessageBox.setMessage(NetworkErrorScreen.GetErrorMessage(exception), false);
                ScreenControl.setActive("messageBoxScreen");
                ScreenControl.setInputDistinct("messageBoxScreen");

                EffectManager.activateCoveredEffect();

                ScreenControl.MessageBox.Accepted += BackToCreateAndFind;
                ScreenControl.MessageBox.Cancelled += BackToCreateAndFind;

                ScreenControl.MessageBox.Activate();

                ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                FindSessionsOperationCompleted;


            }
            
        }
        //Går tillbaka till multiplayer menyn
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Resets the game state with argument 1 and goes back to the multiplayer menu; unlike
            // OnCancel, it does not clear the lobby flag or leave a session.
            GlobalProperties.ResetGame(1);
            ScreenControl.setInputDistinct("multiplayerScreen");
            ScreenControl.setActiveDistinct("multiplayerScreen");
        }

        /// <summary>
        /// Cancel input goes back to the multiplayer menu as well, but also sets lobby to false and
        /// leaves any session for the cancelling player.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {

            ScreenControl.setInputDistinct("multiplayerScreen");
            ScreenControl.setActiveDistinct("multiplayerScreen");
            GlobalProperties.lobby = false;
            NetworkSessionComponent.LeaveSession(playerIndex);
        }

        /// <summary>
        /// Runs when the busy screen reports that BeginCreate has finished.
        /// </summary>
        void CreateSessionOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            //Create the game session and go to the lobbyscreen
            //Or show an error message.
            try
            {
                // EndCreate rethrows any creation failure into the catch; on success the session
                // is registered with NetworkSessionComponent before the lobby is set up from it.
                NetworkSession gameSession = NetworkSession.EndCreate(e.AsyncResult);

            
                NetworkSessionComponent.Create(gameSession);

                GlobalProperties.setGameType("liveGame");
                ScreenControl.LobbyScreen.changeLobbyType(gameSession);
                ScreenControl.setInputDistinct("lobbyScreen");
                ScreenControl.setActiveDistinct("lobbyScreen");
                // The lobby flag is set only after the lobby screen has been set up and given
                // input and focus.
                GlobalProperties.lobby = true;
                
                ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                                CreateSessionOperationCompleted;

                
            }
            catch (Exception exception)
            {
                //if network fail, go back to create or find-menu
                ScreenControl.MessageBox.setMessage(NetworkErrorScreen.GetErrorMessage(exception), false);
                ScreenControl.setActive("messageBoxScreen");
                ScreenControl.setInputDistinct("messageBoxScreen");

                EffectManager.activateCoveredEffect();

                ScreenControl.MessageBox.Accepted += BackToCreateAndFind;
                ScreenControl.MessageBox.Cancelled += BackToCreateAndFind;

                ScreenControl.MessageBox.Activate();

                // Unsubscribed on failure too, so a Find completion on the same busy screen cannot
                // trigger this create handler.
                ScreenControl.NetworkBusyScreen.OperationCompleted -=
                                CreateSessionOperationCompleted;

            }
        }

        //Ritar menyn
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Entry positions are recomputed every frame before any entry is drawn.
            UpdateMenuEntryLocations();

            // The frame and logo are drawn first, then the entries on top of them.
            Menu.Draw(spriteBatch, "frameMp");

            Menu.Draw(spriteBatch, "logo");
            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // Only the entry whose index matches selectedEntry is drawn in its selected state.
                bool isSelected = (i == selectedEntry);

                menuEntry.Draw(this, isSelected, gameTime, spriteBatch);
            }
        }


    }
}
