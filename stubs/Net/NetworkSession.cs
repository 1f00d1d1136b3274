// Stands in for XNA 4.0's NetworkSession. Everything happens in this process: each
// NetworkSession object is one machine's view onto a shared in-process session, so a
// test plays another machine by creating or joining a view of its own.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>One machine's view of a network session.</summary>
    public class NetworkSession : IDisposable
    {
        private static readonly List<SharedSession> sessions = new List<SharedSession>();
        private static SharedSession invited;

        private readonly SharedSession shared;
        private readonly Dictionary<SessionMember, NetworkGamer> gamers = new Dictionary<SessionMember, NetworkGamer>();
        private readonly List<LocalNetworkGamer> local = new List<LocalNetworkGamer>();
        private readonly Queue<Action> events = new Queue<Action>();
        internal readonly List<Packet> Staged = new List<Packet>();

        private NetworkSession(SharedSession shared, bool isHost)
        {
            this.shared = shared;
            IsHost = isHost;
            LocalGamers = new GamerCollection<LocalNetworkGamer>(local);
        }

        /// <summary>Test switch: when false, every create, find and join fails.</summary>
        public static bool NetworkAvailable { get; set; } = true;

        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GameEndedEventArgs> GameEnded;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        public NetworkSessionState SessionState => shared.State;

        /// <summary>True if this view created the session.</summary>
        public bool IsHost { get; }

        public GamerCollection<LocalNetworkGamer> LocalGamers { get; }
        private bool isDisposed;

        /// <summary>Creates a session at once; the result is read with EndCreate.</summary>
        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties,
            AsyncCallback callback, object asyncState)
        {
            // Runs the work synchronously and invokes the callback before returning, whereas XNA
            // completes the create later. privateGamerSlots and sessionProperties are ignored
            // here, while XNA reserves the private slots and keeps the properties for searches.
            return Run(() =>
            {
                var gamerList = Check(sessionType, localGamers);
                var session = new SharedSession { Type = sessionType, MaxGamers = maxGamers };
                sessions.Add(session);
                NetworkSession view = Attach(session, gamerList, true);
                session.HostMember = session.Members[0];
                return view;
            }, callback, asyncState);
        }

        public static NetworkSession EndCreate(IAsyncResult result) => (NetworkSession)End(result);

        /// <summary>Lists joinable sessions of a type at once; read with EndFind.</summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers,
            NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            return Run(() =>
            {
                var gamerList = Check(sessionType, localGamers);
                var found = new List<AvailableNetworkSession>();
                // searchProperties is ignored in this stub, so every open lobby of the type
                // matches; XNA returns only sessions whose properties match the search.
                foreach (SharedSession session in sessions)
                {
                    if (session.Type == sessionType && session.Type != NetworkSessionType.Local
                        && session.State == NetworkSessionState.Lobby && !session.Ended
                        && session.Members.Count < session.MaxGamers)
                    {
                        found.Add(new AvailableNetworkSession(session, gamerList));
                    }
                }
                return new AvailableNetworkSessionCollection(found);
            }, callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)End(result);
        }

        /// <summary>Joins a found session with the gamers that searched for it; read with EndJoin.</summary>
        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object asyncState)
        {
            return Run(() => Join(availableSession.Shared, availableSession.LocalGamers), callback, asyncState);
        }

        public static NetworkSession EndJoin(IAsyncResult result) => (NetworkSession)End(result);

        /// <summary>Joins the session of the last accepted invite.</summary>
        public static NetworkSession JoinInvited(IEnumerable<SignedInGamer> localGamers) => Join(invited, localGamers);

        /// <summary>Test hook: the user accepts an invite to invitingSession.</summary>
        public static void SimulateInviteAccepted(SignedInGamer gamer, NetworkSession invitingSession)
        {
            invited = invitingSession.shared;
            InviteAccepted?.Invoke(null, new InviteAcceptedEventArgs(gamer));
        }

        /// <summary>Host only: moves the session from the lobby to playing.</summary>
        public void StartGame()
        {
            ChangeState(NetworkSessionState.Playing, view => view.Raise(view.GameStarted, new GameStartedEventArgs()));
        }

        /// <summary>Host only: moves the session from playing back to the lobby.</summary>
        public void EndGame()
        {
            ChangeState(NetworkSessionState.Lobby, view => view.Raise(view.GameEnded, new GameEndedEventArgs()));
        }

        /// <summary>Delivers this view's packets to its local gamers and raises its queued events.</summary>
        public void Update()
        {
            if (isDisposed)
                return;
            foreach (Packet packet in Staged)
            {
                foreach (LocalNetworkGamer gamer in local)
                    gamer.Inbox.Enqueue(packet);
            }
            Staged.Clear();
            while (events.Count > 0 && !isDisposed)
                events.Dequeue()();
        }

        /// <summary>Leaves the session; a host leaving ends it for everyone.</summary>
        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            shared.Views.Remove(this);
            // The host leaving always ends the session here, because this stub has no host
            // migration; XNA can move the host to another machine when AllowHostMigration is set.
            if (IsHost)
            {
                shared.Ended = true;
                shared.State = NetworkSessionState.Ended;
                sessions.Remove(shared);
                var args = new NetworkSessionEndedEventArgs();
                foreach (NetworkSession view in shared.Views)
                    view.events.Enqueue(() => view.Raise(view.SessionEnded, args));
                return;
            }
            foreach (LocalNetworkGamer gamer in local)
            {
                shared.Members.Remove(gamer.Member);
                foreach (NetworkSession view in shared.Views)
                    view.RemoveMember(gamer.Member);
            }
        }

        internal NetworkGamer GamerFor(SessionMember member)
        {
            NetworkGamer gamer;
            if (!gamers.TryGetValue(member, out gamer))
            {
                gamer = new NetworkGamer(this, member);
                gamers[member] = gamer;
            }
            return gamer;
        }

        private static void CheckAvailable()
        {
            if (!NetworkAvailable)
                throw new NetworkNotAvailableException();
        }

        private static List<SignedInGamer> Check(NetworkSessionType type, IEnumerable<SignedInGamer> localGamers)
        {
            CheckAvailable();
            var list = new List<SignedInGamer>(localGamers);
            if (type == NetworkSessionType.PlayerMatch)
            {
                foreach (SignedInGamer gamer in list)
                {
                    if (!gamer.IsSignedInToLive || !gamer.Privileges.AllowOnlineSessions)
                        throw new GamerPrivilegeException();
                }
            }
            return list;
        }

        private static NetworkSession Join(SharedSession session, IEnumerable<SignedInGamer> localGamers)
        {
            CheckAvailable();
            if (session == null || session.Ended)
                throw new NetworkSessionJoinException("The session was not found.", NetworkSessionJoinError.SessionNotFound);
            var gamerList = Check(session.Type, localGamers);
            if (session.State != NetworkSessionState.Lobby)
                throw new NetworkSessionJoinException("The session is not joinable.", NetworkSessionJoinError.SessionNotJoinable);
            if (session.Members.Count + gamerList.Count > session.MaxGamers)
                throw new NetworkSessionJoinException("The session is full.", NetworkSessionJoinError.SessionFull);
            return Attach(session, gamerList, false);
        }

        // Adds a new view with its gamers; it sees everyone already there, then its own gamers.
        private static NetworkSession Attach(SharedSession session, List<SignedInGamer> localGamers, bool isHost)
        {
            var view = new NetworkSession(session, isHost);
            foreach (SessionMember member in session.Members)
                view.AddMember(member);
            session.Views.Add(view);
            foreach (SignedInGamer gamer in localGamers)
            {
                var member = new SessionMember
                {
                    Shared = session, Owner = view, SignedIn = gamer, Gamertag = gamer.Gamertag
                };
                session.Members.Add(member);
                foreach (NetworkSession other in session.Views)
                    other.AddMember(member);
            }
            return view;
        }

        private static IAsyncResult Run(Func<object> work, AsyncCallback callback, object asyncState)
        {
            object value = null;
            Exception error = null;
            try
            {
                value = work();
            }
            catch (Exception e)
            {
                error = e;
            }
            var result = new CompletedResult(asyncState, value, error);
            callback?.Invoke(result);
            return result;
        }

        private static object End(IAsyncResult result)
        {
            var completed = (CompletedResult)result;
            if (completed.Error != null)
                throw completed.Error;
            return completed.Result;
        }

        private void ChangeState(NetworkSessionState state, Action<NetworkSession> queue)
        {
            if (!IsHost)
                throw new InvalidOperationException("Only the host can start or end the game.");
            shared.State = state;
            foreach (NetworkSession view in shared.Views)
                view.events.Enqueue(() => queue(view));
        }

        private void Raise<T>(EventHandler<T> handler, T args) => handler?.Invoke(this, args);

        private void AddMember(SessionMember member)
        {
            NetworkGamer gamer = member.Owner == this
                ? new LocalNetworkGamer(this, member)
                : new NetworkGamer(this, member);
            gamers[member] = gamer;
            if (gamer is LocalNetworkGamer)
                local.Add((LocalNetworkGamer)gamer);
            events.Enqueue(() => Raise(GamerJoined, new GamerJoinedEventArgs(gamer)));
        }

        private void RemoveMember(SessionMember member)
        {
            NetworkGamer gamer = GamerFor(member);
            events.Enqueue(() => Raise(GamerLeft, new GamerLeftEventArgs(gamer)));
        }
    }
}
