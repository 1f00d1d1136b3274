/*
 * Plays network games end to end. The test signs in a second gamer, Other, on pad two and creates,
 * finds or joins sessions through that gamer's own NetworkSession, while the game under test walks
 * its menus to host or join. GoLive, HostAGame and JoinTheOtherMachine share the path from the
 * main menu to the lobby, and AssertMessage checks an error box and dismisses it. Packets are
 * written and read by hand to check the integer state the host sends and the one-boolean press a
 * joined machine sends.
 */
using System;
using System.Linq;
using Avatar_Gold_Grab_Christmas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Network play on the session stand-in, with the trial turned off by the test. The
    /// test plays the other machine through a session view of its own, with a gamer on pad two.
    /// </summary>
    public class NetworkTests : GameTest
    {
        public NetworkTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Signs in the gamer the other machine acts as, on pad two with the tag Other. Sessions
        /// are created, found and joined in this gamer's name, which is why the lobbies show Other.
        /// </summary>
        static SignedInGamer OtherGamer()
        {
            return SignedInGamer.SignIn(PlayerIndex.Two, "Other", true, true);
        }

        static NetworkSession HostOnOtherMachine()
        {
            // A player-match session for up to four gamers with no private slots, no session
            // properties and no callback or state. The End call finishes the Begin at once.
            return NetworkSession.EndCreate(NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, new[] { OtherGamer() }, 4, 0, null, null, null));
        }

        static NetworkSession JoinFromOtherMachine()
        {
            // Single throws unless exactly one player-match session is found, so this needs one
            // hosted session and no more.
            AvailableNetworkSessionCollection found = NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, new[] { OtherGamer() }, null, null, null));
            return NetworkSession.EndJoin(NetworkSession.BeginJoin(found.Single(), null, null));
        }

        /// <summary>
        /// Multiplayer, Live and the LIVE sign-in, up to the create-or-find screen.
        /// </summary>
        void GoLive()
        {
            // Trial mode goes off first, because in the trial the multiplayer choices lead to the
            // purchase screen instead.
            Guide.SimulateTrialMode = false;
            Choose((MenuScreen)ScreenControl.MainMenuScreen, "multiplayer");
            Choose(ScreenControl.MultiplayerScreen, "live");
            Frames(3);
        }

        void HostAGame()
        {
            StartAtMainMenu();
            GoLive();
            Choose(ScreenControl.CreateOrFindSessionScreen, "Create Game");
            Frames(3);
            // The lobby must have input before a test goes on to choose in it.
            Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
        }

        void JoinTheOtherMachine()
        {
            GoLive();
            Choose(ScreenControl.CreateOrFindSessionScreen, "Find Games");
            Frames(3);
            // The entry text is the host's tag and its open seats: a four-gamer session with Other
            // alone in it shows three open.
            Choose(ScreenControl.JoinSessionScreen, "Other  (3 open)");
            Frames(3);
            Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
        }

        /// <summary>
        /// Checks the box's text, dismisses it with Enter, and requires backTo to have both
        /// activity and input. The screen's name becomes the failure message.
        /// </summary>
        void AssertMessage(string message, GameScreen backTo)
        {
            Assert.True(ScreenControl.MessageBox.active);
            Assert.Equal(message, ScreenControl.MessageBox.message);
            Press(ScreenControl.MessageBox, Keys.Enter);
            Assert.True(backTo.active && backTo.handleInput, backTo.name);
        }

        [Fact]
        public void HostingSeatsTheHostBesideThreeBotsAndItsPressGrabs()
        {
            Run(() =>
            {
                HostAGame();
                // The host sits in seat one as Player1, a LocalNetworkGamer, and the three other
                // seats are bots.
                Assert.Equal("Player1", Seat(1).gamerIdentity.Gamertag);
                Assert.IsType<LocalNetworkGamer>(Seat(1).gamerIdentity);
                Assert.True(Seat(2).npc && Seat(3).npc && Seat(4).npc);

                // Choosing easy starts the game. The test allows 200 frames before expecting
                // GameRunning, and one grab round then gives player one a single gold.
                Choose(ScreenControl.LobbyScreen, "easy");
                Frames(200);
                Assert.Equal(GameManager.GameState.GameRunning, GameManager.gameState);
                GrabGoldRound();
                Assert.Equal(1, GlobalProperties.player1Gold);
            });
        }

        [Fact]
        public void FindingNoGamesSaysSoAndGoesBack()
        {
            Run(() =>
            {
                StartAtMainMenu();
                GoLive();
                // With no session hosted anywhere, finding games must show NoSessionsFound and
                // return to the create-or-find screen.
                Choose(ScreenControl.CreateOrFindSessionScreen, "Find Games");
                Frames(3);
                AssertMessage(Resources.NoSessionsFound, ScreenControl.CreateOrFindSessionScreen);
            });
        }

        [Fact]
        public void JoiningSeatsThisGamerBesideTheHost()
        {
            Run(() =>
            {
                StartAtMainMenu();
                NetworkSession other = HostOnOtherMachine();
                try
                {
                    JoinTheOtherMachine();
                    // The joiner sits after the host, Other in seat one and Player1 in seat two,
                    // and the two empty seats become bots. The join list holds the one session
                    // plus Back.
                    Assert.Equal("Other", Seat(1).gamerIdentity.Gamertag);
                    Assert.Equal("Player1", Seat(2).gamerIdentity.Gamertag);
                    Assert.True(Seat(3).npc && Seat(4).npc);
                    Assert.Equal(new[] { "Other  (3 open)", "Back" }, Entries(ScreenControl.JoinSessionScreen));
                }
                finally
                {
                    other.Dispose();
                }
            });
        }

        [Fact]
        public void TheHostsStateIsShownAndThePressesReachTheHost()
        {
            Run(() =>
            {
                StartAtMainMenu();
                NetworkSession other = HostOnOtherMachine();
                try
                {
                    JoinTheOtherMachine();
                    // Other starts the game as host, so this machine reaches the play screen
                    // without choosing anything.
                    other.StartGame();
                    Frames(200);
                    Assert.True(ScreenControl.GamePlayScreen.active);

                    // A host packet: eleven integers, then four booleans. The integers follow the
                    // order the host-side comment below gives. Here 4 is in the game-state slot,
                    // the same value the host sends while running, the prize is 3, and the gold of
                    // seats one and two is 2 and 1. Of the booleans, only the second bot's push is
                    // set. The asserts check that each of these arrived.
                    PacketWriter writer = new PacketWriter();
                    foreach (int value in new[] { 4, 10, 3, 2, 1, 0, 0, 0, 0, 0, 0 })
                        writer.Write(value);
                    foreach (bool pushed in new[] { false, true, false, false })
                        writer.Write(pushed);
                    other.LocalGamers[0].SendData(writer, SendDataOptions.InOrder);
                    Step(0.05f);

                    Assert.Equal(GameManager.SceneState.ShowingPrize, GameManager.sceneState);
                    Assert.Equal(3, GlobalProperties.trollOrGold);
                    Assert.True(Object3dManager.goldBars[0].active);
                    Assert.Equal(2, Seat(1).goldAmount);
                    Assert.Equal(1, Seat(2).goldAmount);
                    Assert.True(GlobalProperties.bot2Pushed);

                    // Space is held for one step and then released. Other's session is updated so
                    // the press this machine sent can be received.
                    UserInput.keyboardState = new KeyboardState(Keys.Space);
                    Step(0.05f);
                    UserInput.keyboardState = new KeyboardState();
                    other.Update();
                    PacketReader reader = new PacketReader();
                    NetworkGamer sender;
                    bool pressed = false;
                    // Drains every packet waiting for Other and keeps only Player1's one-byte
                    // packets, each a single boolean press. Any true one passes.
                    while (other.LocalGamers[0].IsDataAvailable)
                    {
                        other.LocalGamers[0].ReceiveData(reader, out sender);
                        if (sender.Gamertag == "Player1" && reader.Length == 1)
                            pressed |= reader.ReadBoolean();
                    }
                    Assert.True(pressed);
                }
                finally
                {
                    other.Dispose();
                }
            });
        }

        [Fact]
        public void PacketRulesOnTheHost()
        {
            Run(() =>
            {
                HostAGame();
                NetworkSession other = JoinFromOtherMachine();
                try
                {
                    Frames(3);
                    // Other joins the game hosted here and takes seat two.
                    Assert.Equal("Other", Seat(2).gamerIdentity.Gamertag);
                    Choose(ScreenControl.LobbyScreen, "easy");
                    Frames(200);

                    // What the host sends: game state, scene state, prize, gold, places, bot pushes.
                    StepUntil(GameManager.SceneState.WhaitingForPrize);
                    // Prize 4 and two gold for the third player are set by hand, so the next
                    // packet must carry them. In the expected array, 4 sits at index 2, the prize
                    // slot, and 2 at index 5, the third of the four gold slots that start at index
                    // 3.
                    GlobalProperties.trollOrGold = 4;
                    GlobalProperties.player3Gold = 2;
                    Step(0.05f);
                    other.Update();
                    PacketReader reader = new PacketReader();
                    NetworkGamer sender;
                    int[] state = null;
                    // Only packets longer than one byte are state packets. If several arrive, the
                    // last one read is kept and compared whole.
                    while (other.LocalGamers[0].IsDataAvailable)
                    {
                        other.LocalGamers[0].ReceiveData(reader, out sender);
                        if (reader.Length > 1)
                            state = Enumerable.Range(0, 11).Select(i => reader.ReadInt32()).ToArray();
                    }
                    Assert.Equal(new[] { 4, 11, 4, 0, 0, 2, 0, 0, 0, 0, 0 }, state);

                    // A press the other machine sends grabs for its own seat.
                    StepUntil(GameManager.SceneState.ShowingPrize);
                    // A single true boolean from Other is a press. By CheckingForWinner it must
                    // have added one gold to Other's seat, player two, and none to the host.
                    PacketWriter writer = new PacketWriter();
                    writer.Write(true);
                    other.LocalGamers[0].SendData(writer, SendDataOptions.InOrder);
                    StepUntil(GameManager.SceneState.CheckingForWinner);
                    Assert.Equal(1, GlobalProperties.player2Gold);
                    Assert.Equal(0, GlobalProperties.player1Gold);
                }
                finally
                {
                    other.Dispose();
                }
            });
        }

        [Fact]
        public void AGamerWhoLeavesIsABotAndTheHostLeavingEndsTheGame()
        {
            Run(() =>
            {
                HostAGame();
                NetworkSession other = JoinFromOtherMachine();
                Frames(3);
                Choose(ScreenControl.LobbyScreen, "easy");
                Frames(200);
                // Seat two holds a person while Other is present. Once Other's session is
                // disposed, the seat turns into a bot and play goes on.
                Assert.False(Seat(2).npc);
                other.Dispose();
                Frames(3);
                Assert.True(Seat(2).npc);
                Assert.True(ScreenControl.GamePlayScreen.active);

                // When it is the host that leaves, the joined game must return to the main menu
                // with SessionEnded and remove its NetworkSession service.
                StartAtMainMenu();
                other = HostOnOtherMachine();
                JoinTheOtherMachine();
                other.Dispose();
                Frames(3);
                Assert.True(ScreenControl.MainMenuScreen.active);
                AssertMessage(Resources.SessionEnded, ScreenControl.MainMenuScreen);
                Assert.Null(GlobalProperties.game.Services.GetService(typeof(NetworkSession)));
            });
        }

        [Fact]
        public void AnAcceptedInviteOpensThatSessionsLobby()
        {
            Run(() =>
            {
                StartAtMainMenu();
                Guide.SimulateTrialMode = false;
                NetworkSession other = HostOnOtherMachine();
                try
                {
                    SignedInGamer gamer = SignedInGamer.SignIn(PlayerIndex.One, "Invited", true, true);
                    // Accepting an invite to Other's session is expected to open that lobby
                    // directly, with the host in seat one and the invited gamer in seat two.
                    NetworkSession.SimulateInviteAccepted(gamer, other);
                    Frames(3);
                    Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
                    Assert.Equal("Other", Seat(1).gamerIdentity.Gamertag);
                    Assert.Equal("Invited", Seat(2).gamerIdentity.Gamertag);
                }
                finally
                {
                    other.Dispose();
                }
            });
        }

        [Fact]
        public void AGamerWithoutOnlinePrivilegesIsToldSo()
        {
            Run(() =>
            {
                StartAtMainMenu();
                // This gamer is signed in on pad one with the last flag false. The live choice
                // must end in ErrorGamerPrivilege and a return to the multiplayer screen.
                SignedInGamer.SignIn(PlayerIndex.One, "NoGold", true, false);
                GoLive();
                AssertMessage(Resources.ErrorGamerPrivilege, ScreenControl.MultiplayerScreen);

                // A later sign-in finds no handler of the refused live choice still waiting.
                ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.Local, false);
                // The multiplayer screen must still have input after these frames, so the new
                // sign-in did not carry the earlier live choice on.
                Frames(3);
                Assert.True(ScreenControl.MultiplayerScreen.active && ScreenControl.MultiplayerScreen.handleInput);
            });
        }

        [Fact]
        public void FailedCreateFindAndJoinShowTheirMessages()
        {
            Run(() =>
            {
                StartAtMainMenu();
                GoLive();
                // The network is switched off only for create and find, and finally restores it
                // for the rest of the run. Both attempts must show ErrorNetworkNotAvailable and
                // return to the create-or-find screen.
                NetworkSession.NetworkAvailable = false;
                try
                {
                    Choose(ScreenControl.CreateOrFindSessionScreen, "Create Game");
                    Frames(3);
                    AssertMessage(Resources.ErrorNetworkNotAvailable, ScreenControl.CreateOrFindSessionScreen);
                    Choose(ScreenControl.CreateOrFindSessionScreen, "Find Games");
                    Frames(3);
                    AssertMessage(Resources.ErrorNetworkNotAvailable, ScreenControl.CreateOrFindSessionScreen);
                }
                finally
                {
                    NetworkSession.NetworkAvailable = true;
                }

                // Other's session is found first and then disposed before it is chosen, so the
                // join fails with ErrorSessionNotFound.
                NetworkSession other = HostOnOtherMachine();
                Choose(ScreenControl.CreateOrFindSessionScreen, "Find Games");
                Frames(3);
                other.Dispose();
                Choose(ScreenControl.JoinSessionScreen, "Other  (3 open)");
                Frames(3);
                AssertMessage(Resources.ErrorSessionNotFound, ScreenControl.CreateOrFindSessionScreen);
            });
        }

        [Fact]
        public void ErrorMessagesByKindOfFailure()
        {
            try
            {
                // The same privilege exception maps to text by trial mode: ErrorTrialMode in the
                // trial and ErrorGamerPrivilege outside it. Finally turns trial mode back on.
                Guide.SimulateTrialMode = true;
                Assert.Equal(Resources.ErrorTrialMode, NetworkErrorScreen.GetErrorMessage(new GamerPrivilegeException()));
                Guide.SimulateTrialMode = false;
                Assert.Equal(Resources.ErrorGamerPrivilege, NetworkErrorScreen.GetErrorMessage(new GamerPrivilegeException()));
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
            // Join failures map by their NetworkSessionJoinError value, the network exceptions by
            // their type, and any other exception to ErrorUnknown.
            Assert.Equal(Resources.ErrorSessionFull, NetworkErrorScreen.GetErrorMessage(new NetworkSessionJoinException("", NetworkSessionJoinError.SessionFull)));
            Assert.Equal(Resources.ErrorSessionNotFound, NetworkErrorScreen.GetErrorMessage(new NetworkSessionJoinException("", NetworkSessionJoinError.SessionNotFound)));
            Assert.Equal(Resources.ErrorSessionNotJoinable, NetworkErrorScreen.GetErrorMessage(new NetworkSessionJoinException("", NetworkSessionJoinError.SessionNotJoinable)));
            Assert.Equal(Resources.ErrorNetworkNotAvailable, NetworkErrorScreen.GetErrorMessage(new NetworkNotAvailableException()));
            Assert.Equal(Resources.ErrorNetwork, NetworkErrorScreen.GetErrorMessage(new NetworkException()));
            Assert.Equal(Resources.ErrorUnknown, NetworkErrorScreen.GetErrorMessage(new InvalidOperationException()));
        }
    }
}
