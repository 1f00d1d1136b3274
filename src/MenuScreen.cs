using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to exit the screen.
    /// </summary>
   public abstract class MenuScreen : GameScreen
   {

        public bool isPausScreen;


        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        public List<MenuEntry> menuEntries = new List<MenuEntry>();

 

        /// <summary>
        /// Creat a new menu screen
        /// </summary>
        public MenuScreen(string name)
        {
            this.name = name;
        }


        public override void LoadContent(ContentManager content)
        {

        }


        /// <summary>
        /// Respond to input by navigating or selecting one of the entries.
        /// </summary>
         public override void HandleInput(InputState input)
        {
            // Skips navigation, selection and cancel during the first updates after activation.
            if (activeForThisLong < recieveInput)
                return;

            if (input.IsMenuUp(this.ControllingPlayer))
            {
                // Selection wraps around, so moving up from 0 goes to the last entry and moving
                // down from the last goes to 0.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
                Audio.playSoundEffect("menuMove");
            }
            else if (input.IsMenuDown(this.ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
                Audio.playSoundEffect("menuMove");
            }
            
            
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {

                OnSelectEntry(selectedEntry, playerIndex);
                Audio.playSoundEffect("menuSelect");


            // Any selection flashes the white frame at full alpha, except on the pause menu.
            if (name != "pauseMenuScreen")
            {
                EffectManager.WhiteFrame.alphaLevel = 1.0f;
                EffectManager.WhiteFrame.active = true;
            }

            }

            
          // Cancel is checked on every call, after any selection has been handled.
          safeExit(input);
        }




        // Handles a menu entry being selected.
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {

            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }


        //Used by baseclass to when input exit
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Cancelling a menu always clears the paused flag before the screen exits.
            GlobalProperties.gamePaused = false;
          
            ExitScreen();
        }


        // Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
              
            OnCancel(e.PlayerIndex);
        }


        /// <summary>
        /// Update the locations how the menuEntries are displayed
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            Vector2 position;

            // Entries start lower in the lobby, at 75 percent of the height instead of 65.
            if (GlobalProperties.lobby)
                 position = new Vector2(0f, GlobalProperties.getOneHeightPercentage(75) ) ;
            else
                position = new Vector2(0f, GlobalProperties.getOneHeightPercentage(65));

   
            // update each menu entry's location in turn
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];


                // Only entries with textOrGraphics set are laid out. Each is centred and stacked
                // under the previous one. For example, a 400-wide entry on a 1920 screen gets X =
                // 960 − 200 = 760.
                if (menuEntry.textOrGraphics == true)
                {
                    position.X = (GlobalProperties.ScreenSize.X / 2) - (menuEntry.GetWidth(this) / 2);
                    menuEntry.Position = position;

                    position.Y += (menuEntry.GetHeight(this));

                }
             
            }
        }


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime)        
        {
            base.Update(gameTime);


            Menu.Update(gameTime, "frameMp");
            Menu.Update(gameTime, "frameBkg");
            Menu.Update(gameTime, "logo");
            Menu.Update(gameTime, "buyTheGameBkg");
            for ( int i = 0; i < menuEntries.Count; i++)
                {
                    // A covered menu shows no entry as selected during update. Draw below
                    // highlights by selectedEntry alone.
                    bool isSelected = (i == selectedEntry) && !covered;
                    
                    menuEntries[i].Update(this, isSelected, gameTime);
                }
        }//End Update
        

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime,  SpriteBatch spriteBatch  )
        {


            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocations();
            
            SpriteFont font = ScreenControl.font;

            Menu.Draw(spriteBatch, "frameBkg");
            Menu.Draw(spriteBatch, "logo");
            //Draw Menu Entries
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = (i == selectedEntry);
                menuEntry.Draw(this, isSelected, gameTime, spriteBatch);
            }

        }

        /// <summary>
        /// Pads are checked in order from One to Four. Only the first one found cancelling triggers
        /// OnCancel, so it runs at most once per call.
        /// </summary>
        public void safeExit(InputState input)
        {
            PlayerIndex playerIndexOne = PlayerIndex.One;
            PlayerIndex playerIndexTwo = PlayerIndex.Two;
            PlayerIndex playerIndexThree = PlayerIndex.Three;
            PlayerIndex playerIndexFour = PlayerIndex.Four;
	        if (input.IsMenuCancel(PlayerIndex.One, out playerIndexOne))
                {
                    Audio.playSoundEffect("menuSelect");
                    OnCancel(PlayerIndex.One);
                }
	        else if (input.IsMenuCancel(PlayerIndex.Two, out playerIndexTwo))
                {
                    Audio.playSoundEffect("menuSelect");
                    OnCancel(PlayerIndex.Two);
                }
	      else  if (input.IsMenuCancel(PlayerIndex.Three, out playerIndexThree))
                {
                    Audio.playSoundEffect("menuSelect");
                    OnCancel(PlayerIndex.Three);
                }
	       else  if (input.IsMenuCancel(PlayerIndex.Four, out playerIndexFour))
                {
                    Audio.playSoundEffect("menuSelect");
                    OnCancel(PlayerIndex.Four);
                }

            
        }
    }
}
