/*
 * Shows a two-entry purchase menu over the buyTheGameBkg background. Choosing the first entry sets
 * the selecting pad as the sign-in screen's controlling player, activates that screen and waits
 * for its ProfileSignedIn event, which then opens the marketplace for that player. The second
 * entry and cancel both return to mainMenuScreen. Update also returns there once, as soon as the
 * Guide stops reporting trial mode. Draw rebuilds the centred layout before drawing the entries.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;


namespace Avatar_Gold_Grab_Christmas
{
    class BuyTheGameScreen : MenuScreen
    {
        /// <summary>
        /// Latches true after the first Update that sees the full game, so the switch back to
        /// mainMenuScreen runs only once.
        /// </summary>
        public bool gameOwned = false;
        public bool hasFocus = true;
        public bool isActive = true;

        public BuyTheGameScreen(string name)
            : base(name)
        {
            this.name = name;
            MenuEntry BuyTheGameEntry = new MenuEntry("This game is mine! A dollar ain't nothin!", true);
            MenuEntry BackMenuEntry = new MenuEntry("Nah, sorry I'm broke =(", true);
            
            BuyTheGameEntry.Selected +=
                new EventHandler<PlayerIndexEventArgs>(BuyTheGameEntrySelected);
            BackMenuEntry.Selected +=
                new EventHandler<PlayerIndexEventArgs>(BackMenuEntrySelected);
            
            MenuEntries.Add(BuyTheGameEntry);
            MenuEntries.Add(BackMenuEntry);
        }

        public void Initialize()
        { }
        
        public override void LoadContent(ContentManager content)
        {
            base.LoadContent(content);
        }

        /// <summary>
        /// Goes through Gamer.SignedInGamers to pass the PlayerIndex of the gamer signed in on that
        /// pad to the marketplace guide.
        /// </summary>
        private void ShowOffer(PlayerIndex playerIndex)
        {
            Guide.ShowMarketplace(Gamer.SignedInGamers[playerIndex].PlayerIndex);
        }

        void BuyTheGameEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Order matters: ControllingPlayer is set before the sign-in event can fire, because
            // ProfileSignInEvent reads it back. Removing the handler before adding it keeps a
            // single subscription even if this entry is chosen several times.
            ScreenControl.ProfileSignInScreen.ControllingPlayer = e.PlayerIndex;
            ScreenControl.ProfileSignInScreen.specialActivation(NetworkSessionType.PlayerMatch, true);
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
            ScreenControl.ProfileSignInScreen.ProfileSignedIn += ProfileSignInEvent;
        }

        private void ProfileSignInEvent(object sender, EventArgs e)
        {
            ShowOffer(ScreenControl.ProfileSignInScreen.ControllingPlayer.Value);
            // Unsubscribes so a later sign-in for another mode does not show the offer.
            ScreenControl.ProfileSignInScreen.ProfileSignedIn -= ProfileSignInEvent;
        }
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenControl.setInputDistinct("mainMenuScreen");
            ScreenControl.setActiveDistinct("mainMenuScreen");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Guide.IsTrialMode reads false when the full game is licensed, including when it was
            // already licensed as this screen opened.
            if (!Guide.IsTrialMode && !gameOwned)
            {
                ScreenControl.setInputDistinct("mainMenuScreen");
                ScreenControl.setActiveDistinct("mainMenuScreen");
                gameOwned = true;
            }
        }


        protected override void UpdateMenuEntryLocations()
        {
            Vector2 position = new Vector2(0f, GlobalProperties.getOneHeightPercentage(80f));

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                // Entries whose textOrGraphics is false keep their old position and do not push
                // later entries down.
                if (menuEntry.textOrGraphics)
                {
                    // Centres each entry horizontally: on a 1280-wide screen a 400-wide entry gets
                    // X = 640 - 200 = 440, while Y grows by each placed entry's height.
                    position.X = GlobalProperties.ScreenSize.X / 2f -
                        menuEntry.GetWidth(this) / 2;

                    menuEntry.Position = position;

                    position.Y += menuEntry.GetHeight(this);
                }           
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Layout is rebuilt on every draw so positions follow the entries' current sizes.
            UpdateMenuEntryLocations();
            SpriteFont font = ScreenControl.font;
            Menu.Draw(spriteBatch, "buyTheGameBkg");
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = i == selectedEntry;

                // Index 0 is the buy entry, added first in the constructor, and is drawn in gold.
                // The back entry is drawn in white.
                if (i == 0)
                    menuEntry.Draw(this, isSelected, gameTime, Color.Gold, 0.6f, spriteBatch);
                else
                    menuEntry.Draw(this, isSelected, gameTime, Color.White, 0.6f, spriteBatch);
            }

        }


        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
        }
    }
}
