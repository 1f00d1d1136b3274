/*
 * Builds one menu entry per session found, and choosing an entry starts an asynchronous join while
 * the network busy screen takes all input. When that operation completes, a successful EndJoin
 * opens the session's lobby; a failed one shows an error whose dismissal returns to the
 * create-or-find screen. setJoinSessionScreen must run before any entry is chosen, because the
 * completion handler and OnCancel both dispose the collection it stores.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Lists the sessions found, one entry each, and joins the one chosen. The list is disposed
    /// when the screen is left.
    /// </summary>
    class JoinSessionScreen : MenuScreen
    {
        AvailableNetworkSessionCollection availableSessions;

        public JoinSessionScreen(string name)
            : base(name)
        {
        }

        public void setJoinSessionScreen(AvailableNetworkSessionCollection availableSessions)
        {
            this.availableSessions = availableSessions;
            MenuEntries.Clear();
            foreach (AvailableNetworkSession availableSession in availableSessions)
            {
                // Copied into a fresh local, so that each entry's delegate captures its own
                // session.
                AvailableNetworkSession session = availableSession;
                // The host's gamertag, then for example "  (3 open)" when three public slots are
                // free.
                MenuEntry entry = new MenuEntry(session.HostGamertag + "  (" + session.OpenPublicGamerSlots + " open)", true);
                entry.Selected += delegate(object sender, PlayerIndexEventArgs e) { JoinSession(session); };
                MenuEntries.Add(entry);
            }
            MenuEntry backEntry = new MenuEntry("Back", true);
            backEntry.Selected += delegate(object sender, PlayerIndexEventArgs e) { OnCancel(e.PlayerIndex); };
            MenuEntries.Add(backEntry);
        }

        void JoinSession(AvailableNetworkSession session)
        {
            IAsyncResult result = NetworkSession.BeginJoin(session, null, null);
            ScreenControl.NetworkBusyScreen.setNetworkBusyScreen(result);
            // Removing the handler before adding it keeps exactly one subscription, even when
            // joins are started more than once.
            ScreenControl.NetworkBusyScreen.OperationCompleted -= JoinSessionOperationCompleted;
            ScreenControl.NetworkBusyScreen.OperationCompleted += JoinSessionOperationCompleted;
            ScreenControl.NetworkBusyScreen.Activate();
            ScreenControl.setInputDistinct("networkBusyScreen");
        }

        void JoinSessionOperationCompleted(object sender, OperationCompletedEventArgs e)
        {
            // Unsubscribed first, so a later busy-screen operation will not run this handler.
            ScreenControl.NetworkBusyScreen.OperationCompleted -= JoinSessionOperationCompleted;
            availableSessions.Dispose();
            try
            {
                // EndJoin throws when the join failed, so the lobby opens only for a joined
                // session.
                NetworkSessionComponent.OpenLobby(NetworkSession.EndJoin(e.AsyncResult));
            }
            catch (Exception exception)
            {
                // BackToCreateAndFind is handed over as the dismissal callback. It then removes
                // itself from both message box events.
                NetworkErrorScreen.ShowErrorMessage(exception, BackToCreateAndFind);
            }
        }

        void BackToCreateAndFind(object sender, PlayerIndexEventArgs e)
        {
            EffectManager.deActivateCoveredEffect();
            ScreenControl.MessageBox.Accepted -= BackToCreateAndFind;
            ScreenControl.MessageBox.Cancelled -= BackToCreateAndFind;
            ScreenControl.setInputDistinct("createOrFindSessionScreen");
            ScreenControl.setActiveDistinct("createOrFindSessionScreen");
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The list is disposed here as well as on join completion, so it is released on either
            // way out.
            availableSessions.Dispose();
            ScreenControl.setInputDistinct("createOrFindSessionScreen");
            ScreenControl.setActiveDistinct("createOrFindSessionScreen");
        }
    }
}
