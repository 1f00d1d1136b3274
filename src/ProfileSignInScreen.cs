using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Makes sure the controlling pad has a signed-in profile before a game mode goes on. It takes
    /// no input of its own: on the Update after specialActivation it checks the pad's gamer, opens
    /// the sign-in when there is none, and raises ProfileSignedIn, or NoGoldAcces when an online
    /// game needs privileges the gamer lacks. It does not override LoadContent, so it is the screen
    /// that keeps GameScreen's sign-out handler subscribed.
    /// </summary>
    class ProfileSignInScreen : GameScreen
    {
        public event EventHandler<EventArgs> ProfileSignedIn;
        public event EventHandler<EventArgs> NoGoldAcces;

        bool onlineOnly;

        public ProfileSignInScreen(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Starts the check; the events follow on a later Update, so callers may subscribe after
        /// this call.
        /// </summary>
        public void specialActivation(NetworkSessionType sessionType, bool onlineOnly)
        {
            this.onlineOnly = onlineOnly;
            Activate();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (!ControllingPlayer.HasValue)
                return;

            SignedInGamer gamer = Gamer.SignedInGamers[ControllingPlayer.Value];
            if (gamer == null)
            {
                if (!Guide.IsVisible)
                    Guide.ShowSignIn(1, onlineOnly);
                return;
            }

            DeActivate();

            if (onlineOnly && (!gamer.IsSignedInToLive || !gamer.Privileges.AllowOnlineSessions))
            {
                if (NoGoldAcces != null)
                    NoGoldAcces(this, EventArgs.Empty);
            }
            else
            {
                GlobalProperties.playerList[0].PlayerObject.gamerIdentity = gamer;
                if (ProfileSignedIn != null)
                    ProfileSignedIn(this, EventArgs.Empty);
            }
        }
    }
}
