/*
 * Holds the game's shared static state and the helpers that reset and read it. Numbered fields
 * keep one value per player or bot slot from 1 to 4, next to lists of player data, seats and
 * network gamers. Initialize must run first, since it stores the screen size, creates the random
 * generator and loads the fonts. ResetGame and newGame clear round state in different amounts, and
 * positionAvatars and unPositionPlayer hand out seats. UpdateVibration turns timers started by
 * VibrateController into rumble, and the record methods keep the lowest score with its gamer tag.
 */
#region usings
using System.IO;
using EasyStorage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
#endregion

namespace Avatar_Gold_Grab_Christmas
{
    static class GlobalProperties
    {
        public static Vector2 ScreenSize;
        public static int ScreenX;
        public static int ScreenY;
        /// <summary>
        /// Selects the push-delay range in setAiSkills, which handles the values 1 to 3; ResetGame
        /// sets it back to 1 while newGame keeps it.
        /// </summary>
        public static int difficulty = 1;
        public static int trollOrGold;
        public static int bot1DelayToPush, bot2DelayToPush, bot3DelayToPush, bot4DelayToPush;
        public static int player1Gold, player2Gold, player3Gold, player4Gold;
        public static int player1GOPosition, player2GOPosition, player3GOPosition, player4GOPosition;
        public static int numberOfBots;
        public static int bot1Gold, bot2Gold, bot3Gold, bot4Gold;
        public static int numberOfPlayersInGame;
        public static int nrGamerJoined;
        public static float gameTimeMilliseconds;
        /// <summary>
        /// Best score so far, where lower is better, since checkRecord replaces it only with a
        /// smaller value. Initialize starts it at 1000.
        /// </summary>
        public static float record;
        public static bool gameOverTimeToPaus;
        public static bool gamePaused;
        public static bool player1Loser, player2Loser, player3Loser, player4Loser;
        /// <summary>
        /// ResetGame clears these flags but leaves the taken flags of the Seat objects in seatList
        /// untouched; positionAvatars and unPositionPlayer work on the latter.
        /// </summary>
        public static bool seat1Taken, seat2Taken, seat3Taken, seat4Taken;
        public static bool bot1Pushed, bot2Pushed, bot3Pushed, bot4Pushed;
        public static bool singlePlayer;
        public static bool localMultiplayer;
        public static bool liveMultiplayer;
        public static bool bot1WonGold, bot2WonGold, bot3WonGold, bot4WonGold;
        public static bool alrightToJoin;
        public static bool joinedTheGame;
        public static bool startTheGame;
        public static bool removeScreen;
        public static bool lobby;
        public static bool vibrating;
        public static bool newRecord;
        public static bool backToLobby;
        public static bool showUI;
        public static bool lobbySpritesOk;
        public static bool disconnected;
        public static bool trialTimeUp;

        /// <summary>
        /// Each entry's PlayerObject is used without a null check by ResetGame, newGame and
        /// everyoneElseIsOut.
        /// </summary>
        public static List<PlayerData> playerList = new List<PlayerData>();
        public static List<Seat> seatList = new List<Seat>();
        public static List<Gamer> networkGamersList = new List<Gamer>();
        public static Gamer joinedGamer1, joinedGamer2, joinedGamer3, joinedGamer4;
        public static Random random;
        public static string recordText;
        public static string currentRecordGamerTag;
        public static SpriteFont nameFont;
        public static SpriteFont lessThickFont;
        public static Game game;

        /// <summary>
        /// Milliseconds since each pad's last VibrateController call; starting above the 200 ms
        /// limit keeps all pads still until the first call.
        /// </summary>
        public static float vibrationTimer1 = 600;
        public static float vibrationTimer2 = 600;
        public static float vibrationTimer3 = 600;
        public static float vibrationTimer4 = 600;
        
        public static PawnGame avatarGoldGrab;
        
        private static FileAction f;
      
