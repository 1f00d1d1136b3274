using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;


namespace Avatar_Gold_Grab_Christmas
{//message box that turns network errors into readable messages
    /// <summary>
    /// Message box that shows network errors as text the player can read.
    /// </summary>
    class NetworkErrorScreen : MessageBoxScreen
    {
        public NetworkErrorScreen(string name)
            : base(name)
        {
            this.name = name;
        }

        /// <summary>
        /// The exception argument is not used; only the text and the usage flag decide the message.
        /// </summary>
        public void setNetworkMessage(string Message, bool includeUsageText, Exception exception)
        {
            if (includeUsageText)
                message = Message + Resources.MessageBoxUsage;
            else
                message = Message;
        }

        /// <summary>
        /// Shows the message for a network failure over the dimmed screen; closed runs when the box
        /// is closed either way, and must unsubscribe itself.
        /// </summary>
        public static void ShowErrorMessage(Exception exception, EventHandler<PlayerIndexEventArgs> closed)
        {
            ScreenControl.MessageBox.setMessage(GetErrorMessage(exception), false);
            ScreenControl.setActive("messageBoxScreen");
            ScreenControl.setInputDistinct("messageBoxScreen");
            EffectManager.activateCoveredEffect();
            ScreenControl.MessageBox.Accepted += closed;
            ScreenControl.MessageBox.Cancelled += closed;
        }

        public static string GetErrorMessage(Exception exception)
        {
            // The game must be restarted if privileges were revoked.
            if (exception is GamerPrivilegeException)
            {
                if (Guide.IsTrialMode)
                    return Resources.ErrorTrialMode;
                else
                    return Resources.ErrorGamerPrivilege;
            }

            // Give particularly helpful error messages on session join errors.
            NetworkSessionJoinException joinException =
                                        exception as NetworkSessionJoinException;

            // Join errors not listed in the switch fall through to the general network checks
            // below.
            if (joinException != null)
            {
                switch (joinException.JoinError)
                {
                    case NetworkSessionJoinError.SessionFull:
                        return Resources.ErrorSessionFull;

                    case NetworkSessionJoinError.SessionNotFound:
                        return Resources.ErrorSessionNotFound;

                    case NetworkSessionJoinError.SessionNotJoinable:
                        return Resources.ErrorSessionNotJoinable;
                }
            }

            // These exception types are also benign and require no special
            // handling, but since we didn't check which specific joining
            // error occurred, the simplest thing is just to use generic
            // "try again later" style message.
            if (exception is NetworkNotAvailableException)
                return Resources.ErrorNetworkNotAvailable;
            // Must come after the NetworkNotAvailableException check, which would otherwise be
            // hidden by this more general type.
            if (exception is NetworkException)
                return Resources.ErrorNetwork;

            // For any other errors, display a generic message.
            return Resources.ErrorUnknown;
        }

    }
}
