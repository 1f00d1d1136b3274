// Stand-in internals for XNA 4.0's network sessions: the in-process session that all
// NetworkSession views share, its members, packets and already-completed async results.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>One session, shared by every view (machine) taking part.</summary>
    internal class SharedSession
    {
        public NetworkSessionType Type;
        public int MaxGamers;
        public NetworkSessionState State = NetworkSessionState.Lobby;
        public bool Ended;
        public SessionMember HostMember;
        public readonly List<SessionMember> Members = new List<SessionMember>();
        public readonly List<NetworkSession> Views = new List<NetworkSession>();
    }

    /// <summary>One gamer in a shared session, owned by the view it joined through.</summary>
    internal class SessionMember
    {
        public SharedSession Shared;
        public NetworkSession Owner;
        public SignedInGamer SignedIn;
        public string Gamertag;
    }

    /// <summary>A sent packet: its sender and a private copy of its bytes.</summary>
    internal class Packet
    {
        public readonly SessionMember Sender;
        public readonly byte[] Data;

        public Packet(SessionMember sender, byte[] data)
        {
            Sender = sender;
            Data = data;
        }
    }

    /// <summary>A completed async result that may hold the call's error instead of its value.</summary>
    internal class CompletedResult : CompletedAsyncResult
    {
        public CompletedResult(object asyncState, object value, Exception error)
            : base(value, asyncState)
        {
            Error = error;
        }

        public Exception Error { get; }
    }
}
