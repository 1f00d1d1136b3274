using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Keeps the network session the game plays in: registers it in Game.Services, updates it
    /// every frame through a game component, tells of gamers joining and leaving, and leaves it.
    /// </summary>
    static class NetworkSessionComponent
    {
        static NetworkSession networkSession;
        static SessionUpdater sessionUpdater;

        /// <summary>
        /// Updates the session and the gamers' presence once a frame.
        /// </summary>
        class SessionUpdater : GameComponent
        {
            public SessionUpdater(Game game)
                : base(game)
            {
            }

            public override void Update(GameTime gameTime)
            {
                if (networkSession != null)
                {
                    NetworkSession session = networkSession;
                    session.Update();
                    GlobalProperties.UpdatePresence(session);
                }
            }
        }

        public static void Create(NetworkSession session)
        {
            Game game = GlobalProperties.game;
            networkSession = session;
            game.Services.AddService(typeof(NetworkSession), session);
            sessionUpdater = new SessionUpdater(game);
            game.Components.Add(sessionUpdater);

            IMessageDisplay messageDisplay = (IMessageDisplay)game.Services.GetService(typeof(IMessageDisplay));
            session.GamerJoined += delegate(object sender, GamerJoinedEventArgs e) { messageDisplay.ShowMessage(Resources.MessageGamerJoined, e.Gamer.Gamertag); };
            session.GamerLeft += delegate(object sender, GamerLeftEventArgs e) { messageDisplay.ShowMessage(Resources.MessageGamerLeft, e.Gamer.Gamertag); };
            GlobalProperties.UpdatePresence(session);
        }

        /// <summary>
        /// The gamer signed in on the pad and, for a Local session, every other signed-in gamer.
        /// </summary>
        public static IEnumerable<SignedInGamer> ChooseGamers(NetworkSessionType sessionType, PlayerIndex playerIndex)
        {
            List<SignedInGamer> gamers = new List<SignedInGamer>();
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            if (gamer != null)
                gamers.Add(gamer);
            if (sessionType == NetworkSessionType.Local)
            {
                foreach (SignedInGamer other in Gamer.SignedInGamers)
                {
                    if (other != gamer)
                        gamers.Add(other);
                }
            }
            return gamers;
        }

        /// <summary>
        /// Leaves the session, if any: a host leaving ends it for everyone.
        /// </summary>
        public static void LeaveSession(PlayerIndex playerIndex)
        {
            if (networkSession == null)
                return;
            Game game = GlobalProperties.game;
            networkSession.Dispose();
            networkSession = null;
            game.Services.RemoveService(typeof(NetworkSession));
            game.Components.Remove(sessionUpdater);
        }

        /// <summary>
        /// Leaves any session and joins the one the gamer was invited to, then opens its lobby.
        /// </summary>
        public static void InviteAccepted(InviteAcceptedEventArgs e)
        {
            LeaveSession(e.Gamer.PlayerIndex);
            try
            {
                OpenLobby(NetworkSession.JoinInvited(ChooseGamers(NetworkSessionType.PlayerMatch, e.Gamer.PlayerIndex)));
            }
            catch (Exception exception)
            {
                NetworkErrorScreen.ShowErrorMessage(exception, BackToMainMenu);
            }
        }

        /// <summary>
        /// Keeps a joined session running and opens its lobby.
        /// </summary>
        public static void OpenLobby(NetworkSession session)
        {
            Create(session);
            GlobalProperties.setGameType("liveGame");
            ScreenControl.LobbyScreen.changeLobbyType(session);
            ScreenControl.setInputDistinct("lobbyScreen");
            ScreenControl.setActiveDistinct("lobbyScreen");
        }

        static void BackToMainMenu(object sender, PlayerIndexEventArgs e)
        {
            EffectManager.deActivateCoveredEffect();
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
            ScreenControl.MessageBox.Accepted -= BackToMainMenu;
            ScreenControl.MessageBox.Cancelled -= BackToMainMenu;
        }
    }
}
