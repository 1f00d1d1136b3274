// Stand-in for the console's sign-in and profile services (Microsoft.Xna.Framework.GamerServices):
// profiles, the pads they are signed in on and their sign-out event. There is no real profile
// service here; a test signs profiles in and out through SignedInGamer's own static members.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A player known by a gamertag. Other stand-ins (network gamers) derive from it.
    /// </summary>
    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        protected Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public string Gamertag { get; protected internal set; }

        public object Tag { get; set; }

        /// <summary>
        /// The profiles signed in on this machine, one per pad at most.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    /// <summary>
    /// A profile signed in on one of the four pads.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        /// <summary>
        /// Raised after a profile signs out.
        /// </summary>
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        SignedInGamer(PlayerIndex pad, string gamertag, bool signedInToLive, bool allowOnlineSessions)
            : base(gamertag)
        {
            PlayerIndex = pad;
            IsSignedInToLive = signedInToLive;
            Privileges = new GamerPrivileges(allowOnlineSessions);
            Presence = new GamerPresence();
        }

        public PlayerIndex PlayerIndex { get; private set; }

        public bool IsSignedInToLive { get; private set; }

        public GamerPrivileges Privileges { get; private set; }

        public GamerPresence Presence { get; private set; }

        /// <summary>
        /// Stand-in only: signs a profile in on a pad. If the pad already has one, that one is
        /// returned unchanged.
        /// </summary>
        public static SignedInGamer SignIn(PlayerIndex pad, string gamertag, bool signedInToLive, bool allowOnlineSessions)
        {
            SignedInGamer gamer = SignedInGamers[pad];
            if (gamer == null)
            {
                gamer = new SignedInGamer(pad, gamertag, signedInToLive, allowOnlineSessions);
                SignedInGamers.Set(pad, gamer);
            }
            return gamer;
        }

        /// <summary>
        /// Stand-in only: signs out the profile on a pad, if any, and raises SignedOut.
        /// </summary>
        public static void SignOut(PlayerIndex pad)
        {
            SignedInGamer gamer = SignedInGamers[pad];
            if (gamer == null)
                return;

            SignedInGamers.Set(pad, null);
            if (SignedOut != null)
                SignedOut(null, new SignedOutEventArgs(gamer));
        }

        /// <summary>
        /// Stand-in only: signs out every profile, raising SignedOut for each.
        /// </summary>
        public static void SignOutAll()
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
                SignOut(pad);
        }
    }

    /// <summary>
    /// The signed-in profiles, in pad order.
    /// </summary>
    public class SignedInGamerCollection : IEnumerable<SignedInGamer>
    {
        readonly SignedInGamer[] byPad = new SignedInGamer[4];

        internal SignedInGamerCollection()
        {
        }

        public int Count
        {
            get
            {
                int count = 0;
                foreach (SignedInGamer gamer in this)
                    count++;
                return count;
            }
        }

        /// <summary>
        /// The profile signed in on a pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return byPad[(int)index]; }
        }

        internal void Set(PlayerIndex index, SignedInGamer gamer)
        {
            byPad[(int)index] = gamer;
        }

        public IEnumerator<SignedInGamer> GetEnumerator()
        {
            foreach (SignedInGamer gamer in byPad)
            {
                if (gamer != null)
                    yield return gamer;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Carries the profile that signed out.
    /// </summary>
    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    /// <summary>
    /// What a profile is allowed to do.
    /// </summary>
    public class GamerPrivileges
    {
        internal GamerPrivileges(bool allowOnlineSessions)
        {
            AllowOnlineSessions = allowOnlineSessions;
        }

        public bool AllowOnlineSessions { get; private set; }
    }

    /// <summary>
    /// The status line other players see for a profile.
    /// </summary>
    public class GamerPresence
    {
        internal GamerPresence()
        {
        }

        public GamerPresenceMode PresenceMode { get; set; }
    }

    public enum GamerPresenceMode
    {
        None,
        Multiplayer,
        WaitingForPlayers,
        WaitingInLobby,
    }
}
