using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Stages a screen passes through as it transitions on, stays active, transitions off and is
    /// hidden.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }

    /// <summary>
    /// Base for all screens. It tracks activation, how long a screen has been active, and
    /// transition progress, and subclasses override its hooks.
    /// </summary>
    public abstract class GameScreen
    {
        public string name = "";
        public int selectedEntry = 0;

        private bool isPopup = false;
        private TimeSpan transitionOnTime = TimeSpan.Zero;
        private TimeSpan transitionOffTime = TimeSpan.Zero;
        private float transitionPosition = 1.0f;
        private ScreenState screenState = ScreenState.TransitionOn;

        /// <summary>
        /// Screens ignore input until activeForThisLong reaches this value, so input is skipped in
        /// the first two updates after activation.
        /// </summary>
        public const int recieveInput = 2;
        
        public bool active;
        public bool covered;
        public bool handleInput;
        public int activeForThisLong;


        /// <summary>
        /// Activate Screen
        /// </summary>
        public virtual void Activate()
        {
            // The counter is reset only when the screen was inactive. Activating a screen that is
            // already active keeps its count, so input is not blocked again.
            if (!active) // Is this screen actived for the first time?
                this.activeForThisLong = 0;

            active = true;
            selectedEntry = 0;
        }

        /// <summary>
        /// DeActivate Screen
        /// </summary>
        public virtual void DeActivate()
        {
      

            // Clears all per-activation state so the next Activate starts from zero.
            active = false;
            activeForThisLong = 0;
            selectedEntry = 0;
            covered = false;
         

        }

        /// <summary>
        /// Event handler for when a gamer signs out; the player's seat is
        /// handed over to a bot.
        /// </summary>
        void handleSignOut_event(object sender, SignedOutEventArgs e)
        {
            foreach (PlayerData myPlayerData in GlobalProperties.playerList)
            {
                // The seat is matched by the signed-out gamer and handed to a bot. Every matching
                // player is converted.
                if (myPlayerData.PlayerObject.gamerIdentity == e.Gamer)
                    myPlayerData.PlayerObject.initiateBot();
            }
        }


        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }
        public virtual void UpdatePresence()
        {
        }

        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }

        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        public float TransitionAlpha
        {
            // Position 0 gives alpha 1 (fully visible) and position 1 gives alpha 0. The position
            // starts at 1.
            get { return 1f - TransitionPosition; }
        }

        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        public PlayerIndex? ControllingPlayer
        {
            get { return controllingPlayer; }
            internal set { controllingPlayer = value; }
        }

        private PlayerIndex? controllingPlayer;


        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public virtual void LoadContent(ContentManager content)
        {
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(handleSignOut_event);
        }


        /// <summary>
        /// Unload content for the screen.
        /// </summary>
        public virtual void UnloadContent()
        {

        }





        /// <summary>
        /// Allows the screen to run logic, such as counting how long it has been active.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (active)
            {
                // Capped at 600 updates, about 10 seconds at 60 Hz. Callers only compare it
                // against small thresholds.
                if (this.activeForThisLong < 600)
                    this.activeForThisLong++;
            }
        }


        /// <summary>
        /// Helper for updating the screen transition position.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            // How much should we move by?
            float transitionDelta;

            // A zero duration completes in one step. For example, a 500 ms transition with 16.7 ms
            // frames moves 0.033 per frame and takes about 30 frames.
            if (time == TimeSpan.Zero)
                transitionDelta = 1;
            else
                transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            // Update the transition position.
            transitionPosition += transitionDelta * direction;

            // Did we reach the end of the transition?
            if (((direction < 0) && (transitionPosition <= 0)) ||
                ((direction > 0) && (transitionPosition >= 1)))
            {
                // Overshoot is clamped back into 0–1, and false signals that the transition has
                // finished.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }
       
  
        
        /// <summary>
        /// Allows the screen to handle user input.
        /// </summary>
        public virtual void HandleInput( InputState input) 
        {
              
        }

      /// <summary>
      /// Draw Function overrides by MenuScreens
      /// </summary>
      /// <param name="gameTime"></param>
      /// <param name="spriteBatch"></param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

        }
        public void ExitScreen()
        {
            
        }
    }
}
