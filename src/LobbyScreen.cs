using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Seats the gamers and the bots and lets a seated pad choose the difficulty, which starts the
    /// game. In a local game other pads join with select and leave with cancel; in a network game
    /// the session's gamers take the seats and only the host starts.
    /// </summary>
    class LobbyScreen : MenuScreen
    {
        NetworkSession networkSession;

        public LobbyScreen(string name)
            : base(name)
        {
            MenuEntry easy = new MenuEntry("easy", false);
            MenuEntry medium = new MenuEntry("medium", false);
            MenuEntry hard = new MenuEntry("hard", false);
            easy.Selected += delegate(object sender, PlayerIndexEventArgs e) { DifficultySelected(1); };
            medium.Selected += delegate(object sender, PlayerIndexEventArgs e) { DifficultySelected(2); };
            hard.Selected += delegate(object sender, PlayerIndexEventArgs e) { DifficultySelected(3); };
            MenuEntries.Add(easy);
            MenuEntries.Add(medium);
            MenuEntries.Add(hard);
        }

        /// <summary>
        /// With null, a local game: the gamer the sign-in handed over plays from the first seat on
        /// the sign-in screen's pad, and bots take the other seats. With a session, every seat
        /// starts as a bot and the session's gamers take seats as they join.
        /// </summary>
        public void changeLobbyType(NetworkSession session)
        {
            if (networkSession != null)
            {
                networkSession.GamerJoined -= GamerJoined;
                networkSession.GamerLeft -= GamerLeft;
                networkSession.GameStarted -= GameStarted;
                networkSession.SessionEnded -= SessionEnded;
            }
            networkSession = session;
            GlobalProperties.lobby = true;
            GlobalProperties.lobbySpritesOk = false;
            GlobalProperties.numberOfPlayersInGame = 0;
            GlobalProperties.nrGamerJoined = 0;
            GlobalProperties.numberOfBots = 0;

            foreach (Seat seat in GlobalProperties.seatList)
                seat.taken = false;
            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                playa.PlayerObject.initiateBot();
                GlobalProperties.positionAvatars(playa.PlayerObject);
                setSeatFields(playa.PlayerObject.positionNr, null);
            }

            if (session == null)
            {
                PlayerIndex playerIndex = ScreenControl.ProfileSignInScreen.ControllingPlayer.Value;
                seatGamer(Gamer.SignedInGamers[playerIndex], playerIndex);
            }
            else
            {
                session.GamerJoined += GamerJoined;
                session.GamerLeft += GamerLeft;
                session.GameStarted += GameStarted;
                session.SessionEnded += SessionEnded;
            }
        }

        /// <summary>
        /// The gamer takes the first bot's seat. A remote gamer plays on no local pad.
        /// </summary>
        PlayerObject seatGamer(Gamer gamer, PlayerIndex? playerIndex)
        {
            PlayerData playerData = GlobalProperties.playerList.Find(p => p.PlayerObject.npc);
            if (playerData == null)
                return null;

            PlayerObject player = playerData.PlayerObject;
            GlobalProperties.unPositionPlayer(player);
            if (playerIndex.HasValue)
            {
                player.initiateGamer(gamer, playerIndex.Value);
                player.setCurrentCustomPlayerIndex(playerIndex.Value);
            }
            else
                player.initiateGamer(gamer);
            GlobalProperties.positionAvatars(player);
            // A new gamer starts with no press from whoever sat here before.
            player.PlayerObjectInput = PlayerObjectInput.Empty;
            gamer.Tag = playerData;
            setSeatFields(player.positionNr, gamer);
            return player;
        }

        /// <summary>
        /// The gamer's seat goes back to a bot.
        /// </summary>
        static void unseatGamer(PlayerObject player)
        {
            int seat = player.positionNr;
            player.initiateBot();
            player.positioned = true;
            setSeatFields(seat, null);
        }

        /// <summary>
        /// Keeps GlobalProperties' join fields and counts in step with the seat.
        /// </summary>
        static void setSeatFields(int seat, Gamer gamer)
        {
            bool taken = gamer != null;
            switch (seat)
            {
                case 1: GlobalProperties.seat1Taken = taken; GlobalProperties.joinedGamer1 = gamer; break;
                case 2: GlobalProperties.seat2Taken = taken; GlobalProperties.joinedGamer2 = gamer; break;
                case 3: GlobalProperties.seat3Taken = taken; GlobalProperties.joinedGamer3 = gamer; break;
                case 4: GlobalProperties.seat4Taken = taken; GlobalProperties.joinedGamer4 = gamer; break;
            }
            int gamers = 0;
            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                if (!playa.PlayerObject.npc)
                    gamers++;
            }
            GlobalProperties.nrGamerJoined = gamers;
            GlobalProperties.numberOfPlayersInGame = gamers;
            GlobalProperties.numberOfBots = GlobalProperties.playerList.Count - gamers;
        }

        /// <summary>
        /// The seated human playing on this pad, or null.
        /// </summary>
        static PlayerObject seatOf(PlayerIndex playerIndex)
        {
            PlayerData playerData = GlobalProperties.playerList.Find(p => !p.PlayerObject.npc && p.PlayerObject.ComparePlayerIndex(playerIndex));
            return playerData == null ? null : playerData.PlayerObject;
        }

        /// <summary>
        /// A seated pad chooses; in a local game an unseated pad joins instead.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (seatOf(playerIndex) == null)
            {
                if (GlobalProperties.localMultiplayer)
                {
                    if (Gamer.SignedInGamers[playerIndex] == null)
                        Guide.ShowSignIn(1, false);
                    if (Gamer.SignedInGamers[playerIndex] != null)
                        seatGamer(Gamer.SignedInGamers[playerIndex], playerIndex);
                }
                return;
            }
            if (networkSession != null && !networkSession.IsHost)
                return;
            base.OnSelectEntry(entryIndex, playerIndex);
        }

        void DifficultySelected(int difficulty)
        {
            GlobalProperties.difficulty = difficulty;
            if (networkSession != null)
                networkSession.StartGame();
            else
                ScreenControl.LoadingScreen.LoadGame(null);
        }

        /// <summary>
        /// A joined pad other than the first gives its seat back to a bot; the first pad leaves the
        /// lobby for the main menu.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            PlayerObject player = seatOf(playerIndex);
            if (player == null)
                return;

            if (GlobalProperties.localMultiplayer && player != GlobalProperties.playerList[0].PlayerObject)
            {
                unseatGamer(player);
                return;
            }

            if (networkSession != null)
                NetworkSessionComponent.LeaveSession(playerIndex);
            networkSession = null;
            GlobalProperties.ResetGame(1);
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        void GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            LocalNetworkGamer localGamer = e.Gamer as LocalNetworkGamer;
            PlayerObject player;
            if (localGamer != null)
                player = seatGamer(e.Gamer, localGamer.SignedInGamer.PlayerIndex);
            else
                player = seatGamer(e.Gamer, null);
            if (player != null && localGamer == null)
                player.theCurrentControllerIndex = 0;
        }

        void GamerLeft(object sender, GamerLeftEventArgs e)
        {
            PlayerData playerData = e.Gamer.Tag as PlayerData;
            if (playerData != null)
                unseatGamer(playerData.PlayerObject);
        }

        void GameStarted(object sender, GameStartedEventArgs e)
        {
            ScreenControl.LoadingScreen.LoadGame(networkSession);
        }

        /// <summary>
        /// The host left: the main menu shows why.
        /// </summary>
        void SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            ScreenControl.MessageBox.setMessage(Resources.SessionEnded, false);
            GlobalProperties.disconnected = true;
            NetworkSessionComponent.LeaveSession(PlayerIndex.One);
            networkSession = null;
            GlobalProperties.ResetGame(2);
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        /// <summary>
        /// Only the difficulty choices are drawn, so the seated players show.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Draw(this, i == selectedEntry, gameTime, spriteBatch);
        }
    }
}
