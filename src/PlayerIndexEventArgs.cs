using System;

using Microsoft.Xna.Framework;

namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// Event arguments carrying the index of the player who triggered the event.
    /// </summary>
    public class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;

        /// <summary>
        /// Carries which pad raised the event, so handlers can respond to that player only.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
