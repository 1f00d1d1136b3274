// Stands in for the small value types, exceptions and event arguments of XNA 4.0's
// Microsoft.Xna.Framework.Net, whose console network service can't be had here.
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>Kind of network session.</summary>
    public enum NetworkSessionType
    {
        Local, PlayerMatch
    }

    /// <summary>Phase a session is in.</summary>
    public enum NetworkSessionState
    {
        Lobby, Playing, Ended
    }

    /// <summary>Why a join failed.</summary>
    public enum NetworkSessionJoinError
    {
        SessionNotFound, SessionNotJoinable, SessionFull
    }

    /// <summary>Delivery options for a packet (all behave alike here).</summary>
    public enum SendDataOptions
    {
        InOrder
    }

    /// <summary>Session search/creation properties (unused here; always passed null).</summary>
    public class NetworkSessionProperties
    {
    }

    /// <summary>Base of all network errors.</summary>
    public class NetworkException : Exception
    {
        public NetworkException()
        {
        }

        public NetworkException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Thrown when the network can't be used.</summary>
    public class NetworkNotAvailableException : NetworkException
    {
        public NetworkNotAvailableException()
            : base("The network is not available.")
        {
        }
    }

    /// <summary>Thrown when joining a session fails.</summary>
    public class NetworkSessionJoinException : NetworkException
    {
        public NetworkSessionJoinException(string message, NetworkSessionJoinError joinError)
            : base(message)
        {
            JoinError = joinError;
        }

        public NetworkSessionJoinError JoinError { get; }
    }

    /// <summary>A gamer joined the session.</summary>
    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    /// <summary>A gamer left the session.</summary>
    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    /// <summary>The host started the game.</summary>
    public class GameStartedEventArgs : EventArgs
    {
    }

    /// <summary>The host ended the game (back to the lobby).</summary>
    public class GameEndedEventArgs : EventArgs
    {
    }

    /// <summary>The session ended.</summary>
    public class NetworkSessionEndedEventArgs : EventArgs
    {
    }

    /// <summary>A signed-in gamer accepted an invite.</summary>
    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; }
    }
}
