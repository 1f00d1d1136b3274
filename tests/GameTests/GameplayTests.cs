/*
 * Drives the single-player game from the main menu to game over on the fixture's game thread.
 * Menus are worked through Choose and Press, which feed input to whichever screen takes it. Rounds
 * advance through Step and StepUntil, which tick the world in 0.016 s steps outside the game loop.
 * Between steps the tests set shared static values (prize, gold, bot delays) to force an outcome,
 * so the order of steps matters. Each test first resets through StartAtMainMenu.
 */
using System.IO;
using System.Linq;
using Avatar_Gold_Grab_Christmas;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The single-player game.
    /// </summary>
    public class GameplayTests : GameTest
    {
        public GameplayTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void SinglePlayerGameIsPlayedToFiveGoldAndTheGameOverMenu()
        {
            // Run executes the steps on the thread that created the game, which MonoGame requires,
            // and rethrows a failed assert wrapped in an exception.
            Run(() =>
            {
                StartAtMainMenu();
                Choose((MenuScreen)ScreenControl.MainMenuScreen, "singleplayer");
                Frames(3);
                Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
                // Single player gives seat 1 to the first gamer and seats 2 to 4 to bots, so one
                // player and three bots are counted.
                Assert.Equal("Player1", Seat(1).gamerIdentity.Gamertag);
                Assert.True(Seat(2).npc && Seat(3).npc && Seat(4).npc);
                Assert.Equal(1, GlobalProperties.numberOfPlayersInGame);
                Assert.Equal(3, GlobalProperties.numberOfBots);

                Choose(ScreenControl.LobbyScreen, "easy");
                Assert.True(ScreenControl.LoadingScreen.active);
                Frames(200);
                Assert.Equal(GameManager.GameState.GameRunning, GameManager.gameState);

                // The keyboard grabs the gold each round, so after round n player 1 holds n gold;
                // the fifth gold leads to game over.
                for (int round = 1; round <= 5; round++)
                {
                    GrabGoldRound();
                    Assert.Equal(round, GlobalProperties.player1Gold);
                }
                StepUntil(GameManager.SceneState.gameOver);
                Assert.True(WorldManager.world.GameWon);
                Assert.Equal(1, GlobalProperties.player1GOPosition);

                // Step(4.1f) is about 257 world steps; after it and three frames the pause menu
                // offers the game-over entries, not Resume Game.
                Step(4.1f);
                Frames(3);
                Assert.True(ScreenControl.PauseMenuScreen.active && ScreenControl.PauseMenuScreen.handleInput);
                Assert.Equal(new[] { "Play Again", "Quit Game" }, Entries(ScreenControl.PauseMenuScreen));
            });
        }

        [Fact]
        public void PauseStopsTheRoundsResumeGoesOnAndQuitAsksFirst()
        {
            Run(() =>
            {
                StartSinglePlayerGame("easy");
                StepUntil(GameManager.SceneState.WhaitingForPrize);
                Press(ScreenControl.GamePlayScreen, Keys.Escape);
                Assert.True(GlobalProperties.gamePaused);
                Assert.Equal(new[] { "Resume Game", "Quit Game" }, Entries(ScreenControl.PauseMenuScreen));
                // About 625 steps while paused leave the scene where it was, since the rounds stop
                // during the pause.
                Step(10);
                Assert.Equal(GameManager.SceneState.WhaitingForPrize, GameManager.sceneState);

                Choose(ScreenControl.PauseMenuScreen, "Resume Game");
                Assert.False(GlobalProperties.gamePaused);
                Assert.False(ScreenControl.PauseMenuScreen.active);
                StepUntil(GameManager.SceneState.ShowingPrize);

                Press(ScreenControl.GamePlayScreen, Keys.Escape);
                Choose(ScreenControl.PauseMenuScreen, "Quit Game");
                // Quit asks first: Escape closes the box and hands input back to the pause menu,
                // while Enter confirms and returns to the main menu in the Menu state.
                Assert.Equal(Resources.ConfirmQuitGame, ScreenControl.MessageBox.message);
                Press(ScreenControl.MessageBox, Keys.Escape);
                Assert.True(ScreenControl.PauseMenuScreen.handleInput);

                Choose(ScreenControl.PauseMenuScreen, "Quit Game");
                Press(ScreenControl.MessageBox, Keys.Enter);
                Assert.True(ScreenControl.MainMenuScreen.active && ScreenControl.MainMenuScreen.handleInput);
                Assert.Equal(GameManager.GameState.Menu, GameManager.gameState);
            });
        }

        [Fact]
        public void FasterThanTheRecordIsSavedAndShownOnTheNextStart()
        {
            Run(() =>
            {
                StartSinglePlayerGame("easy");
                // A save device is set and the record raised to 1000 so the test expects the
                // round's time to count as a new record and be written.
                GlobalSave.SaveDevice = new EasyStorage.SharedSaveDevice();
                GlobalProperties.record = 1000;
                GrabGoldRound();

                Assert.True(GlobalProperties.newRecord);
                Assert.Equal("0." + Seat(1).reactionTime, GlobalProperties.recordText);
                Assert.Equal("Player1", GlobalProperties.currentRecordGamerTag);
                // The fixture set XDG_DATA_HOME to its temporary folder, so the options file lands
                // there, holding the record text and then the holder's gamertag.
                string file = Path.Combine(fixture.saveFolder, "EasyStorage", GlobalSave.containerName, GlobalSave.fileName_options);
                Assert.Equal(new[] { GlobalProperties.recordText, "Player1" }, File.ReadAllLines(file));

                string record = GlobalProperties.recordText;
                // Spoiling the text in memory and setting GlobalSave.running makes the next frames
                // reload the file, which restores the saved record.
                GlobalProperties.recordText = "0.700";
                GlobalSave.running = true;
                Frames(2);
                Assert.Equal(record, GlobalProperties.recordText);
            });
        }

        [Fact]
        public void HardBotsPushSoonerThanEasyOnes()
        {
            Run(() =>
            {
                foreach (string difficulty in new[] { "easy", "hard" })
                {
                    StartSinglePlayerGame(difficulty);
                    StepUntil(GameManager.SceneState.ShowingPrize);
                    // Each bot's delay to push lies in a band set by difficulty: 350 to 449 on
                    // easy, 100 to 199 on hard.
                    int[] delays = { GlobalProperties.bot2DelayToPush, GlobalProperties.bot3DelayToPush, GlobalProperties.bot4DelayToPush };
                    if (difficulty == "easy")
                        Assert.All(delays, d => Assert.InRange(d, 350, 449));
                    else
                        Assert.All(delays, d => Assert.InRange(d, 100, 199));
                    // Step(0.2f) is 13 steps, about 0.21 s after the prize shows; all hard bots
                    // must have pushed by then, but not all easy ones.
                    Step(0.2f);
                    Assert.Equal(difficulty == "hard", GlobalProperties.bot2Pushed && GlobalProperties.bot3Pushed && GlobalProperties.bot4Pushed);
                }
            });
        }

        [Fact]
        public void PlayAgainReturnsToTheLobbyWithTheSameSeatsAndStartsFromZero()
        {
            Run(() =>
            {
                StartSinglePlayerGame("easy");
                GlobalProperties.player1Gold = 4;
                GrabGoldRound();
                StepUntil(GameManager.SceneState.gameOver);
                Step(4.1f);
                Frames(3);
                Choose(ScreenControl.PauseMenuScreen, "Play Again");
                Assert.True(ScreenControl.LobbyScreen.active && ScreenControl.LobbyScreen.handleInput);
                Assert.False(ScreenControl.PauseMenuScreen.active);
                Assert.Equal("Player1", Seat(1).gamerIdentity.Gamertag);
                Assert.True(Seat(2).npc && Seat(3).npc && Seat(4).npc);

                Choose(ScreenControl.LobbyScreen, "easy");
                Frames(200);
                Assert.Equal(GameManager.GameState.GameRunning, GameManager.gameState);
                Assert.Equal(0, GlobalProperties.player1Gold + GlobalProperties.player2Gold + GlobalProperties.player3Gold + GlobalProperties.player4Gold);
            });
        }

        [Fact]
        public void RoundRules()
        {
            Run(() =>
            {
                StartSinglePlayerGame("easy");

                // Gold against troll: the prize that shows.
                StepUntil(GameManager.SceneState.WhaitingForPrize);
                // With trollOrGold at 1 the troll shows and the first gold bar stays hidden.
                GlobalProperties.trollOrGold = 1;
                StepUntil(GameManager.SceneState.ShowingPrize);
                Assert.True(Object3dManager.trollObject.active);
                Assert.False(Object3dManager.goldBars[0].active);

                // Grabbing the troll puts the human out for this round and the next.
                UserInput.keyboardState = new KeyboardState(Keys.Space);
                // Step(0.05f) runs four steps (t = 0, 0.016, 0.032, 0.048) with Space held; Space
                // is then released so it isn't held into later rounds.
                Step(0.05f);
                UserInput.keyboardState = new KeyboardState();
                // isOut counts rounds left out: 2 after the troll, 1 at the next GetReady, 0 at
                // the GetReady after that.
                Assert.Equal(2, Seat(1).isOut);
                StepUntil(GameManager.SceneState.GetReady);
                Assert.Equal(1, Seat(1).isOut);
                StepUntil(GameManager.SceneState.NewRound);
                StepUntil(GameManager.SceneState.GetReady);
                Assert.Equal(0, Seat(1).isOut);

                // An early press puts the human out: no gold this round, back in the next.
                StepUntil(GameManager.SceneState.WhaitingForPrize);
                // Pressing before the prize shows is an early press: isOut becomes 1, so only this
                // round is lost.
                GlobalProperties.trollOrGold = 4;
                UserInput.keyboardState = new KeyboardState(Keys.Space);
                Step(0.05f);
                UserInput.keyboardState = new KeyboardState();
                Assert.Equal(1, Seat(1).isOut);

                // The fastest of the bots that grabbed the gold gets it.
                GlobalProperties.bot2DelayToPush = 300;
                GlobalProperties.bot3DelayToPush = 100;
                GlobalProperties.bot4DelayToPush = 200;
                int gold3 = GlobalProperties.player3Gold;
                StepUntil(GameManager.SceneState.CheckingForWinner);
                Assert.True(Object3dManager.goldBars[0].active);
                Assert.False(Seat(1).wonGold);
                Assert.Same(Seat(3), WorldManager.world.roundWinner);
                Assert.Equal(gold3 + 1, GlobalProperties.player3Gold);
                StepUntil(GameManager.SceneState.GetReady);
                Assert.Equal(0, Seat(1).isOut);

                // Five gold ends the game; places go by gold.
                GlobalProperties.player1Gold = 4;
                GlobalProperties.player2Gold = 2;
                GlobalProperties.player3Gold = 2;
                GlobalProperties.player4Gold = 0;
                GrabGoldRound();
                StepUntil(GameManager.SceneState.gameOver);
                Assert.Equal(new[] { 1, 2, 2, 4 }, new[] { GlobalProperties.player1GOPosition, GlobalProperties.player2GOPosition, GlobalProperties.player3GOPosition, GlobalProperties.player4GOPosition });
            });
        }
    }
}