        public static void LoadSomeStuff()
        {
            // The file is read only when a save device exists and the options file is present;
            // otherwise recordText and currentRecordGamerTag keep their current values.
            if(GlobalSave.SaveDevice != null)
            if (GlobalSave.SaveDevice.FileExists(GlobalSave.containerName, GlobalSave.fileName_options))
            {
                GlobalSave.SaveDevice.Load(GlobalSave.containerName, GlobalSave.fileName_options, delegate(Stream stream)
                {
                    using(StreamReader streamReader = new StreamReader(stream))
                    {
                        // The first line is the record text and the second is the gamer tag; a
                        // missing line makes ReadLine return null. Only the text is loaded, so the
                        // numeric record that checkRecord compares against is not changed here.
                        recordText = streamReader.ReadLine();
                        currentRecordGamerTag = streamReader.ReadLine();
                    }
                });
            }
        }

        public static void Initialize(Vector2 screenSize, int x, int y, ContentManager content, Game game1)
        {
            // Sets the defaults that checkRecord compares against and whose text LoadSomeStuff may
            // overwrite.
            game = game1;
            recordText = "0.700";
            currentRecordGamerTag = "SantaClaus";
            record = 1000;
            ScreenSize = screenSize;
            ScreenX = x;
            ScreenY = y;
            // Creates the generator that setAiSkills draws from, so setAiSkills cannot run before
            // this.
            random = new Random();
            nameFont = content.Load<SpriteFont>("Fonts/AvatargoldgrabFont3");
            lessThickFont = content.Load<SpriteFont>("Fonts/AvatargoldgrabFont2");
            // The list stores whatever the four joinedGamer fields reference at this moment;
            // assigning a field later does not change the entry already in the list.
            networkGamersList.Add(joinedGamer1);
            networkGamersList.Add(joinedGamer2);
            networkGamersList.Add(joinedGamer3);
            networkGamersList.Add(joinedGamer4);
        }

        public static float getScreenWidthCenter()
        {
            return ScreenSize.X / 2;
        }
        public static float getScreenHeightCenter()
        {
            return ScreenSize.Y / 2;
        }
        public static float getOneWidhtPercentage(float times)
        {
            // Returns times percent of the width; with a width of 1280, times 10 gives 128.
            return (ScreenSize.X / 100) * times;
        }
        public static float getOneHeightPercentage(float times)
        {
            return (ScreenSize.Y / 100) * times;
        }
        public static float getSize()
        {
            // Averages the scale against a 1920 by 1080 layout; 1280 by 720 gives 0.667 on both
            // axes and so 0.667.
            float sizeValueX = ScreenSize.X / 1920;
            float sizeValueY = ScreenSize.Y / 1080;
            return (sizeValueX + sizeValueY) / 2;
        }
        /// <summary>
        /// Returns the integer fields set by Initialize as floats, which lets Camera divide them
        /// without integer truncation.
        /// </summary>
        public static float getScreenWidth()
        {
            return ScreenX;
        }
        public static float getScreenHeight()
        {
            return ScreenY;
        }

