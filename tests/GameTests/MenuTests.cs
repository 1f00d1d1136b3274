/*
 * Drives the running game through its front screens and checks where each input leaves it: the
 * press-start screen and the record it loads, the main menu's wrapping selection, the quit box,
 * the purchase screen that the trial leads to, the record saved to and read back from disk, pad
 * and keyboard menu input, and profile sign-in. Most tests run their body through Run and begin
 * with StartAtMainMenu. They all act on the same ScreenControl screens and GlobalProperties
 * values, so each one first puts the game into a known screen.
 */
using System;
using System.IO;
using System.Linq;
using Avatar_Gold_Grab_Christmas;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The start, the main menu, quitting, buying and the record.
    /// </summary>
    public class MenuTests : GameTest
    {
        public MenuTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// The path the record file is expected at: the fixture's save folder, an EasyStorage
        /// folder, then the container and file names GlobalSave holds. The tests write this file to
        /// check what the game loads, and read it to check what the game saved.
        /// </summary>
        string RecordFile()
        {
            return Path.Combine(fixture.saveFolder, "EasyStorage", GlobalSave.containerName, GlobalSave.fileName_options);
        }

        [Fact]
        public void StartChoosesTheSaveDeviceAndShowsTheMainMenuWithTheRecord()
        {
            // These values were taken by the fixture when the game first started, before this test
            // changes anything. They show the game began on the press-start screen with a record
            // of 0.700 held by SantaClaus.
            Assert.True(fixture.startedOnPressStart);
            Assert.Equal("0.700", fixture.startRecord);
            Assert.Equal("SantaClaus", fixture.startRecordHolder);
            Run(() =>
            {
                // The record file is written before start is pressed, so the asserts after the
                // press show that choosing the save device loads its two lines: the time first,
                // then the gamer tag.
                Directory.CreateDirectory(Path.GetDirectoryName(RecordFile()));
                File.WriteAllLines(RecordFile(), new[] { "0.345", "Saved" });
                // Makes the press-start screen the only active and input screen again, whatever
                // screen the shared game was left on.
                ScreenControl.setActiveDistinct("pressStartScreen");
                ScreenControl.setInputDistinct("pressStartScreen");
                Assert.Equal(new[] { "Press A to Start" }, Entries(ScreenControl.PressStartScreen));

                Press(ScreenControl.PressStartScreen, Keys.Enter);

                // Enter must hand both drawing and input to the main menu, drop the press-start
                // screen and leave a save device chosen.
                Assert.True(ScreenControl.MainMenuScreen.active && ScreenControl.MainMenuScreen.handleInput);
                Assert.False(ScreenControl.PressStartScreen.active);
                Assert.NotNull(GlobalSave.SaveDevice);
                Assert.Equal(new[] { "singleplayer", "multiplayer", "buythegame" }, Entries(ScreenControl.MainMenuScreen));
                Assert.Equal("0.345", GlobalProperties.recordText);
                Assert.Equal("Saved", GlobalProperties.currentRecordGamerTag);
            });
        }

        [Fact]
        public void MainMenuMovesWrapsAndFlashesOnSelect()
        {
            Run(() =>
            {
                StartAtMainMenu();
                GameScreen menu = ScreenControl.MainMenuScreen;
                // The menu has three entries, so Up from entry 0 wraps to 2, Down from 2 wraps to
                // 0, and a second Down reaches 1.
                Press(menu, Keys.Up);
                Assert.Equal(2, menu.selectedEntry);
                Press(menu, Keys.Down);
                Assert.Equal(0, menu.selectedEntry);
                Press(menu, Keys.Down);
                Assert.Equal(1, menu.selectedEntry);

                // The white frame is cleared first, so finding it active at full alpha can only
                // come from the Space select that follows.
                EffectManager.WhiteFrame.active = false;
                menu.HandleInput(KeyPress(Keys.Space));
                Assert.True(EffectManager.WhiteFrame.active);
                Assert.Equal(1f, EffectManager.WhiteFrame.alphaLevel);
            });
        }

        [Fact]
        public void EscapeAsksBeforeQuittingAndEscapeAgainGoesBack()
        {
            Run(() =>
            {
                StartAtMainMenu();
                // Escape asks before quitting instead of exiting. Escape on that box cancels it
                // and must give input back to the main menu.
                Press(ScreenControl.MainMenuScreen, Keys.Escape);
                Assert.True(ScreenControl.MessageBox.active);
                Assert.Equal(Resources.ConfirmQuitGame, ScreenControl.MessageBox.message);

                Press(ScreenControl.MessageBox, Keys.Escape);
                Assert.False(ScreenControl.MessageBox.active);
                Assert.True(ScreenControl.MainMenuScreen.handleInput);
            });
        }

        [Fact]
        public void BuyScreenGoesBackAndItsOfferLeavesTheTrialOn()
        {
            Run(() =>
            {
                StartAtMainMenu();
                Choose((MenuScreen)ScreenControl.MainMenuScreen, "buythegame");
                // The purchase screen offers two entries. The refusing one is the first way back
                // to the main menu, and Escape below is the second.
                Assert.Equal(2, Entries(ScreenControl.BuyTheGameScreen).Length);
                Choose((MenuScreen)ScreenControl.BuyTheGameScreen, "Nah, sorry I'm broke =(");
                Assert.True(ScreenControl.MainMenuScreen.active && ScreenControl.MainMenuScreen.handleInput);

                Choose((MenuScreen)ScreenControl.MainMenuScreen, "buythegame");
                Press(ScreenControl.BuyTheGameScreen, Keys.Escape);
                Assert.True(ScreenControl.MainMenuScreen.handleInput);

                Choose((MenuScreen)ScreenControl.MainMenuScreen, "buythegame");
                Choose((MenuScreen)ScreenControl.BuyTheGameScreen, "This game is mine! A dollar ain't nothin!");
                // Taking the offer is expected to sign a gamer in on pad one while trial mode
                // stays on and the purchase screen keeps input.
                Frames(3);
                Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
                Assert.True(Guide.IsTrialMode);
                Assert.True(ScreenControl.BuyTheGameScreen.active && ScreenControl.BuyTheGameScreen.handleInput);
            });
        }

        [Fact]
        public void MultiplayerInTheTrialLeadsToThePurchaseScreen()
        {
            Run(() =>
            {
                // Each multiplayer choice starts from a fresh main menu. The mode is passed as the
                // assertion message, so a failure names the choice that fell through.
                foreach (string mode in new[] { "live", "local" })
                {
                    StartAtMainMenu();
                    Choose((MenuScreen)ScreenControl.MainMenuScreen, "multiplayer");
                    Choose(ScreenControl.MultiplayerScreen, mode);
                    Assert.True(ScreenControl.BuyTheGameScreen.active && ScreenControl.BuyTheGameScreen.handleInput, mode);
                }
            });
        }

        [Fact]
        public void SingleplayerAfterTheTrialTimeLeadsToThePurchaseScreen()
        {
            Run(() =>
            {
                StartAtMainMenu();
                // With trialTimeUp set, the singleplayer choice must go to the purchase screen and
                // leave the lobby inactive.
                GlobalProperties.trialTimeUp = true;
                Choose((MenuScreen)ScreenControl.MainMenuScreen, "singleplayer");
                Assert.True(ScreenControl.BuyTheGameScreen.active && ScreenControl.BuyTheGameScreen.handleInput);
                Assert.False(ScreenControl.LobbyScreen.active);
            });
        }

        [Fact]
        public void RecordIsWrittenAndReadBackThroughTheSaveDevice()
        {
            Run(() =>
            {
                StartAtMainMenu();
                GlobalSave.SaveDevice = new SharedSaveDevice();
                GlobalProperties.recordText = "0.321";
                GlobalProperties.currentRecordGamerTag = "Written";
                // SaveRecord is expected to write the time and the gamer tag as two lines to the
                // file RecordFile names.
                GlobalSave.SaveRecord();
                Assert.Equal(new[] { "0.321", "Written" }, File.ReadAllLines(RecordFile()));

                // Both values are overwritten and a load is requested. After two frames the values
                // must be back from the file and running must be false again.
                GlobalProperties.recordText = "changed";
                GlobalProperties.currentRecordGamerTag = "changed";
                GlobalSave.running = true;
                Frames(2);
                Assert.Equal("0.321", GlobalProperties.recordText);
                Assert.Equal("Written", GlobalProperties.currentRecordGamerTag);
                Assert.False(GlobalSave.running);
            });
        }

        [Fact]
        public void InputStateTellsWhichPadPressedAndKeepsTheKeyboardForPadOne()
        {
            PlayerIndex playerIndex;
            // A pad-two A press counts as a select when any player may answer (null) and reports
            // pad two. It does not count when only pad one is asked.
            InputState padTwo = Pad(PlayerIndex.Two, Buttons.A);
            Assert.True(padTwo.IsMenuSelect(null, out playerIndex));
            Assert.Equal(PlayerIndex.Two, playerIndex);
            Assert.False(padTwo.IsMenuSelect(PlayerIndex.One, out playerIndex));

            // A keyboard Enter is reported as pad one and is ignored when pad two is asked.
            InputState enter = KeyPress(Keys.Enter);
            Assert.True(enter.IsMenuSelect(null, out playerIndex));
            Assert.Equal(PlayerIndex.One, playerIndex);
            Assert.False(enter.IsMenuSelect(PlayerIndex.Two, out playerIndex));

            // After Update, the keyboard slot for pad two must still hold the empty keyboard
            // state.
            enter.Update();
            Assert.Equal(new KeyboardState(), enter.CurrentKeyboardStates[1]);

            InputState held = KeyPress(Keys.Escape);
            // With Escape also in the last state, the key is held rather than newly pressed, so
            // neither cancel nor pause may fire.
            held.LastKeyboardStates[0] = new KeyboardState(Keys.Escape);
            Assert.False(held.IsMenuCancel(null, out playerIndex));
            Assert.False(held.IsPauseGame(null));
        }

        [Fact]
        public void SignInSignsInAMissingProfileAndRefusesOnlinePlayWithoutPrivileges()
        {
            Run(() =>
            {
                StartAtMainMenu();
                // The counters show how often each event fires. The handlers are removed in
                // finally so later uses of the same sign-in screen are not counted here.
                int signedIn = 0, noGold = 0;
                EventHandler<EventArgs> onSignedIn = (s, e) => signedIn++;
                EventHandler<EventArgs> onNoGold = (s, e) => noGold++;
                ProfileSignInScreen signIn = ScreenControl.ProfileSignInScreen;
                signIn.ProfileSignedIn += onSignedIn;
                signIn.NoGoldAcces += onNoGold;
                try
                {
                    signIn.ControllingPlayer = PlayerIndex.One;
                    // For a local session the sign-in is expected to finish only after frames
                    // pass, not inside the call. It then puts pad one's signed-in gamer in the
                    // first player's identity.
                    signIn.specialActivation(NetworkSessionType.Local, false);
                    Assert.Equal(0, signedIn);
                    Frames(3);
                    Assert.Equal(1, signedIn);
                    Assert.Same(Gamer.SignedInGamers[PlayerIndex.One], GlobalProperties.playerList[0].PlayerObject.gamerIdentity);

                    // A gamer signed in on pad two with the last flag false, asking for a player
                    // match, must raise NoGoldAcces once while ProfileSignedIn stays at one.
                    SignedInGamer.SignIn(PlayerIndex.Two, "NoGold", true, false);
                    signIn.ControllingPlayer = PlayerIndex.Two;
                    signIn.specialActivation(NetworkSessionType.PlayerMatch, true);
                    Frames(3);
                    Assert.Equal(1, noGold);
                    Assert.Equal(1, signedIn);
                }
                finally
                {
                    signIn.ProfileSignedIn -= onSignedIn;
                    signIn.NoGoldAcces -= onNoGold;
                }
            });
        }
    }
}
