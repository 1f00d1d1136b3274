// Stands in for XNA 4.0's NetworkGamer, LocalNetworkGamer, GamerCollection<T> and the
// find results (AvailableNetworkSession and its collection). Each session view holds its
// own gamer objects, so Tag is per machine as on real hardware.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>A gamer in a network session, as seen by one session view.</summary>
    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession View;
        internal readonly SessionMember Member;

        internal NetworkGamer(NetworkSession view, SessionMember member)
            : base(member.Gamertag)
        {
            View = view;
            Member = member;
        }
    }

    /// <summary>A gamer playing on the viewing machine; can send and receive packets.</summary>
    public class LocalNetworkGamer : NetworkGamer
    {
        internal readonly Queue<Packet> Inbox = new Queue<Packet>();

        internal LocalNetworkGamer(NetworkSession view, SessionMember member)
            : base(view, member)
        {
        }

        /// <summary>The signed-in profile behind this gamer.</summary>
        public SignedInGamer SignedInGamer => Member.SignedIn;

        /// <summary>True if a received packet is waiting.</summary>
        public bool IsDataAvailable => Inbox.Count > 0;

        /// <summary>
        /// Sends the writer's bytes to every gamer in the session (this one included) and
        /// clears the writer. Packets arrive on each view's next Update.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            var packet = new Packet(Member, data.TakeBytes());
            foreach (NetworkSession view in Member.Shared.Views)
            {
                view.Staged.Add(packet);
            }
        }

        /// <summary>Loads the oldest waiting packet into the reader and returns its length.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (Inbox.Count == 0)
                throw new InvalidOperationException("No packet is available.");
            Packet packet = Inbox.Dequeue();
            data.Load(packet.Data);
            sender = View.GamerFor(packet.Sender);
            return packet.Data.Length;
        }
    }

    /// <summary>Read-only, live list of gamers.</summary>
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : NetworkGamer
    {
        internal GamerCollection(IList<T> list)
            : base(list)
        {
        }
    }

    /// <summary>A session found by NetworkSession.BeginFind (a snapshot).</summary>
    public class AvailableNetworkSession
    {
        internal readonly SharedSession Shared;
        internal readonly List<SignedInGamer> LocalGamers;

        internal AvailableNetworkSession(SharedSession shared, List<SignedInGamer> localGamers)
        {
            Shared = shared;
            LocalGamers = localGamers;
            HostGamertag = shared.HostMember.Gamertag;
            OpenPublicGamerSlots = shared.MaxGamers - shared.Members.Count;
        }

        public string HostGamertag { get; }
        public int OpenPublicGamerSlots { get; }
    }

    /// <summary>Result of NetworkSession.EndFind.</summary>
    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> list)
            : base(list)
        {
        }

        /// <summary>Nothing to release in this process.</summary>
        public void Dispose()
        {
        }
    }
}