        /// <summary>
        /// Every type first clears the per-round scores and the bot and loser flags, resets
        /// difficulty to 1, and returns to the menu with lobby and backToLobby set. Types 1, 2 and
        /// 4 then end every player object, clear the joined gamers, seat flags and counts, and
        /// leave the lobby; 1 and 2 also start the menu music. Type 3 keeps the lobby and players
        /// in place, starts the music and calls Die with cleanupOnly true. Any other type does only
        /// the common reset.
        /// </summary>
        public static void ResetGame(int type)
        {
            trollOrGold = 0;
            difficulty = 1;
            player1Gold = 0;
            player2Gold = 0;
            player3Gold = 0;
            player4Gold = 0;
            player1GOPosition = 0;
            player2GOPosition = 0;
            player3GOPosition = 0;
            player4GOPosition = 0;
            gameOverTimeToPaus = false;
            gamePaused = false;
            player1Loser = false;
            player2Loser = false;
            player3Loser = false;
            player4Loser = false;
            bot1DelayToPush = 0;
            bot2DelayToPush = 0;
            bot3DelayToPush = 0;
            bot4DelayToPush = 0;
            bot1Gold = 0;
            bot2Gold = 0;
            bot3Gold = 0;
            bot4Gold = 0;
            bot1Pushed = false;
            bot2Pushed = false;
            bot3Pushed = false;
            bot4Pushed = false;
            bot1WonGold = false;
            bot2WonGold = false;
            bot3WonGold = false;
            bot4WonGold = false;
            vibrating = false;
            startTheGame = false;
            lobby = true;
            backToLobby = true;
            GameManager.gameState = GameManager.GameState.Menu;
            GameManager.sceneState = GameManager.SceneState.NewRound;
           
            if(type == 1)
            {
                foreach (PlayerData playa in playerList)
                {
                    playa.PlayerObject.Die(null, false);
                }
                backToLobby = false;
                removeScreen = true;
                liveMultiplayer = false;
                localMultiplayer = false;
                singlePlayer = false;
                lobby = false;
                joinedGamer1 = null;
                joinedGamer2 = null;
                joinedGamer3 = null;
                joinedGamer4 = null;
                seat1Taken = false;
                seat2Taken = false;
                seat3Taken = false;
                seat4Taken = false;
                numberOfPlayersInGame = 0;
                nrGamerJoined = 0;
                alrightToJoin = false;
                joinedTheGame = false;
                numberOfBots = 0;

                Audio.PlayMusic("menuSong");
            }
            else if(type == 2)
            {
                foreach (PlayerData playa in playerList)
                {
                    playa.PlayerObject.Die(null, false);
                }
                backToLobby = false;
                removeScreen = true;
                liveMultiplayer = false;
                localMultiplayer = false;
                singlePlayer = false;
                lobby = false;
                Audio.PlayMusic("menuSong");
                joinedGamer1 = null;
                joinedGamer2 = null;
                joinedGamer3 = null;
                joinedGamer4 = null;
                seat1Taken = false;
                seat2Taken = false;
                seat3Taken = false;
                seat4Taken = false;
                numberOfPlayersInGame = 0;
                nrGamerJoined = 0;
                alrightToJoin = false;
                joinedTheGame = false;
                numberOfBots = 0;
            } else if(type == 3)
            {
                Audio.PlayMusic("menuSong");
                foreach (PlayerData playa in playerList)
                {
                    playa.PlayerObject.Die(null, true);
                }
            } else if(type == 4)
            {
                foreach (PlayerData playa in playerList)
                {
                    playa.PlayerObject.Die(null, false);
                }
                backToLobby = false;
                removeScreen = true;
                liveMultiplayer = false;
                localMultiplayer = false;
                singlePlayer = false;
                lobby = false;
                joinedGamer1 = null;
                joinedGamer2 = null;
                joinedGamer3 = null;
                joinedGamer4 = null;
                seat1Taken = false;
                seat2Taken = false;
                seat3Taken = false;
                seat4Taken = false;
                numberOfPlayersInGame = 0;
                nrGamerJoined = 0;
                alrightToJoin = false;
                joinedTheGame = false;
                numberOfBots = 0;
            }
        }

        /// <summary>
        /// Clears the same per-round fields as ResetGame but keeps difficulty, player counts and
        /// game mode. It then starts the round: it resets the world, switches to GameRunning, hides
        /// the interface and shows the white frame at full alpha. Every player object is reset
        /// last, after the world.
        /// </summary>
        public static void newGame()
        {
            // Bot push delays become 0 here, so setAiSkills has to run after newGame for the bots
            // to get delays from their difficulty range.
            bot1DelayToPush = 0;
            bot2DelayToPush = 0;
            bot3DelayToPush = 0;
            bot4DelayToPush = 0;
            bot1Gold = 0;
            bot2Gold = 0;
            bot3Gold = 0;
            bot4Gold = 0;
            player1GOPosition = 0;
            player2GOPosition = 0;
            player3GOPosition = 0;
            player4GOPosition = 0;
            trollOrGold = 0;
            player1Gold = 0;
            player2Gold = 0;
            player3Gold = 0;
            player4Gold = 0;
            gameOverTimeToPaus = false;
            gamePaused = false;
            player1Loser = false;
            player2Loser = false;
            player3Loser = false;
            player4Loser = false;
            bot1Pushed = false;
            bot2Pushed = false;
            bot3Pushed = false;
            bot4Pushed = false;
            bot1WonGold = false;
            bot2WonGold = false;
            bot3WonGold = false;
            bot4WonGold = false;

            WorldManager.world.newGame();
            
            GameManager.gameState = GameManager.GameState.GameRunning;
            GameManager.sceneState = GameManager.SceneState.NewRound;
            UserInterface.HideUI();
            showUI = false;
            EffectManager.WhiteFrame.alphaLevel = 1f;
            EffectManager.WhiteFrame.active = true;
            foreach (PlayerData playa in playerList)
            {
                playa.PlayerObject.newGameResetAtt();
            }
        }

