/*
 * Runs the game loop. The constructor asks for a full-screen back buffer at the desktop resolution
 * and registers the loading, message and gamer-services components. Initialize builds the fading
 * sprites and captures the viewport, then hands off to LoadContent, which sets up the static
 * managers, the camera and four players that all start as bots. Each Update advances the trial
 * timer, saving, world, input, screens, camera, fading sprites and 3D objects, then shows or hides
 * the UI by game state. Draw sends everything through one sprite batch, and the components draw
 * after it ends.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using SpriteSheetRuntime;
using EasyStorage;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class PawnGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and opened once per Draw; drawText writes through it, so it must
        /// only run between that Begin and End.
        /// </summary>
        SpriteBatch spriteBatch;

        /// <summary>
        /// Text that drawText prints while showFPS is set.
        /// </summary>
        string strFps = "  ";
        int frames = 0;

        int drawCount;
        /// <summary>
        /// Refreshed every Update from the preferred back-buffer size.
        /// </summary>
        int screenHeight;
        int screenWidth;
        /// <summary>
        /// Set to height / 7 and width / 10 with integer division; a 1920x1080 buffer gives 154 and
        /// 192.
        /// </summary>
        int heightSplit;
        int widthSplit;
        int timeBeforeLoadingStarts;
        bool debugOn;
        /// <summary>
        /// Set true in Initialize and checked by drawText.
        /// </summary>
        bool showFPS;
        bool loadedHighScore;
        /// <summary>
        /// Adds the elapsed milliseconds of each Update.
        /// </summary>
        float smallDelayTimer;
        float time;
        /// <summary>
        /// Milliseconds counted only while Guide.IsTrialMode is true.
        /// </summary>
        float trialTimer;
        SpriteSheet uISheet;
        Matrix world;
        Matrix view;
        /// <summary>
        /// Passed to Camera.Initialize in LoadContent.
        /// </summary>
        Viewport viewPort;
        SpriteFont newFont;
        Random randomTime;
        TimeSpan fpsTime;
        SpriteObject whiteScreenFade;
        LoadingScreenHelper loadingScreenHelper;

        /// <summary>
        /// Loaded once in LoadContent so that later loads of the same names are served from the
        /// ContentManager's cache.
        /// </summary>
        private static readonly string[] preloadAssets = new string[] { "gradient", "cat", "chat_ready", "chat_able", "chat_talking", "chat_mute" };

        public  Vector3  levelColor = new Vector3(0.3f);
        public Vector3 position = new Vector3(32.5f, 0f, 1);
        /// <summary>
        /// Degrees, so 135; Update converts it to radians for the Y rotation of world.
        /// </summary>
        float rotate = 90 + 45;
        public Vector3 avatar1Position = new Vector3(0, 0.6f, 6);
        public Vector3 avatar2Position = new Vector3(0, 0.6f, 3);
        public Vector3 planePosition = new Vector3(5, -0.05f, 125);
        public Vector3 levelPosition = new Vector3(0, 0, 0);
        public Vector3 cameraLook = new Vector3(0, 0, 0);

        float scale = 1.0f;
        /// <summary>
        /// Set to back-buffer width / 1920 in Initialize, so 1920 gives 1.0 and 1280 gives about
        /// 0.667; drawText multiplies its text scale by it.
        /// </summary>
        float globalScale = 1.0f;
        Matrix worldTranslation = Matrix.Identity;
        Matrix worldRotation = Matrix.Identity;

        private DepthStencilState depthState;

        //BlendState
        BlendState myBlendState = new BlendState();

        /// <summary>
        /// Update calls Update on each of these sprites only while its active flag is set.
        /// </summary>
        List<SpriteObject> fadingList = new List<SpriteObject>();



        public PawnGame()
        {
            // Update runs on a fixed step, so the millisecond counters grow by the same amount
            // each frame.
            IsFixedTimeStep = true;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            loadingScreenHelper = new LoadingScreenHelper(this);
            // Registered components are updated by base.Update and drawn by base.Draw.
            Components.Add(loadingScreenHelper);

            Components.Add(new MessageDisplayComponent(this));

            Components.Add(new GamerServicesComponent(this));

            // InviteAccepted is a static event; the handler passes the arguments on to
            // NetworkSessionComponent.
            NetworkSession.InviteAccepted += delegate(object sender, InviteAcceptedEventArgs e) { NetworkSessionComponent.InviteAccepted(e); };
            
            // The camera looks from position toward cameraLook, with Y as up.
            view = Matrix.CreateLookAt(position, cameraLook, Vector3.Up);

            scale = 1;
            world *= Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);

            
            // The back buffer matches the desktop's current display mode, and the game runs full
            // screen.
            graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;

            graphics.IsFullScreen = true;
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            showFPS = true;
            debugOn = false;
		
            // Uses the preferred width set in the constructor, not the viewport.
            globalScale = (graphics.PreferredBackBufferWidth / 1920f);
            
            randomTime = new Random();

            // Only whiteScreenFade is kept in a field; the other six sprites can be reached only
            // through fadingList.
            whiteScreenFade = new SpriteObject();
            SpriteObject fadeBorder = new SpriteObject();
            SpriteObject textBackground = new SpriteObject();
            SpriteObject avatarBackground = new SpriteObject();
            SpriteObject avatarFade = new SpriteObject();
            SpriteObject bonusWinText = new SpriteObject();
            SpriteObject MenuIntroBackground = new SpriteObject();

            fadingList.Add(whiteScreenFade);
            fadingList.Add(fadeBorder);
            fadingList.Add(textBackground);
            fadingList.Add(avatarBackground);
            fadingList.Add(avatarFade);
            fadingList.Add(bonusWinText);
            fadingList.Add(MenuIntroBackground);
         

            // This must be captured before base.Initialize, because base.Initialize calls
            // LoadContent, which passes viewPort to Camera.Initialize.
            viewPort = graphics.GraphicsDevice.Viewport;

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            UserInput.Initialize();

            //Preload Assets
            foreach (string asset in preloadAssets)
            {
                Content.Load<object>(asset);
            }


            // Update rebuilds world every frame from scale, rotate and position.
            world = Matrix.Identity;

            LoadStuff.initialize(Content);

            // The screen size is passed both as a Vector2 and as separate width and height, all
            // taken from the preferred back-buffer size.
            GlobalProperties.Initialize(new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, this.Content, this);
            GlobalProperties.setGameObject(this);

            Menu.Initialize(Content);

            UserInterface.Initialize(Content);
            EffectManager.Initialize(Content);
            Audio.Initialize(Content);

            GameManager.Initialize(this);
            ScreenControl.Initialize(Content);
            WorldManager.Initialize(Content);

            // debugOn is false at this point, because Initialize sets it before LoadContent runs.
            Camera.Initialize(this, new Vector3(1, 1, 1), Vector3.Zero, Vector3.Up, false, debugOn, viewPort);


            Camera.setCameraStartPosition(0, 0, 0);  
            Camera.cameraPositionChange = new Vector3(-2, -3, 46.5f);
            Camera.cameraTarget = new Vector3(0, -2.2f, -12.2f);



            Audio.PlayMusic("menuSong");



            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Object3dManager.Initialize(Content);

            //BlendState
            myBlendState.ColorSourceBlend = Blend.SourceAlpha;
            myBlendState.ColorDestinationBlend = Blend.One;
            myBlendState.ColorBlendFunction = BlendFunction.ReverseSubtract;
            myBlendState.AlphaSourceBlend = Blend.SourceAlpha;
            myBlendState.AlphaDestinationBlend = Blend.One;
            myBlendState.AlphaBlendFunction = BlendFunction.ReverseSubtract;

            myBlendState = BlendState.Opaque;
            // Blending starts out opaque, and drawModels switches the device to alpha blending
            // after each model pass.
            GraphicsDevice.BlendState = myBlendState;
          


            newFont = Content.Load<SpriteFont>("Fonts/AJ");

            uISheet = Content.Load<SpriteSheet>("ui\\uISheet1");



            //Add all players
            GlobalProperties.playerList.Add(new PlayerData(null, Content, false, 1));
			// The four players are numbered 1 to 4 and are made into bots straight away; the
			// screens' sign-out handler makes the same initiateBot call when a gamer leaves.
			GlobalProperties.playerList.Add(new PlayerData(null, Content, false, 2));
			GlobalProperties.playerList.Add(new PlayerData(null, Content, false, 3));
			GlobalProperties.playerList.Add(new PlayerData(null, Content, false, 4));


			GlobalProperties.playerList[0].PlayerObject.initiateBot();
			GlobalProperties.playerList[1].PlayerObject.initiateBot();
			GlobalProperties.playerList[2].PlayerObject.initiateBot();
			GlobalProperties.playerList[3].PlayerObject.initiateBot();
			
			
			//Add the four seat in the game
			GlobalProperties.seatList.Add(new Seat(1));
            // The seats are numbered 1 to 4, matching the players.
            GlobalProperties.seatList.Add(new Seat(2));
            GlobalProperties.seatList.Add(new Seat(3));
            GlobalProperties.seatList.Add(new Seat(4));
        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            #region trialTimer
            if (Guide.IsTrialMode)
                trialTimer += gameTime.ElapsedGameTime.Milliseconds;

            // 300000 ms is five minutes. ElapsedGameTime.Milliseconds drops the fractional part,
            // so a 16.67 ms frame adds 16, and the limit is passed after 18750 frames. The timer
            // is never reset here, so once over the limit the flag is set again every frame.
            if (trialTimer > 300000) //5 minutes
            {
                GlobalProperties.trialTimeUp = true;
            }
            // Both checks run every frame, so when the game is no longer in trial mode, a flag set
            // just above is cleared again in the same frame.
            if (GlobalProperties.trialTimeUp && !Guide.IsTrialMode)
                GlobalProperties.trialTimeUp = false;
            #endregion
            GlobalSave.StartLoading();
            GlobalSave.Update(gameTime);

            GlobalProperties.setGameObject(this);
            WorldManager.Update(gameTime);
            UserInput.Update(gameTime);
            ScreenControl.Update(gameTime);

                smallDelayTimer += gameTime.ElapsedGameTime.Milliseconds;
                //Update shake if there is any
                GlobalProperties.UpdateVibration(gameTime);
                Camera.Update(gameTime);

                // This holds whole milliseconds only, so a 16.67 ms frame stores 16.
                GlobalProperties.gameTimeMilliseconds = gameTime.ElapsedGameTime.Milliseconds;


                //Update and check for faded out object
                foreach (SpriteObject so in fadingList)
                {
                    if (so.active)
                    {
                        so.Update();
                    }
                }

            Object3dManager.Update(gameTime);
            Menu.Update(gameTime, "messagebackground");
            Menu.Update(gameTime, "highscore");
            Menu.Update(gameTime, "aButton");
            Menu.Update(gameTime, "bButton");
            Menu.Update(gameTime, "pawnLogo");

            screenWidth = graphics.PreferredBackBufferWidth;
            screenHeight = graphics.PreferredBackBufferHeight;

            widthSplit = screenWidth / 10;
            heightSplit = screenHeight / 7;

            // With XNA's row-vector matrices the left-most factor applies first: scale, then
            // rotation about Y (rotate is in degrees), then translation to position.
            world = Matrix.Identity * Matrix.CreateScale(scale) * Matrix.CreateRotationY(MathHelper.ToRadians(rotate)) *  Matrix.CreateTranslation(position);

            Audio.Update(gameTime);
            EffectManager.Update(gameTime);

            // In Menu the pot, gold bars and troll are switched off, lobby sprites update only
            // while in the lobby, and the UI is hidden every frame. Clearing showUI here lets
            // GameRunning call ShowUI exactly once each time play begins.
            switch (GameManager.gameState)
            {
                case GameManager.GameState.Menu:
                    Object3dManager.potObject.active = false;
                    Object3dManager.ActivateGoldBars(false);
            		Object3dManager.trollObject.active = false;
            		
		            if(GlobalProperties.lobby)
                    	UserInterface.UpdateLobbySprites(gameTime);

                    UserInterface.HideUI();

                    GlobalProperties.showUI = false;
                    break;
                case GameManager.GameState.GameRunning:
                    if(!GlobalProperties.showUI)
                    {
                        UserInterface.ShowUI();
                        GlobalProperties.showUI = true;
                    }

                    UserInterface.Update(gameTime);
                    break;
            }

            // Updates the registered components after all the game logic above.
            base.Update(gameTime);
        }
        

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.LightBlue);
            
            drawCount++;

            // Everything up to End goes through this one batch, so later calls draw over earlier
            // ones and ScreenControl's screens end up on top.
            spriteBatch.Begin();
			
			WorldManager.Draw(gameTime, spriteBatch);
            EffectManager.Draw(spriteBatch);

            switch (GameManager.gameState)
            {
            
                case GameManager.GameState.Menu:
           
                    // Lobby sprites are drawn only once they are ready, and never in
                    // single-player.
                    if (GlobalProperties.lobbySpritesOk && !GlobalProperties.singlePlayer)
                        UserInterface.DrawLobbySprites(spriteBatch);
                    break;

              case GameManager.GameState.GameRunning:
  
                    break;
            }
          
            drawModels(spriteBatch);
            drawSprites(gameTime);
            drawText();
		ScreenControl.Draw(gameTime, spriteBatch);

          spriteBatch.End();
		
            // Draws the components after the batch has ended.
            base.Draw(gameTime);
        }


        /// <summary>
        /// Draw Text
        /// </summary>
        public void  drawText()
        {
            if ( showFPS)
            {
                // The black copy sits 5 pixels below the white one, which gives a shadow. The x
                // position is width - width / 5, for example 1920 - 384 = 1536.
                spriteBatch.DrawString(newFont, strFps, new Vector2(graphics.PreferredBackBufferWidth - (graphics.PreferredBackBufferWidth / 5), 50), Color.Black, 0, new Vector2(0, 0), globalScale * GlobalProperties.getSize(), SpriteEffects.None, 0);
                spriteBatch.DrawString(newFont, strFps, new Vector2(graphics.PreferredBackBufferWidth - (graphics.PreferredBackBufferWidth / 5), 45), Color.White, 0, new Vector2(0, 0), globalScale * GlobalProperties.getSize(), SpriteEffects.None, 0);
            }
        }
        public void drawSprites(GameTime gameTime)
        {
            // Records the total game time in seconds each Draw.
            time = (float)gameTime.TotalGameTime.TotalSeconds;
        }
        public void drawAvatars()
        {
        }
        public void drawModels(SpriteBatch spriteBatch)
        {
            // Depth testing is turned on for the models. Afterwards the device is left on alpha
            // blending for whatever draws next.
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;



            Object3dManager.Draw(spriteBatch);

            GraphicsDevice.BlendState = BlendState.AlphaBlend;

        }
    }
}
