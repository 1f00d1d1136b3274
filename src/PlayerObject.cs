/*
 * Drives one seat's avatar in a round-based grab game. Each seat holds either a signed-in gamer,
 * whose avatar description is fetched asynchronously, or a bot with a random avatar, plus a table
 * of animation clips loaded from content. Update runs a per-frame state machine keyed on
 * GameManager.sceneState: it copies gold, game-over rank and bot press state from GlobalProperties
 * by seat number, reads button presses and picks the clip to play. Draw repositions the avatar
 * once a seat is joined, advances the animation itself while Update has not run, and renders the
 * current clip. initiateGamer, initiateBot, removeBot, Die and newGameResetAtt switch a seat
 * between occupants or clear the round flags that Update reads on the next frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Seat state lives in public fields that other game code reads and writes directly; the round
    /// flags below form a small state machine that is explained at each use in Update.
    /// </summary>
    public class PlayerObject : GameplayObject
    {
        /// <summary>
        /// Fields.
        /// </summary>

        // First of the four preset animations loaded at the start of the list.
        private const int FirstPresetAnimation = 25;

        /// <summary>
        /// Clip table indexed by the integer value of AnimationType. PlayAnimation, Update and Draw
        /// all index it with (int)animationCurrent, so each enum value used must fall inside the
        /// array and its slot must be filled.
        /// </summary>
        private IAvatarAnimation[] avatarAnimationList;

        // Current animation.
        AnimationType animationCurrent;

        // Speed of the current animation.
        private TimeSpan animationSpeed;

        //Whether to play the animation as a loop or not.
        public bool animationLooping = false;

        /// <summary>
        /// Scratch holder for the content load in progress; each load overwrites it, and the clip
        /// player is built from its fields right after.
        /// </summary>
        CustomAvatarAnimation.CustomAvatarAnimationData animationData;

        public BoundingBox boundingBox;

        public KeyboardState keyboardState;
        public KeyboardState oldKeyboardState;

        public GamePadState gamePadState;
        public GamePadState oldGamePadState;

        /// <summary>
        /// Controller that UserInput.isAnyButtonDown and GlobalProperties.VibrateController use for
        /// this seat; the two-argument initiateGamer sets it.
        /// </summary>
        public PlayerIndex customPlayerIndex;

        public float leftStickX;
        public float leftStickY;

        public float rightStickX;
        public float rightStickY;

        public bool idleAnimationStarted = false;

        public Gamer gamerIdentity;

        public int delayToPush = 0; //dela so efter ko avataren zivne, se ne zacne alert animacija

        public int goldAmount = 0; //kolko goldov player ma

        public int positionNr;
        public Vector3 avatarPosition = new Vector3(0,0.60f,6);
		//			  X, Y, Z;
        public int gameOverPosition; //pozicija za game over screen; kateri je prvi kateri je drugi itd
        public int winnerPosition; //pozicija zmagovalca
        public bool positioned = false; //ali je ze pozicioniran
        public bool containsPlayer = false;
        /// <summary>
        /// Scale used by Update: 0 means the seat can press, an early press sets 1, and grabbing
        /// when trollOrGold is 1 or 2 sets 2. Each NewRound that follows a round with isOut above
        /// zero takes one off, so 1 clears after one round and 2 keeps the seat out for one further
        /// round.
        /// </summary>
        public int isOut = 0; //ali je player out
        /// <summary>
        /// Set once the NewRound clip has been chosen, so that clip is not restarted every frame;
        /// resetRound, an early press or a grab clears it so the next NewRound picks a clip again.
        /// </summary>
        public bool newRoundBool = false;
        public bool hasBeenRepositioned;
        /// <summary>
        /// Controller number 1 to 4, written by setCurrentCustomPlayerIndex and read by
        /// ComparePlayerIndex; bots get 0, which matches no PlayerIndex.
        /// </summary>
        public int theCurrentControllerIndex;
        public bool npc = false; //ali je player bot
        public bool pushed = false; //ali je player pritisnu gumb
        public bool winner = false; //ali je player zmagovalec
        /// <summary>
        /// Every Update sets it and Die clears it; while it is false, Draw advances the animation
        /// itself.
        /// </summary>
        public bool updating = false; //ze itak vemo
        public bool wonGold = false; //pobral je gold
        public string playerName = " ";

        /// <summary>
        /// Set during WhaitingForPrize and ShowingPrize whenever isOut is above zero, and consumed
        /// by the next NewRound, which subtracts one from isOut once and clears the flag.
        /// </summary>
        public bool decreaseOut = false;

        public bool joinedGame = false;

        //status
        public bool setWinAnimaiton = false;

        /// <summary>
        /// Set at the end of ShowingPrize and during gameOver; the next NewRound uses it to clear
        /// newRoundBool so a new ready clip is chosen.
        /// </summary>
        public bool resetRound = false;
        /// <summary>
        /// Stays false until the first NewRound of a game, which clears isOut and sets it; Die and
        /// newGameResetAtt set it back to false.
        /// </summary>
        public bool newGame = false;
        /// <summary>
        /// Latched from playerObjectInput.pushed in live multiplayer, so a press seen in one frame
        /// survives until WhaitingForPrize or ShowingPrize acts on it; cleared at NewRound.
        /// </summary>
        public bool networkplayerPushed = false;

        //model
        public float scale = 1f;

        /// <summary>
        /// Passed straight to Matrix.CreateRotationY, which takes radians.
        /// </summary>
        public float rotate = 135;
        /// <summary>
        /// Null until an avatar exists; Update, Draw and the constructor check it before use.
        /// </summary>
        private AvatarRenderer avatarRend;

        private AvatarDescription avatarInfo;

        /// <summary>
        /// Rebuilt on each Update and Draw from scale, rotate and avatarPosition. The renderer is
        /// handed the matrix before the rebuild, so it draws with the one from the previous call.
        /// </summary>
        private Matrix world;

        public bool ready = false;
        /// <summary>
        /// Copy of prizeTime taken when this seat's grab wins gold; reset to 0 each NewRound.
        /// </summary>
        public float reactionTime = 0f;

        public float prizeTime = 0f;	// used to determine how fast players reacted

        /// <summary>
        /// Per-frame input supplied from outside; Update reads only its pushed flag, and only in
        /// live multiplayer.
        /// </summary>
        public PlayerObjectInput PlayerObjectInput
        {
            get { return playerObjectInput; }
            set { playerObjectInput = value; }
        }

        PlayerObjectInput playerObjectInput;

        /// <summary>
        /// Setup stuff
        /// </summary>
        /// <param name="gamer"></param>
        public PlayerObject(Gamer gamer, ContentManager content, bool bot, int seatNumber)
        {
            goldAmount = 0;
            playerName = " ";

            scale = 1f;
            rotate = 135;

            avatarPosition = new Vector3( 0f, 0.60f, 6f);
            //					  X, Y, Z;

            positionNr = seatNumber;

            //assign player gamerIdentity or create a random person; random for non-live games;
            if (gamer != null)
            {
                gamerIdentity = gamer;

                //load avatarInformation (only for human players)
                LoadAvatar(gamer);
            }
            else
            {
                //this means the player is a npc only assign avatar animation
                //but not an avatarRenderer (useless, takes resource, can assign later if player becomes p/i)
                if (bot) npc = true;

                //players that are InActive don't need to have Avatars 
                active = false;
                // A null gamer always gets a random avatar, bot or not, and the seat is marked
                // inactive so Initialize gives it empty input.
                LoadRandomAvatar();
            }

            //test if for some reason, we didn't get a ContentManager.
            if (content == null)
            {
                // The null check comes after the avatar work, so a gamer's asynchronous avatar
                // request has already started when this throws.
                throw new ArgumentNullException("content");
            }

            //spawn all possibles animations
            avatarAnimationList = new IAvatarAnimation[17];  //total animations that can be played
            // Slots 0 to 3 hold four consecutive built-in presets starting at
            // FirstPresetAnimation; with the constant at 25 they are preset values 25, 26, 27 and
            // 28.
            for (int i = 0; i < 4; i++)
            {
                avatarAnimationList[i] = new AvatarAnimation((AvatarAnimationPreset)(FirstPresetAnimation + i));
            }

            //zacetna
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/ready1");
            // Slots 4 to 16 hold custom clips in a fixed order: ready1 to ready4 in 4 to 7, idle1
            // to idle4 in 8 to 11, then grab, win, trapped, lose and nograb in 12 to 16. That
            // order must match the AnimationType values passed to PlayAnimation.
            avatarAnimationList[4] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //zacetna
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/ready2");
            avatarAnimationList[5] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //zacetna
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/ready3");
            avatarAnimationList[6] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //zacetna
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/ready4");
            avatarAnimationList[7] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle1");
            avatarAnimationList[8] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle2");
            avatarAnimationList[9] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle3");
            avatarAnimationList[10] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle4");
            avatarAnimationList[11] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);


            //ob pritisku gumba = Grab
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/grab");
            avatarAnimationList[12] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //win animation ko zmaga igo
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/win");
            avatarAnimationList[13] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //trapped animation
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/trapped");
            avatarAnimationList[14] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //loose animation
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/lose");
            avatarAnimationList[15] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //pushed aimation on early attack
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/nograb");
            avatarAnimationList[16] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            // assign game perspective stuff to renderer
            if (avatarRend != null)
            {
               // This runs only if a renderer already exists, as it does after the synchronous
               // LoadRandomAvatar. A gamer's renderer comes from the asynchronous callback and
               // gets its camera there and in Update.
               avatarRend.World = world;
               avatarRend.View = Camera.view;
               avatarRend.Projection = Camera.projection;
            }
        }

        public override void Initialize()
        {
            if (!active)
            {
                // Inactive seats start from PlayerObjectInput.Empty, so Update has input to read
                // before anything else assigns it.
                playerObjectInput = PlayerObjectInput.Empty;
            }
            base.Initialize();
        }

        /// <summary>
        /// Runs once per frame. It copies seat data from GlobalProperties, advances the scene-state
        /// machine that decides presses, outs and clips, rebuilds the world matrix, then advances
        /// the current clip by a fixed step.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            updating = true;

            //update animations
            {
                // In live multiplayer the press comes from network input and stays latched until a
                // scene state consumes it.
                if (GlobalProperties.liveMultiplayer)
                    if (playerObjectInput.pushed)
                        networkplayerPushed = true;

                //player position specific stuff
                if (positionNr == 1)
                {
                    // Seats 1 to 4 each read their own GlobalProperties slots, and bots also take
                    // their press state from there because they read no controller. A seat number
                    // outside 1 to 4 leaves these fields unchanged.
                    goldAmount = GlobalProperties.player1Gold;
                    gameOverPosition = GlobalProperties.player1GOPosition;
                    if (npc)
                    {
                        delayToPush = GlobalProperties.bot1DelayToPush;
                        pushed = GlobalProperties.bot1Pushed;
                    }
                    else
                    {
                    }
                }
                else if (positionNr == 2)
                {
                    goldAmount = GlobalProperties.player2Gold;
                    if (npc)
                    {
                        delayToPush = GlobalProperties.bot2DelayToPush;
                        pushed = GlobalProperties.bot2Pushed;
                    }
                    else
                    {
                    }
                    gameOverPosition = GlobalProperties.player2GOPosition;
                }
                else if (positionNr == 3)
                {
                    goldAmount = GlobalProperties.player3Gold;
                    if (npc)
                    {
                        delayToPush = GlobalProperties.bot3DelayToPush;
                        pushed = GlobalProperties.bot3Pushed;
                    }
                    else
                    {
                    }
                    gameOverPosition = GlobalProperties.player3GOPosition;
                }
                else if (positionNr == 4)
                {
                    goldAmount = GlobalProperties.player4Gold;
                    if (npc)
                    {
                        delayToPush = GlobalProperties.bot4DelayToPush;
                        pushed = GlobalProperties.bot4Pushed;
                    }
                    else
                    {
                    }
                    gameOverPosition = GlobalProperties.player4GOPosition;
                }

                // Scene states not listed here leave the round flags alone, but the matrix and
                // clip updates below still run.
                switch (GameManager.sceneState)
                {
                    case GameManager.SceneState.NewRound:
                        {
                            // NewRound runs every frame while the scene stays there; the flags
                            // below make each one-time step happen only on the first frame.
                            prizeTime = 0f;
                            reactionTime = 0f;

                            // The first NewRound of a game clears any out state carried over.
                            if (!newGame)
                            {
                                isOut = 0;
                                newGame = true;
                            }

                            if (resetRound)
                            {
                                newRoundBool = false;
                                resetRound = false;
                            }

                            wonGold = false;
                            networkplayerPushed = false;

                            // Worked case: a grab with trollOrGold 2 sets isOut to 2. This
                            // NewRound lowers it to 1, so the seat plays Trolled and cannot press.
                            // WhaitingForPrize sets decreaseOut again, and the following NewRound
                            // lowers isOut to 0.
                            if (decreaseOut)
                            {
                                isOut--;
                                decreaseOut = false;
                            }

                            // Bots keep pushed because the per-seat block above copies it from
                            // GlobalProperties each frame.
                            if (!npc) pushed = false;

                            setWinAnimaiton = false;

                            // isOut below 1 means the seat is in, and each seat plays its own
                            // ready clip; an out seat plays Trolled instead.
                            if (!newRoundBool)
                            {
                                if (isOut < 1)
                                {
                                    if (positionNr == 1)
                                        PlayAnimation(AnimationType.Ready1);
                                    else if (positionNr == 2)
                                        PlayAnimation(AnimationType.Ready2);
                                    else if (positionNr == 3)
                                        PlayAnimation(AnimationType.Ready3);
                                    else if (positionNr == 4)
                                        PlayAnimation(AnimationType.Ready4);
                                }
                                else
                                {
                                    PlayAnimation(AnimationType.Trolled);
                                }
                                newRoundBool = true;
                            }
                        }
                        break;

                    case GameManager.SceneState.WhaitingForPrize:
                        // Bots do nothing while waiting; only a human can press too early.
                        if (npc)
                        {
                        }
                        else if ((networkplayerPushed && isOut == 0) || (UserInput.isAnyButtonDown(customPlayerIndex) && (GlobalProperties.singlePlayer || GlobalProperties.localMultiplayer) && isOut == 0))
                        {
                            // An early press puts the seat out for this round only: isOut becomes
                            // 1, and decreaseOut set below brings it back to 0 at the next
                            // NewRound.
                            isOut = 1;
                            //ignores all input until new cycle is gone through
                            pushed = true;
                            Audio.playOnce ("earlyHit");
                            // The latched network press is consumed so it cannot count again in
                            // ShowingPrize.
                            networkplayerPushed = false;
                            PlayAnimation(AnimationType.NoGrab);
                            newRoundBool = false;
                            GlobalProperties.VibrateController(customPlayerIndex);
                        }
                        if (isOut > 0)
                            decreaseOut = true;
                        break;

                    case GameManager.SceneState.ShowingPrize:
                        // prizeTime grows by GlobalProperties.gameTimeMilliseconds on each Update
                        // in this state; for example, three updates at 16 ms before a press give a
                        // reactionTime of 48.
                        prizeTime += GlobalProperties.gameTimeMilliseconds;

                        if (npc)
                        {
                            if (isOut < 1)
                            {
                                // A bot acts once, when its copied pushed flag is set; clearing
                                // newRoundBool keeps it from acting again this round.
                                if (pushed && newRoundBool)
                                {
                                    // With trollOrGold 1 or 2 a bot grabs and goes out, unless
                                    // everyoneElseIsOut reports all other seats out, in which case
                                    // it does nothing. With 3, 4 or 5 it records its reaction time
                                    // and wins gold without going out.
                                    if ((GlobalProperties.trollOrGold == 2 || GlobalProperties.trollOrGold == 1)
                                        && !GlobalProperties.everyoneElseIsOut(positionNr))
                                    {
                                        PlayAnimation(AnimationType.Grab);
                                        isOut = 2;
                                    }
                                    else if (GlobalProperties.trollOrGold == 3
                                        || GlobalProperties.trollOrGold == 4
                                        || GlobalProperties.trollOrGold == 5)
                                    {
                                        reactionTime = prizeTime;
                                        PlayAnimation(AnimationType.Grab);
                                        wonGold = true;
                                    }
                                    newRoundBool = false;
                                }
                            }
                        }
                        else
                        {
                            // A human press counts only while isOut is 0. It comes from the
                            // network latch or, in single-player or local multiplayer, from the
                            // seat's controller.
                            if ((networkplayerPushed && isOut == 0) || (UserInput.isAnyButtonDown(customPlayerIndex) && (GlobalProperties.singlePlayer || GlobalProperties.localMultiplayer) && isOut == 0))
                            {
                                // pushed makes a held button count once: the first frame grabs,
                                // and later frames only clear the latch.
                                if (!pushed)
                                {
                                    PlayAnimation(AnimationType.Grab);
                                    // Unlike a bot, a human grabbing with trollOrGold 1 or 2 goes
                                    // out even when all others are out, and the controller
                                    // vibrates.
                                    if (GlobalProperties.trollOrGold == 2 || GlobalProperties.trollOrGold == 1)
                                    {
                                        isOut = 2;
                                        GlobalProperties.VibrateController(customPlayerIndex);
                                    }
                                    else if (GlobalProperties.trollOrGold == 3
                                        || GlobalProperties.trollOrGold == 4
                                        || GlobalProperties.trollOrGold == 5)
                                    {
                                        reactionTime = prizeTime;
                                        wonGold = true;
                                    }
                                }
                                pushed = true;
                                networkplayerPushed = false;
                                newRoundBool = false;
                            }
                        }

                        if (isOut > 0)
                            decreaseOut = true;
                        // Setting resetRound here lets the next NewRound clear newRoundBool.
                        resetRound = true;
                        break;

                    case GameManager.SceneState.gameOver:
                        // setWinAnimaiton keeps the clip from restarting each frame. Rank 1 gets
                        // Win; any other rank, including 0, gets Lost.
                        if (gameOverPosition == 1 && !setWinAnimaiton) //zmagovalec
                        {
                            PlayAnimation(AnimationType.Win);
                            setWinAnimaiton = true;
                        }
                        else if (gameOverPosition != 1 && !setWinAnimaiton)
                        {
                            PlayAnimation(AnimationType.Lost);
                            setWinAnimaiton = true;
                        }
                        isOut = 0;
                        resetRound = true;
                        break;
                }

                // oldKeyboardState keeps the state read by the previous Update.
                oldKeyboardState = keyboardState;
                keyboardState = Keyboard.GetState();

                // assign game perspective stuff to renderer
                if (avatarRend != null)
                {
                    avatarRend.View = Camera.view;
                    avatarRend.Projection = Camera.projection;
                    avatarRend.World = world;
                }

                // XNA multiplies row vectors, so the avatar is scaled first, then turned about Y,
                // then moved to avatarPosition.
                world = Matrix.Identity *
                    Matrix.CreateScale(scale) *
                    Matrix.CreateRotationY(rotate) *
                    Matrix.CreateTranslation(avatarPosition);

                // Starting from the initial single space, the first Update finds the name differs
                // from the gamertag and sets it to null. The next Update sets it to the gamertag,
                // which then holds until the gamertag changes.
                if (gamerIdentity != null)
                {
                    if (playerName == null)
                        playerName = gamerIdentity.Gamertag;
                    if (gamerIdentity.Gamertag != playerName)
                        playerName = null;
                }

                // Clips move a fixed 20 ms per call rather than by elapsedTime, so 50 calls
                // advance a clip by one second.
                animationSpeed = new TimeSpan(0, 0, 0, 0, 20);
                // The negation covers only the grouped clips, which play once; Lost sits outside
                // it and, like NoGrab and the presets, loops.
                animationLooping = !(animationCurrent == AnimationType.Grab
                    || animationCurrent == AnimationType.Ready1 || animationCurrent == AnimationType.Ready2
                    || animationCurrent == AnimationType.Ready3 || animationCurrent == AnimationType.Ready4
                    || animationCurrent == AnimationType.idlePlayer1 || animationCurrent == AnimationType.idlePlayer2
                    || animationCurrent == AnimationType.idlePlayer3 || animationCurrent == AnimationType.idlePlayer4
                    || animationCurrent == AnimationType.Win || animationCurrent == AnimationType.Trolled) || animationCurrent == AnimationType.Lost;

                // play animation
                avatarAnimationList[(int)animationCurrent].Update(animationSpeed, animationLooping);


                // Only one-shot clips are checked for their end; a looping clip never reaches
                // PlayRandomIdle from here.
                if (!animationLooping)
                {
                    // when finished
                    if (avatarAnimationList[(int)animationCurrent].CurrentPosition == avatarAnimationList[(int)animationCurrent].Length)
                    {
                        // start default again
                        PlayRandomIdle();
                    }
                }
            }
            base.Update(elapsedTime);
        }

        /// <summary>
        /// Repositions the avatar once per join, drives the animation itself while Update has not
        /// run since construction or Die, and renders the current clip if a renderer exists.
        /// </summary>
        public void Draw(float elapsedTime, SpriteBatch spriteBatch)
        {
            // hasBeenRepositioned is cleared whenever the seat is not joined, so a seat that
            // leaves and is joined again gets repositioned again.
            if (joinedGame && !hasBeenRepositioned)
            {
                repositionPlayer();
                hasBeenRepositioned = true;
            }
            else if (!joinedGame)
                hasBeenRepositioned = false;

            if (!updating)
            {
                // idleAnimationStarted lets the per-seat idle clip start only once. Calling
                // PlayAnimation on every Draw would rewind the clip to zero each frame.
                if (!idleAnimationStarted)
                {
                    if (positionNr == 1)
                        PlayAnimation(AnimationType.idlePlayer1);
                    else if (positionNr == 2)
                        PlayAnimation(AnimationType.idlePlayer2);
                    else if (positionNr == 3)
                        PlayAnimation(AnimationType.idlePlayer3);
                    else if (positionNr == 4)
                        PlayAnimation(AnimationType.idlePlayer4);
                }

                idleAnimationStarted = true;

                // assign game perspective stuff to renderer
                if (avatarRend != null)
                {
                    avatarRend.View = Camera.view;
                    avatarRend.Projection = Camera.projection;
                    avatarRend.World = world;
                }

                world = Matrix.Identity *
                 Matrix.CreateScale(scale) *
                 Matrix.CreateRotationY(rotate) *
                 Matrix.CreateTranslation(avatarPosition);

                animationSpeed = new TimeSpan(0, 0, 0, 0, 20);
                animationLooping = !(animationCurrent == AnimationType.Grab
                    || animationCurrent == AnimationType.Ready1 || animationCurrent == AnimationType.Ready2
                    || animationCurrent == AnimationType.Ready3 || animationCurrent == AnimationType.Ready4
                    || animationCurrent == AnimationType.idlePlayer1 || animationCurrent == AnimationType.idlePlayer2
                    || animationCurrent == AnimationType.idlePlayer3 || animationCurrent == AnimationType.idlePlayer4
                    || animationCurrent == AnimationType.Win || animationCurrent == AnimationType.Trolled) || animationCurrent == AnimationType.Lost;

                // Uses the same fixed step and looping rule as Update, so clip timing is the same
                // whichever method drives it.
                avatarAnimationList[(int)animationCurrent].Update(animationSpeed, animationLooping);
            }
            if (avatarRend != null)
            {
                // Draws nothing while a gamer's avatar is still loading, since avatarRend stays
                // null until the callback creates it.
                avatarRend.Draw(avatarAnimationList[(int)animationCurrent]);
            }
        }

        /// <summary>
        /// Replaces the constructor's clip table with a 13-slot one that holds different clips in
        /// slots 4 to 7 and nograb in slot 12. After this call only indices 0 to 12 exist, so the
        /// clip lookups can use AnimationType values only up to 12.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            //spawn all possibles animations
            avatarAnimationList = new IAvatarAnimation[13];  //total animations that can be played
            for (int i = 0; i < 4; i++)
            {
                avatarAnimationList[i] = new AvatarAnimation((AvatarAnimationPreset)(FirstPresetAnimation + i));
            }

            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/Walk");
            avatarAnimationList[4] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                    animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //zacetna last phrase
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/avatar_shoot");
            avatarAnimationList[5] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //zacetna second phrase
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/avatar_cast");
            avatarAnimationList[6] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //zacetna
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/avatar_cast_defence");
            avatarAnimationList[7] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle1");
            avatarAnimationList[8] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle2");
            avatarAnimationList[9] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle3");
            avatarAnimationList[10] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //kadar je avatar out
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/idle4");
            avatarAnimationList[11] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);

            //ob pritisku gumba
            animationData = content.Load<CustomAvatarAnimation.CustomAvatarAnimationData>("AvatarAnimations/nograb");
            avatarAnimationList[12] = new CustomAvatarAnimation.CustomAvatarAnimationPlayer(
                animationData.Name, animationData.Length, animationData.Keyframes, animationData.ExpressionKeyframes);
        }

        public static void UnloadContent()
        {
            //(global)animations needs to be unloaded manually, as they are loaded in their constructor
        }

        /// <summary>
        /// Drops the current renderer first, so the seat draws nothing until the callback supplies
        /// a new one. The gamer is passed as the async state so the callback can tell whether the
        /// seat still belongs to them.
        /// </summary>
        public void LoadAvatar(Gamer gamer)
        {
            UnloadAvatar();

            //load asynchron
            //ko se ajvatar naloasli se kliic LoadAvatarDescription -> da se renderer inicializira
            AvatarDescription.BeginGetFromGamer(gamer, LoadAvatarDescription, gamer);
        }

        private void UnloadAvatar()
        {
            if (avatarRend != null)
            {
                avatarRend.Dispose();
                avatarRend = null;
            }
        }

        /// <summary>
        /// This runs on the callback of the async avatar request. If the avatar description is
        /// invalid, a random avatar is used instead, so the seat always has a renderer. A request
        /// for a gamer who no longer holds the seat is dropped.
        /// </summary>
        private void LoadAvatarDescription(IAsyncResult result)
        {
            avatarInfo = AvatarDescription.EndGetFromGamer(result);
            // The comparison is by reference against the current gamerIdentity. initiateBot and
            // removeBot clear it, so a reply arriving after the seat changes is ignored.
            if (result.AsyncState != gamerIdentity)
                return;
            if (avatarInfo.IsValid)
            {
                UnloadAvatar();
                avatarRend = new AvatarRenderer(avatarInfo);

                // World is not set here; Update and Draw assign it on every call.
                avatarRend.Projection = Camera.projection;
                avatarRend.View = Camera.view;
            }

            else
            {
                LoadRandomAvatar();
            }
        }

        /// <summary>
        /// teporarry while only people write their names in signup, they will not have an avatar
        /// load a random avatar for bots and such
        /// </summary>
        public void LoadRandomAvatar()
        {
            // Unloading first disposes any previous renderer before it is replaced.
            UnloadAvatar();

            avatarInfo = AvatarDescription.CreateRandom();
            avatarRend = new AvatarRenderer(avatarInfo);
            // View and World are assigned later by Update or Draw.
            avatarRend.Projection = Camera.projection;
        }


        private void PlayRandomIdle()
        {
        }


        /// <summary>
        /// Rewinds before switching, so asking for the clip that is already playing restarts it
        /// from the start.
        /// </summary>
        private void PlayAnimation(AnimationType animation)
        {
            avatarAnimationList[(int)animation].CurrentPosition = TimeSpan.Zero;
            animationCurrent = animation;
        }

        /// <summary>
        /// Turns the seat over to a human, keeping the controller already stored in
        /// customPlayerIndex; the controller number is recorded only outside live multiplayer.
        /// </summary>
        public void initiateGamer(Gamer gamer)
        {
            // removeBot clears the seat flags first, and the lines after set them for a human.
            removeBot();
            joinedGame = true;
            gamerIdentity = gamer;
            npc = false;
            containsPlayer = true;
            active = true;
            UnloadAvatar();
            LoadAvatar(gamerIdentity);

            if (!GlobalProperties.liveMultiplayer)
                setCurrentCustomPlayerIndex(customPlayerIndex);
        }

        /// <summary>
        /// Same as the other overload but stores pI first, so the controller number is taken from
        /// it.
        /// </summary>
        public void initiateGamer(Gamer gamer, PlayerIndex pI)
        {
            removeBot();
            joinedGame = true;
            gamerIdentity = gamer;
            npc = false;
            containsPlayer = true;
            active = true;
            UnloadAvatar();
            LoadAvatar(gamerIdentity);
            customPlayerIndex = pI;

            if (!GlobalProperties.liveMultiplayer)
                setCurrentCustomPlayerIndex(customPlayerIndex);
        }

        /// <summary>
        /// Turns the seat into a bot with a fresh random avatar; clearing gamerIdentity also makes
        /// any pending avatar reply be ignored.
        /// </summary>
        public void initiateBot()
        {
            joinedGame = true;
            positioned = false;
            gamerIdentity = null;
            npc = true;
            containsPlayer = true;
            active = true;
            UnloadAvatar();
            //initiate random avatar
            LoadRandomAvatar();

            // ComparePlayerIndex matches 0 to no PlayerIndex, so a bot is never tied to a
            // controller.
            theCurrentControllerIndex = 0;
        }

        /// <summary>
        /// Clears the occupancy flags only; the renderer, clips and round state stay as they are.
        /// </summary>
        public void removeBot()
        {
            joinedGame = false;
            positioned = false;
            gamerIdentity = null;
            npc = false;
            containsPlayer = false;
            active = false;
        }

        /// <summary>
        /// Moves, turns and scales the avatar for its seat. A seat number outside 1 to 4 keeps its
        /// transform but is still marked positioned.
        /// </summary>
        public void repositionPlayer()
        {
            switch (positionNr)
            {
                case 1:
                    rotate = 155.1f;
                    avatarPosition = new Vector3(-14f, -23f, 8f);
//					  X, Y, Z;
                    scale = 21f;
                    break;
                case 2:
                    rotate = 192.2f;
                    avatarPosition = new Vector3(-6.5f, -23f, -4f);
//					  X, Y, Z;
                    scale = 21f;
                    break;
                case 3:
                    rotate = 178.7f;
                    avatarPosition = new Vector3(4.8f, -23f, -3.1f);
//					  X, Y, Z;
                    scale = 21f;
                    break;
                case 4:
                    rotate = 177.65f;
                    avatarPosition = new Vector3(14.9f, -23f, 7f);
//					  X, Y, Z;
                    scale = 21f;
                    break;
            }
            positioned = true;
        }

        /// <summary>
        /// Always clears round state and idleAnimationStarted, and sets resetRound so the next
        /// NewRound picks a new clip. With cleanupOnly the occupant stays. Otherwise the seat is
        /// cleared and then filled by initiateBot, so it ends as a joined, active bot.
        /// </summary>
        public override void Die(GameplayObject source, bool cleanupOnly)
        {
            delayToPush = 0;
            isOut = 0;
            goldAmount = 0;
            gameOverPosition = 0;
            winnerPosition = 0;
            pushed = false;
            winner = false;
            newRoundBool = false;
            updating = false;
            wonGold = false;
            decreaseOut = false;
            animationLooping = false;
            setWinAnimaiton = false;
            //while we wait for a player to connect, make sure there is just bots
            newGame = false;
            resetRound = true;
            idleAnimationStarted = false;

            if (cleanupOnly)
            {
            }
            else
            {
                gamerIdentity = null;
                animationLooping = false;
                containsPlayer = false;
                hasBeenRepositioned = false;
                npc = false;
                joinedGame = false;
                active = false;
                positioned = false;
                // initiateBot sets joinedGame, npc, containsPlayer and active back to true, so the
                // lasting effect of the lines above is hasBeenRepositioned being false, which
                // makes the next Draw reposition the bot.
                initiateBot();
            }
        }

        /// <summary>
        /// True only when theCurrentControllerIndex holds the number for pI; for example,
        /// PlayerIndex.Three matches 3. Bots and seats never assigned a controller hold 0 and match
        /// nothing.
        /// </summary>
        public bool ComparePlayerIndex(PlayerIndex pI)
        {
            switch (pI)
            {
                case PlayerIndex.One:
                    if (theCurrentControllerIndex == 1)
                        return true;
                    break;
                case PlayerIndex.Two:
                    if (theCurrentControllerIndex == 2)
                        return true;
                    break;
                case PlayerIndex.Three:
                    if (theCurrentControllerIndex == 3)
                        return true;
                    break;
                case PlayerIndex.Four:
                    if (theCurrentControllerIndex == 4)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Maps PlayerIndex.One to Four onto 1 to 4; any other value leaves the current number
        /// unchanged.
        /// </summary>
        public void setCurrentCustomPlayerIndex(PlayerIndex pI)
        {
            switch (pI)
            {
                case PlayerIndex.One:
                    theCurrentControllerIndex = 1;
                    break;
                case PlayerIndex.Two:
                    theCurrentControllerIndex = 2;
                    break;
                case PlayerIndex.Three:
                    theCurrentControllerIndex = 3;
                    break;
                case PlayerIndex.Four:
                    theCurrentControllerIndex = 4;
                    break;
            }
        }

        /// <summary>
        /// Clears scores and round state for a new game, along with networkplayerPushed and both
        /// timers. Unlike Die, it leaves resetRound false and does not touch the occupant,
        /// idleAnimationStarted or updating.
        /// </summary>
        public void newGameResetAtt()
        {
            delayToPush = 0;
            goldAmount = 0;
            gameOverPosition = 0;
            winnerPosition = 0;
            isOut = 0;
            newRoundBool = false;
            pushed = false;
            winner = false;
            wonGold = false;
            decreaseOut = false;
            animationLooping = false;
            setWinAnimaiton = false;
            resetRound = false;
            newGame = false;
            networkplayerPushed = false;
            reactionTime = 0f;
            prizeTime = 0f;
        }
    }
}
