using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Avatar_Gold_Grab_Christmas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

// The game's window takes the X server's keys while QuitTest runs a game of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// One game for the whole run: its state is static. MonoGame takes graphics calls only from
    /// the thread that created the game, so this fixture owns that thread and runs every test's
    /// steps on it.
    /// </summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        public readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public PawnGame Game;
        public bool startedOnPressStart;
        public string startRecord, startRecordHolder;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.Start();
            Run(() =>
            {
                Game = new PawnGame();
                Game.RunOneFrame();
                startedOnPressStart = ScreenControl.PressStartScreen.active && ScreenControl.PressStartScreen.handleInput && !ScreenControl.MainMenuScreen.active;
                startRecord = GlobalProperties.recordText;
                startRecordHolder = GlobalProperties.currentRecordGamerTag;
            });
        }

        /// <summary>
        /// Runs the steps on the game's thread and rethrows what they throw.
        /// </summary>
        public void Run(Action steps)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        steps();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw new Exception("A step on the game's thread failed: " + error.Message, error);
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
            if (Directory.Exists(saveFolder))
                Directory.Delete(saveFolder, true);
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// What every test does with the game: frames, input through the screen that takes it, and a
    /// fresh start at the main menu.
    /// </summary>
    [Collection("game")]
    public abstract class GameTest
    {
        protected readonly GameFixture fixture;

        protected GameTest(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        protected void Run(Action steps)
        {
            fixture.Run(steps);
        }

        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                fixture.Game.RunOneFrame();
        }

        private protected static PlayerObject Seat(int seat)
        {
            return GlobalProperties.playerList.Single(p => p.PlayerObject.positionNr == seat).PlayerObject;
        }

        protected static string[] Entries(GameScreen screen)
        {
            return ((MenuScreen)screen).menuEntries.Select(e => e.Text).ToArray();
        }

        protected static InputState KeyPress(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            return input;
        }

        protected static InputState Pad(PlayerIndex playerIndex, Buttons button)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[(int)playerIndex] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(button), new GamePadDPad());
            return input;
        }

        /// <summary>
        /// After a few frames, the screen must be the one taking input; it handles this input.
        /// </summary>
        protected void Press(GameScreen screen, InputState input)
        {
            Frames(3);
            Assert.True(screen.active && screen.handleInput, screen.name + " does not take input");
            screen.HandleInput(input);
            Frames(2);
        }

        protected void Press(GameScreen screen, Keys key)
        {
            Press(screen, KeyPress(key));
        }

        /// <summary>
        /// Chooses the main menu's entry by its name, moving to it with the arrow keys.
        /// </summary>
        protected void Choose(MenuScreen screen, string entry)
        {
            while (screen.menuEntries[screen.selectedEntry].Text != entry)
                Press(screen, Keys.Down);
            Press(screen, Keys.Enter);
        }

        /// <summary>
        /// The main menu of a game that has just started, with no one signed in and the trial on.
        /// </summary>
        protected void StartAtMainMenu()
        {
            NetworkSessionComponent.LeaveSession(PlayerIndex.One);
            GlobalProperties.ResetGame(1);
            SignedInGamer.SignOutAll();
            Guide.SimulateTrialMode = true;
            GlobalProperties.trialTimeUp = false;
            EffectManager.deActivateCoveredEffect();
            ScreenControl.setActiveDistinct("mainMenuScreen");
            ScreenControl.setInputDistinct("mainMenuScreen");
            Frames(3);
        }

        /// <summary>
        /// From the main menu, a single-player game with the given difficulty entry, up to its
        /// first round.
        /// </summary>
        protected void StartSinglePlayerGame(string difficulty)
        {
            StartAtMainMenu();
            Choose((MenuScreen)ScreenControl.MainMenuScreen, "singleplayer");
            Frames(3);
            Choose(ScreenControl.LobbyScreen, difficulty);
            Assert.True(ScreenControl.LoadingScreen.active);
            Frames(200);
            Assert.True(ScreenControl.GamePlayScreen.active && ScreenControl.GamePlayScreen.handleInput);
        }

        /// <summary>
        /// Plays a round with gold as the prize, where the keyboard grabs as soon as it shows.
        /// </summary>
        protected static void GrabGoldRound()
        {
            StepUntil(GameManager.SceneState.WhaitingForPrize);
            GlobalProperties.trollOrGold = 3;
            StepUntil(GameManager.SceneState.ShowingPrize);
            UserInput.keyboardState = new KeyboardState(Keys.Space);
            Step(0.05f);
            UserInput.keyboardState = new KeyboardState();
            StepUntil(GameManager.SceneState.CheckingForWinner);
        }

        /// <summary>
        /// Steps the rounds through the world, in frames of about 16 ms.
        /// </summary>
        protected static void Step(float seconds)
        {
            for (float t = 0; t < seconds; t += 0.016f)
                StepOnce();
        }

        private protected static void StepUntil(GameManager.SceneState scene)
        {
            for (int i = 0; i < 2000 && GameManager.sceneState != scene; i++)
                StepOnce();
            Assert.Equal(scene, GameManager.sceneState);
        }

        /// <summary>
        /// The session the game plays in, if any, delivers its packets, then the world moves on.
        /// </summary>
        static void StepOnce()
        {
            NetworkSession session = (NetworkSession)GlobalProperties.game.Services.GetService(typeof(NetworkSession));
            if (session != null)
                session.Update();
            WorldManager.world.Update(0.016f, false);
        }
    }
}
