/*
 * Draws the in-game name plates and the lobby's seat list from static arrays rebuilt from
 * GlobalProperties.playerList. Update fills each seat's name, gold and out flag and the winner's
 * time line, and Draw only reads them; UpdateLobbySprites and DrawLobbySprites are the same pair
 * for the lobby. Every array is indexed by a player's positionNr minus one. Initialize has to run
 * first, since both draw methods use the loaded sheet, frame and chat icon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// The in-game HUD, a name plate for each seat with its gold and the round winner's time, and
    /// the lobby's seat list.
    /// </summary>
    static class UserInterface
    {
        static SpriteSheet uISheet;
        static int playerFrame;
        static Texture2D chatReady;
        /// <summary>
        /// Set by ShowUI and HideUI; it gates only Draw, not Update or the lobby methods.
        /// </summary>
        static bool uIShown;

        /// <summary>
        /// A null entry in seatNames means no player has filled that seat yet, and Draw skips it.
        /// </summary>
        static string[] seatNames = new string[4];
        static string[] seatGold = new string[4];
        static bool[] seatOut = new bool[4];
        static string winnerTime;

        static string[] lobbyNames = new string[4];
        static bool[] lobbyGamer = new bool[4];

        public static void Initialize(ContentManager content)
        {
            uISheet = content.Load<SpriteSheet>("ui/uISheet1");
            playerFrame = uISheet.GetIndex("playerFrame");
            chatReady = content.Load<Texture2D>("chat_ready");
        }

        public static void ShowUI()
        {
            uIShown = true;
        }

        public static void HideUI()
        {
            uIShown = false;
        }

        static string seatName(PlayerObject player)
        {
            // A bot or a player without a signed-in identity is labelled with Resources.Bot
            // instead of a tag.
            if (player.npc || player.gamerIdentity == null)
                return Resources.Bot;
            return GlobalProperties.getGamerTag(player.gamerIdentity.Gamertag);
        }

        /// <summary>
        /// Builds each seat's texts for Draw.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                PlayerObject player = playa.PlayerObject;
                // positionNr runs from 1 to 4, so seat 1 lands in index 0; any other value throws
                // on the array write.
                int i = player.positionNr - 1;
                seatNames[i] = seatName(player);
                seatGold[i] = "Gold: " + player.goldAmount;
                seatOut[i] = player.isOut > 0;
            }

            PlayerObject winner = WorldManager.world.roundWinner;
            // The time line shows only while the winner is being checked; a reactionTime of 245
            // becomes the text 0.245 after the name.
            if (GameManager.sceneState == GameManager.SceneState.CheckingForWinner && winner != null)
                winnerTime = seatName(winner) + "  0." + winner.reactionTime;
            else
                winnerTime = null;
        }

        static Vector2 seatPosition(int seat, float heightPercentage)
        {
            // Seats sit at the centres of four equal columns: seat 0 at 12.5 percent of the width,
            // seat 2 at 12.5 + 50 = 62.5 percent.
            return new Vector2(GlobalProperties.getOneWidhtPercentage(12.5f + 25f * seat), GlobalProperties.getOneHeightPercentage(heightPercentage));
        }

        /// <summary>
        /// Drawn by World while a game runs; a seat that is out is marked in red.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            if (!uIShown)
                return;

            SpriteFont font = GlobalProperties.nameFont;
            float size = GlobalProperties.getSize();
            Rectangle source = uISheet.SourceRectangle(playerFrame);
            for (int i = 0; i < 4; i++)
            {
                if (seatNames[i] == null)
                    continue;
                Vector2 position = seatPosition(i, 88);
                Color color = seatOut[i] ? Color.Red : Color.White;
                // The origin is the frame's centre, so the plate is centred on the seat position
                // and scaled about it.
                spriteBatch.Draw(uISheet.Texture, position, source, color, 0, new Vector2(source.Width / 2, source.Height / 2), size, SpriteEffects.None, 0);
                // With the origin at a full line height the name sits just above the position,
                // while the gold below uses origin 0; both are centred by half their measured
                // width.
                spriteBatch.DrawString(font, seatNames[i], position, color, 0, new Vector2(font.MeasureString(seatNames[i]).X / 2, font.LineSpacing), size, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, seatGold[i], position, Color.Gold, 0, new Vector2(font.MeasureString(seatGold[i]).X / 2, 0), size, SpriteEffects.None, 0);
            }

            if (winnerTime != null)
                spriteBatch.DrawString(GlobalProperties.lessThickFont, winnerTime, new Vector2(GlobalProperties.getScreenWidthCenter(), GlobalProperties.getOneHeightPercentage(20)), Color.Gold, 0, new Vector2(GlobalProperties.lessThickFont.MeasureString(winnerTime).X / 2, 0), size, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Builds the lobby's seat list: each gamer's tag, or on a bot's seat the hint that select
        /// joins.
        /// </summary>
        public static void UpdateLobbySprites(GameTime gameTime)
        {
            foreach (PlayerData playa in GlobalProperties.playerList)
            {
                PlayerObject player = playa.PlayerObject;
                int i = player.positionNr - 1;
                lobbyGamer[i] = !player.npc && player.gamerIdentity != null;
                lobbyNames[i] = lobbyGamer[i] ? player.gamerIdentity.Gamertag : Resources.PressToJoin;
            }
            // Set after every seat present in playerList is written, so readers of the flag find
            // those texts filled.
            GlobalProperties.lobbySpritesOk = true;
        }

        /// <summary>
        /// Draws nothing once the lobby is left, though the sprites stay built.
        /// </summary>
        public static void DrawLobbySprites(SpriteBatch spriteBatch)
        {
            if (!GlobalProperties.lobby)
                return;
            SpriteFont font = GlobalProperties.nameFont;
            float size = GlobalProperties.getSize();
            for (int i = 0; i < 4; i++)
            {
                Vector2 position = seatPosition(i, 10);
                Color color = lobbyGamer[i] ? Color.White : Color.Gray;
                spriteBatch.DrawString(font, lobbyNames[i], position, color, 0, new Vector2(font.MeasureString(lobbyNames[i]).X / 2, 0), size, SpriteEffects.None, 0);
                // The chat icon stands left of the tag, as high as a line of text.
                float iconScale = size * font.LineSpacing / chatReady.Height;
                if (lobbyGamer[i])
                    spriteBatch.Draw(chatReady, position - new Vector2(font.MeasureString(lobbyNames[i]).X / 2 * size + chatReady.Width * iconScale + 10, 0), null, Color.White, 0, Vector2.Zero, iconScale, SpriteEffects.None, 0);
            }
        }
    }
}
