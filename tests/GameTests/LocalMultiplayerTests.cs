/*
 * Tests local multiplayer in the lobby and in play: extra players join with A on their own pad and
 * leave with B or by signing out. During a round each pad's grab counts for the seat it took. Join
 * feeds a pad press to the lobby screen through Press.
 */
using System.Linq;
using Avatar_Gold_Grab_Christmas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Local multiplayer, with the trial turned off by the test.
    /// </summary>
    public class LocalMultiplayerTests : GameTest
    {
        public LocalMultiplayerTests(GameFixture fixture) : base(fixture) { }

        void StartLocalLobby()
        {
            StartAtMainMenu();
            // StartAtMainMenu turns the simulated trial on, so it is switched off here before
            // multiplayer is chosen.
            Guide.SimulateTrialMode = false;
            Choose((MenuScreen)ScreenControl.MainMenuScreen, "multiplayer");
            Choose(ScreenControl.MultiplayerScreen, "local");
            Frames(3);
            Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
            Assert.True(GlobalProperties.localMultiplayer);
        }

        void Join(PlayerIndex playerIndex)
        {
            Press(ScreenControl.LobbyScreen, Pad(playerIndex, Buttons.A));
        }

        [Fact]
        public void TwoPadsJoinAndEachGrabsForItsOwnSeat()
        {
            Run(() =>
            {
                StartLocalLobby();
                // No gamer is signed in on pad Two before its A press, yet seat 2 then shows
                // Player2, so joining needs no earlier sign-in.
                Assert.Null(Gamer.SignedInGamers[PlayerIndex.Two]);
                Join(PlayerIndex.Two);
                Assert.Equal("Player2", Seat(2).gamerIdentity.Gamertag);
                Assert.False(Seat(2).npc);
                Assert.True(GlobalProperties.seat2Taken);
                Assert.Equal(2, GlobalProperties.numberOfPlayersInGame);
                Assert.Equal(2, GlobalProperties.numberOfBots);
                Assert.True(GlobalProperties.lobbySpritesOk);

                Choose(ScreenControl.LobbyScreen, "easy");
                Frames(200);
                Assert.Equal(GameManager.GameState.GameRunning, GameManager.gameState);

                StepUntil(GameManager.SceneState.WhaitingForPrize);
                GlobalProperties.trollOrGold = 5;
                StepUntil(GameManager.SceneState.ShowingPrize);
                // Index 1 of the pad states is PlayerIndex.Two; holding X for four steps grabs for
                // seat 2, and the pad is cleared afterwards.
                UserInput.gamePadStates[1] = Pad(PlayerIndex.Two, Buttons.X).CurrentGamePadStates[1];
                Step(0.05f);
                UserInput.gamePadStates[1] = new GamePadState();
                StepUntil(GameManager.SceneState.CheckingForWinner);
                Assert.Equal(1, GlobalProperties.player2Gold);
                Assert.Equal(0, GlobalProperties.player1Gold);

                // The keyboard then grabs for seat 1, leaving one gold on each seat.
                GrabGoldRound();
                Assert.Equal(1, GlobalProperties.player1Gold);
                Assert.Equal(1, GlobalProperties.player2Gold);
            });
        }

        [Fact]
        public void CancelGivesAJoinedSeatBackToABotAndTheNextToJoinTakesIt()
        {
            Run(() =>
            {
                StartLocalLobby();
                Join(PlayerIndex.Two);
                Join(PlayerIndex.Three);
                Assert.Equal("Player3", Seat(3).gamerIdentity.Gamertag);

                // B from pad Two gives seat 2 back to a bot; Player3 stays, so two humans remain
                // and the lobby stays open.
                Press(ScreenControl.LobbyScreen, Pad(PlayerIndex.Two, Buttons.B));
                Assert.True(Seat(2).npc);
                Assert.False(GlobalProperties.seat2Taken);
                Assert.Equal(2, GlobalProperties.numberOfPlayersInGame);
                Assert.True(ScreenControl.LobbyScreen.active);

                // The next joiner fills freed seat 2, not seat 4, which stays a bot.
                Join(PlayerIndex.Four);
                Assert.Equal("Player4", Seat(2).gamerIdentity.Gamertag);
                Assert.True(Seat(4).npc);
            });
        }

        [Fact]
        public void ASeatedGamerWhoSignsOutIsPlayedByABot()
        {
            Run(() =>
            {
                StartLocalLobby();
                Join(PlayerIndex.Two);
                Assert.False(Seat(2).npc);
                // The checks follow with no frame run, so the seat becomes a bot with no identity
                // during the sign-out call itself.
                SignedInGamer.SignOut(PlayerIndex.Two);
                Assert.True(Seat(2).npc);
                Assert.Null(Seat(2).gamerIdentity);
            });
        }
    }
}
