using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Runs the rounds of a game through GameManager.sceneState: a new round, get ready, a random
    /// wait, the prize (gold or a troll), the check for the fastest grab, and game over once a seat
    /// has five gold. In a network game the host runs the rounds and sends their state every frame;
    /// the other machines apply it. Every machine sends its local gamers' presses.
    /// </summary>
    public class World
    {
        public const int goldToWin = 5;

        public bool active;
        public bool GameWon;
        public bool GameExited;

        /// <summary>
        /// The player who won gold in the last check for a winner, or null.
        /// </summary>
        public PlayerObject roundWinner;

        float stateTimer;
        float prizeWait;
        Random random = new Random();
        PacketWriter packetWriter = new PacketWriter();
        PacketReader packetReader = new PacketReader();

        /// <summary>
        /// The world stays active for good, so the seated players are drawn behind the menus too.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            active = true;
        }

        public void newGame()
        {
            stateTimer = 0;
            roundWinner = null;
            GameWon = false;
            GameExited = false;
            GameManager.sceneState = GameManager.SceneState.NewRound;
        }

        public void Update(float elapsed, bool paused)
        {
            if (paused || GlobalProperties.gamePaused || GameExited || GameManager.gameState != GameManager.GameState.GameRunning)
                return;

            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                if (playa.PlayerObject.active)
                    playa.PlayerObject.Update(elapsed);
            }

            stateTimer += elapsed;

            NetworkSession networkSession = null;
            if (GlobalProperties.liveMultiplayer)
                networkSession = (NetworkSession)GlobalProperties.game.Services.GetService(typeof(NetworkSession));

            if (networkSession == null)
                UpdateRounds();
            else
            {
                SendPresses(networkSession);
                ReceivePackets(networkSession);
                if (networkSession.IsHost)
                {
                    // Sent before the rounds move on, so the others see every state the host's
                    // players saw, the one-frame NewRound too.
                    SendState(networkSession);
                    UpdateRounds();
                }
                else if (GameManager.sceneState == GameManager.SceneState.gameOver)
                    UpdateGameOver();
            }
        }

        void UpdateRounds()
        {
            switch (GameManager.sceneState)
            {
                case GameManager.SceneState.NewRound:
                    // 1 and 2 are a troll, 3 to 5 gold.
                    GlobalProperties.trollOrGold = random.Next(1, 6);
                    GlobalProperties.resetBots();
                    GlobalProperties.setAiSkills();
                    EnterScene(GameManager.SceneState.GetReady);
                    break;

                case GameManager.SceneState.GetReady:
                    if (stateTimer >= 1.5f)
                    {
                        prizeWait = 1.5f + (float)random.NextDouble() * 2.5f;
                        EnterScene(GameManager.SceneState.WhaitingForPrize);
                    }
                    break;

                case GameManager.SceneState.WhaitingForPrize:
                    if (stateTimer >= prizeWait)
                        EnterScene(GameManager.SceneState.ShowingPrize);
                    break;

                case GameManager.SceneState.ShowingPrize:
                    PushBots();
                    if (EveryoneHasPushed() || stateTimer >= 2f)
                    {
                        EnterScene(GameManager.SceneState.CheckingForWinner);
                        AwardGold();
                    }
                    break;

                case GameManager.SceneState.CheckingForWinner:
                    if (stateTimer >= 2f)
                    {
                        if (SetGameOverPositions())
                            EnterScene(GameManager.SceneState.gameOver);
                        else
                            EnterScene(GameManager.SceneState.NewRound);
                    }
                    break;

                case GameManager.SceneState.gameOver:
                    UpdateGameOver();
                    break;
            }
        }

        /// <summary>
        /// What every machine shows when a scene starts: the pot, the prize and the cues.
        /// </summary>
        void EnterScene(GameManager.SceneState scene)
        {
            GameManager.sceneState = scene;
            stateTimer = 0;
            switch (scene)
            {
                case GameManager.SceneState.NewRound:
                    roundWinner = null;
                    Object3dManager.trollObject.active = false;
                    Object3dManager.ActivateGoldBars(false);
                    Object3dManager.potObject.active = true;
                    break;
                case GameManager.SceneState.GetReady:
                    Object3dManager.potObject.active = true;
                    Audio.PlayMusic("ready");
                    break;
                case GameManager.SceneState.ShowingPrize:
                    if (GlobalProperties.trollOrGold <= 2)
                    {
                        Object3dManager.trollObject.active = true;
                        Audio.PlayMusic("badMark");
                    }
                    else
                    {
                        Object3dManager.ActivateGoldBars(true);
                        Audio.PlayMusic("goodMark");
                    }
                    break;
                case GameManager.SceneState.CheckingForWinner:
                    // Of the players who won gold this round, the fastest gets it.
                    foreach (PlayerData playa in GlobalProperties.playerList)
                    {
                        PlayerObject player = playa.PlayerObject;
                        if (player.active && player.wonGold && (roundWinner == null || player.reactionTime < roundWinner.reactionTime))
                            roundWinner = player;
                    }
                    if (roundWinner != null)
                        Audio.PlayMusic("goodHit");
                    break;
                case GameManager.SceneState.gameOver:
                    GameWon = true;
                    Audio.PlayMusic("winner");
                    break;
            }
        }

        /// <summary>
        /// About four seconds after game over, GameplayScreen is told to open the pause menu.
        /// </summary>
        void UpdateGameOver()
        {
            if (stateTimer >= 4f)
                GlobalProperties.gameOverTimeToPaus = true;
        }

        /// <summary>
        /// Each bot pushes once the time since the prize appeared passes its delay.
        /// </summary>
        void PushBots()
        {
            for (int seat = 1; seat <= 4; seat++)
            {
                if (stateTimer * 1000f >= BotDelay(seat))
                    BotPushed(seat) = true;
            }
        }

        static bool EveryoneHasPushed()
        {
            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                if (playa.PlayerObject.active && playa.PlayerObject.isOut < 1 && !playa.PlayerObject.pushed)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The round winner gets one gold; a human's time may be a new record, which is saved.
        /// </summary>
        void AwardGold()
        {
            if (roundWinner == null)
                return;

            Gold(roundWinner.positionNr)++;
            if (!roundWinner.npc && roundWinner.gamerIdentity != null)
            {
                GlobalProperties.checkRecord(roundWinner.reactionTime, roundWinner.gamerIdentity.Gamertag);
                if (GlobalProperties.newRecord)
                    GlobalSave.SaveRecord();
            }
        }

        /// <summary>
        /// Once a seat has five gold, every seat gets its place by gold, 1 for the most, and true
        /// is returned.
        /// </summary>
        static bool SetGameOverPositions()
        {
            bool someoneWon = false;
            for (int seat = 1; seat <= 4; seat++)
                someoneWon |= Gold(seat) >= goldToWin;
            if (!someoneWon)
                return false;

            for (int seat = 1; seat <= 4; seat++)
            {
                int position = 1;
                for (int other = 1; other <= 4; other++)
                {
                    if (Gold(other) > Gold(seat))
                        position++;
                }
                GOPosition(seat) = position;
            }
            return true;
        }

        #region Network

        /// <summary>
        /// Each local gamer sends whether it is pushing: one bool.
        /// </summary>
        void SendPresses(NetworkSession networkSession)
        {
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                packetWriter.Write(UserInput.isAnyButtonDown(gamer.SignedInGamer.PlayerIndex));
                gamer.SendData(packetWriter, SendDataOptions.InOrder);
            }
        }

        /// <summary>
        /// The host sends the game and scene state, the prize, each seat's gold and game-over
        /// position, and the bots' pushes.
        /// </summary>
        void SendState(NetworkSession networkSession)
        {
            packetWriter.Write(GameManager.GetGameStateINT());
            packetWriter.Write(GameManager.GetSceneStateINT());
            packetWriter.Write(GlobalProperties.trollOrGold);
            for (int seat = 1; seat <= 4; seat++)
                packetWriter.Write(Gold(seat));
            for (int seat = 1; seat <= 4; seat++)
                packetWriter.Write(GOPosition(seat));
            for (int seat = 1; seat <= 4; seat++)
                packetWriter.Write(BotPushed(seat));
            networkSession.LocalGamers[0].SendData(packetWriter, SendDataOptions.InOrder);
        }

        /// <summary>
        /// A one-byte packet is a press, put into the sender's player; anything longer is the
        /// host's state, which the other machines apply.
        /// </summary>
        void ReceivePackets(NetworkSession networkSession)
        {
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                while (gamer.IsDataAvailable)
                {
                    NetworkGamer sender;
                    gamer.ReceiveData(packetReader, out sender);
                    if (packetReader.Length == 1)
                    {
                        PlayerData playerData = sender.Tag as PlayerData;
                        PlayerObjectInput input = new PlayerObjectInput();
                        input.pushed = packetReader.ReadBoolean();
                        if (playerData != null)
                            playerData.PlayerObject.PlayerObjectInput = input;
                    }
                    else if (!networkSession.IsHost)
                        ApplyState();
                }
            }
        }

        void ApplyState()
        {
            int gameState = packetReader.ReadInt32();
            int sceneState = packetReader.ReadInt32();
            GlobalProperties.trollOrGold = packetReader.ReadInt32();
            for (int seat = 1; seat <= 4; seat++)
                Gold(seat) = packetReader.ReadInt32();
            for (int seat = 1; seat <= 4; seat++)
                GOPosition(seat) = packetReader.ReadInt32();
            for (int seat = 1; seat <= 4; seat++)
                BotPushed(seat) = packetReader.ReadBoolean();

            GameManager.SetGameStateINT(gameState);
            if (sceneState != GameManager.GetSceneStateINT())
            {
                GameManager.SetSceneStateINT(sceneState);
                EnterScene(GameManager.sceneState);
            }
        }

        #endregion

        #region Seat fields

        /// <summary>
        /// The one of four per-seat fields that belongs to the seat.
        /// </summary>
        static ref T SeatField<T>(int seat, ref T seat1, ref T seat2, ref T seat3, ref T seat4)
        {
            switch (seat)
            {
                case 1: return ref seat1;
                case 2: return ref seat2;
                case 3: return ref seat3;
                default: return ref seat4;
            }
        }

        static ref int Gold(int seat)
        {
            return ref SeatField(seat, ref GlobalProperties.player1Gold, ref GlobalProperties.player2Gold, ref GlobalProperties.player3Gold, ref GlobalProperties.player4Gold);
        }

        static ref int GOPosition(int seat)
        {
            return ref SeatField(seat, ref GlobalProperties.player1GOPosition, ref GlobalProperties.player2GOPosition, ref GlobalProperties.player3GOPosition, ref GlobalProperties.player4GOPosition);
        }

        static ref bool BotPushed(int seat)
        {
            return ref SeatField(seat, ref GlobalProperties.bot1Pushed, ref GlobalProperties.bot2Pushed, ref GlobalProperties.bot3Pushed, ref GlobalProperties.bot4Pushed);
        }

        static ref int BotDelay(int seat)
        {
            return ref SeatField(seat, ref GlobalProperties.bot1DelayToPush, ref GlobalProperties.bot2DelayToPush, ref GlobalProperties.bot3DelayToPush, ref GlobalProperties.bot4DelayToPush);
        }

        #endregion

        /// <summary>
        /// Draws every player and, while a game runs, the UI.
        /// </summary>
        public void Draw(float elapsed, SpriteBatch spriteBatch)
        {
            foreach (PlayerData playa in GlobalProperties.playerList)
                playa.PlayerObject.Draw(elapsed, spriteBatch);

            if (GameManager.gameState == GameManager.GameState.GameRunning)
                UserInterface.Draw(spriteBatch);
        }
    }
}