        /// <summary>
        /// Gives the player the first free seat in seatList order and marks it taken; once
        /// positioned is set, later seats are skipped. A player who is already positioned gets no
        /// new seat, and with every seat taken the player stays unpositioned.
        /// </summary>
        public static void positionAvatars(PlayerObject player)
        {
            foreach (Seat seat in seatList)
            {
                if (!seat.taken && !player.positioned)
                {
                    player.avatarPosition = seat.position;
                    player.scale = seat.scale;
                    player.rotate = seat.rotate;
                    player.positionNr = seat.number;
                    player.positioned = true;
                    seat.taken = true;
                }
            }
        }

        /// <summary>
        /// Frees every seat whose number equals the player's positionNr; positionNr itself is kept,
        /// and positioned is cleared only when a matching seat exists.
        /// </summary>
        public static void unPositionPlayer(PlayerObject player)
        {
            foreach (Seat seat in seatList)
            {
                if(seat.number == player.positionNr)
                {
                    player.positioned = false;
                    seat.taken = false;
                }
            }
        }
        /// <summary>
        /// Clears only the pushed flags; delays, gold and won flags stay as they are.
        /// </summary>
        public static void resetBots()
        {
            bot1Pushed = false;
            bot2Pushed = false;
            bot3Pushed = false;
            bot4Pushed = false;
        }
        /// <summary>
        /// Shortens a tag to its first five characters, so SantaClaus becomes Santa; shorter tags
        /// come back unchanged. text must not be null.
        /// </summary>
        public static string getGamerTag(string text)
        {
            if (text.Length > 5)
            {
                return text.Remove(5, text.Length - 5);
            }
            else
                return text;
        }

        /// <summary>
        /// Only restarts the timer; UpdateVibration is what switches the rumble on.
        /// </summary>
        public static void VibrateController(Microsoft.Xna.Framework.PlayerIndex playerindex)
        {
            switch(playerindex)
            {
                case PlayerIndex.One:
                    vibrationTimer1 = 0;
                    break;
                case PlayerIndex.Two:
                    vibrationTimer2 = 0;
                    break;
                case PlayerIndex.Three:
                    vibrationTimer3 = 0;
                    break;
                case PlayerIndex.Four:
                    vibrationTimer4 = 0;
                    break;
            }
        }

        /// <summary>
        /// Must run every frame: each pad rumbles at full strength while its timer is at most 200
        /// ms and is stopped after that, so one VibrateController call gives about 200 ms of
        /// rumble. All four pads get a SetVibration call each frame.
        /// </summary>
        public static void UpdateVibration(GameTime gameTime)
        {
            vibrationTimer1 += gameTime.ElapsedGameTime.Milliseconds;
            vibrationTimer2 += gameTime.ElapsedGameTime.Milliseconds;
            vibrationTimer3 += gameTime.ElapsedGameTime.Milliseconds;
            vibrationTimer4 += gameTime.ElapsedGameTime.Milliseconds;

            if (vibrationTimer1 > 200)
                GamePad.SetVibration(PlayerIndex.One, 0, 0);
            else GamePad.SetVibration(PlayerIndex.One, 1, 1);

            if (vibrationTimer2 > 200)
                GamePad.SetVibration(PlayerIndex.Two, 0, 0);
            else GamePad.SetVibration(PlayerIndex.Two, 1, 1);
            
            if (vibrationTimer3 > 200)
                GamePad.SetVibration(PlayerIndex.Three, 0, 0);
            else GamePad.SetVibration(PlayerIndex.Three, 1, 1);

            if (vibrationTimer4 > 200)
                GamePad.SetVibration(PlayerIndex.Four, 0, 0);
            else GamePad.SetVibration(PlayerIndex.Four, 1, 1);
        }

        /// <summary>
        /// Counts the players other than the given seat whose isOut is above 0, and returns true
        /// only when more than two are out. With four players that means all three others; with
        /// three or fewer players it can never be true.
        /// </summary>
        public static bool everyoneElseIsOut(int positionNr)
        {
            int amountOut = 0;
            foreach (PlayerData playa in playerList)
            {
                if (playa.PlayerObject.isOut > 0 && playa.PlayerObject.positionNr != positionNr)
                    amountOut++;
            }
            if (amountOut > 2)
                return true;
            else 
                return false;
        }

