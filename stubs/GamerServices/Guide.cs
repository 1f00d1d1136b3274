// Stand-in for the console's system screens and service hook-up (Microsoft.Xna.Framework.GamerServices):
// the sign-in screen picks a profile at once, the marketplace offer is never bought, and the
// game always runs as a trial unless a test says otherwise.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system screens (sign-in, marketplace).
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// Stand-in only: what IsTrialMode answers. Starts true; a test may set it false.
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// Always false: no system screen is ever left open.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Acts as if the user picked a profile: signs in "Player" plus the pad number on the
        /// first free pad, on LIVE with online privileges. Does nothing if all pads are taken.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
            {
                if (Gamer.SignedInGamers[pad] == null)
                {
                    SignedInGamer.SignIn(pad, "Player" + ((int)pad + 1), true, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the offer; nothing is bought, so trial mode stays as it is.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace offer shown to Player" + player + "; nothing was bought (stand-in).");
        }
    }

    /// <summary>
    /// Hooks the services into the game loop; the stand-in has nothing to run.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    /// <summary>
    /// Thrown when a profile lacks a privilege an action needs.
    /// </summary>
    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException()
        {
        }

        public GamerPrivilegeException(string message)
            : base(message)
        {
        }
    }
}
