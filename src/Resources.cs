/*
 * Holds the game's player-facing texts as compile-time constants; UserInterface shows Bot on a
 * computer seat's plate and PressToJoin on a lobby seat no human holds.
 */
namespace Avatar_Gold_Grab_Christmas
{
    /// <summary>
    /// The game's texts.
    /// </summary>
    static class Resources
    {
        public const string ConfirmQuitGame = "Are you sure you want to quit?";
        /// <summary>
        /// Begins with a line break, so when appended to a message the key hints start on their own
        /// line.
        /// </summary>
        public const string MessageBoxUsage = "\nA, Enter or Space = ok\nB or Escape = cancel";
        public const string ErrorTrialMode = "This is not available in the trial version.";
        public const string ErrorGamerPrivilege = "You need a profile with online privileges to play online.";
        public const string ErrorSessionFull = "That game is full.";
        public const string ErrorSessionNotFound = "That game no longer exists.";
        public const string ErrorSessionNotJoinable = "That game has already started.";
        public const string ErrorNetworkNotAvailable = "The network is not available.";
        public const string ErrorNetwork = "A network error happened.";
        public const string ErrorUnknown = "Something went wrong.";
        public const string NoSessionsFound = "No games found.";
        public const string SessionEnded = "The game has ended.";
        /// <summary>
        /// The {0} is a format placeholder, so these two need one argument when formatted.
        /// </summary>
        public const string MessageGamerJoined = "{0} joined.";
        public const string MessageGamerLeft = "{0} left.";
        public const string PressToJoin = "Press A to join";
        public const string Bot = "CPU";
    }
}