        /// <summary>
        /// An unknown string changes none of the three flags; each known one sets exactly one of
        /// them.
        /// </summary>
        public static void setGameType(string gameType)
        {
            switch (gameType)
            {
                case "singlePlayer":
                    localMultiplayer = false;
                    liveMultiplayer = false;
                    singlePlayer = true;
                    break;
                case "localGame":
                    localMultiplayer = true;
                    liveMultiplayer = false;
                    singlePlayer = false;
                    break;
                case "liveGame":
                    localMultiplayer = false;
                    liveMultiplayer = true;
                    singlePlayer = false;
                    break;
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so difficulty 1 gives delays from 350 to 449, 2
        /// gives 200 to 299 and 3 gives 100 to 199. Any other difficulty leaves the delays
        /// unchanged.
        /// </summary>
        public static void setAiSkills()
        {
            switch (difficulty)
            {
                case 1:
                    bot1DelayToPush = random.Next(350, 450);
                    bot2DelayToPush = random.Next(350, 450);
                    bot3DelayToPush = random.Next(350, 450);
                    bot4DelayToPush = random.Next(350, 450);
                    break;
                case 2:
                    bot1DelayToPush = random.Next(200, 300);
                    bot2DelayToPush = random.Next(200, 300);
                    bot3DelayToPush = random.Next(200, 300);
                    bot4DelayToPush = random.Next(200, 300);
                    break;
                case 3:
                    bot1DelayToPush = random.Next(100, 200);
                    bot2DelayToPush = random.Next(100, 200);
                    bot3DelayToPush = random.Next(100, 200);
                    bot4DelayToPush = random.Next(100, 200);
                    break;
            }
        }
        /// <summary>
        /// A smaller value replaces the record, and an equal one does not. recordText is built by
        /// prefixing 0., so 523 becomes 0.523; newRecord reports whether this call set a record.
        /// </summary>
        public static void checkRecord(float value, string gamerTag)
        {
            if (value < GlobalProperties.record)
            {
                GlobalProperties.recordText = "0." + value;
                GlobalProperties.currentRecordGamerTag = gamerTag;
                GlobalProperties.newRecord = true;
                GlobalProperties.record = value;

            } else
                GlobalProperties.newRecord = false;
        }

        /// <summary>
        /// Makes the same update as checkRecord but leaves newRecord as it was, so a flag set by an
        /// earlier call is not cleared.
        /// </summary>
        public static void checkRecordNoPrint(float value, string gamerTag)
        {
            if (value < GlobalProperties.record)
            {
                GlobalProperties.recordText = "0." + value;
                GlobalProperties.currentRecordGamerTag = gamerTag;
                GlobalProperties.record = value;

            } 
        }

        public static void setGameObject(PawnGame av)
        {
            avatarGoldGrab = av;
        }

        public static void testPlayer()
        {
            foreach (PlayerData playa in playerList)
            {
                if (playa.PlayerObject.gamerIdentity != null)
                {
                }
            }
        }
        
        /// <summary>
        /// Does nothing for a null session. Each local gamer signed in to Live gets
        /// WaitingForPlayers as host or WaitingInLobby as guest while lobby is set, and Multiplayer
        /// otherwise; other gamers are skipped.
        /// </summary>
        public static void UpdatePresence(NetworkSession networkSession)
        {
            if (networkSession != null)
            {
                // Update rich presence for all local gamers.
                foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                {
                    SignedInGamer signedInGamer = gamer.SignedInGamer;

                    if (signedInGamer.IsSignedInToLive)
                    {
                        if (lobby)
                        {
                            if (networkSession.IsHost)
                            {
                                signedInGamer.Presence.PresenceMode = GamerPresenceMode.WaitingForPlayers;
                            }
                            else
                            {
                                signedInGamer.Presence.PresenceMode = GamerPresenceMode.WaitingInLobby;
                            }
                        }
                        else
                        {
                            signedInGamer.Presence.PresenceMode = GamerPresenceMode.Multiplayer;
                        }
                    }
                }
            }


        }
    }
}
