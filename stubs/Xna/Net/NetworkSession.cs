// Stand-in for XNA's network session, kept to this process (no network traffic). A created session is
// listed until its host leaves it; a search finds the listed sessions of its type whose properties match
// and that have a free public slot; joining one adds the searching gamers to it. Every side (the host's,
// each joiner's) has its own session object and gamer objects; the settings are the host side's.
// Searches, creation and joining complete at once; a packet sent to a gamer waits in that gamer's queue;
// events are raised by each side's Update.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSession : IDisposable
    {
        private static readonly List<NetworkSession> hostedSessions = new List<NetworkSession>();
        private static byte nextGamerId;

        private readonly NetworkSession hostSide;
        private readonly List<NetworkSession> sides = new List<NetworkSession>();
        private readonly NetworkSessionType sessionType;
        private readonly NetworkSessionProperties sessionProperties;
        private readonly int maxGamers;
        private readonly int privateGamerSlots;
        private readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly List<NetworkGamer> remoteGamers = new List<NetworkGamer>();
        private readonly List<Action> pendingEvents = new List<Action>();
        private byte hostGamerId;

        public event EventHandler<GameEndedEventArgs> GameEnded;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<HostChangedEventArgs> HostChanged;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        private NetworkSession(NetworkSessionType sessionType, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            hostSide = this;
            sides.Add(this);
            this.sessionType = sessionType;
            this.maxGamers = maxGamers;
            this.privateGamerSlots = privateGamerSlots;
            this.sessionProperties = new NetworkSessionProperties(sessionProperties);
            Init();
        }

        private NetworkSession(NetworkSession hostSide)
        {
            this.hostSide = hostSide;
            Init();
        }

        private void Init()
        {
            AllGamers = new GamerCollection<NetworkGamer>(allGamers);
            LocalGamers = new GamerCollection<LocalNetworkGamer>(localGamers);
            RemoteGamers = new GamerCollection<NetworkGamer>(remoteGamers);
            SessionState = NetworkSessionState.Lobby;
        }

        public GamerCollection<NetworkGamer> AllGamers { get; private set; }

        public GamerCollection<LocalNetworkGamer> LocalGamers { get; private set; }

        public GamerCollection<NetworkGamer> RemoteGamers { get; private set; }

        /// <summary>
        /// Stored only: nothing here reads this or AllowJoinInProgress, so a departing host always
        /// ends the session and a search also lists a session that is playing, where XNA applies
        /// both settings.
        /// </summary>
        public bool AllowHostMigration { get; set; }

        public bool AllowJoinInProgress { get; set; }

        public NetworkGamer Host
        {
            get { return FindGamerById(hostSide.hostGamerId); }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>Nobody here can mark themselves ready, so not everyone is.</summary>
        public bool IsEveryoneReady { get; }

        public bool IsHost
        {
            get { return hostSide == this; }
        }

        public int MaxGamers
        {
            get { return hostSide.maxGamers; }
        }

        public NetworkSessionProperties SessionProperties
        {
            get { return hostSide.sessionProperties; }
        }

        public NetworkSessionState SessionState { get; private set; }

        /// <summary>
        /// Stored only, like SimulatedPacketLoss: packets reach the queue at once and none are
        /// lost, where XNA delays and drops packets by these values.
        /// </summary>
        public TimeSpan SimulatedLatency { get; set; }

        public float SimulatedPacketLoss { get; set; }

        internal int PrivateGamerSlots
        {
            get { return hostSide.privateGamerSlots; }
        }

        internal int OpenPublicGamerSlots
        {
            get { return Math.Max(0, MaxGamers - PrivateGamerSlots - allGamers.Count); }
        }

        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties, AsyncCallback callback, object asyncState)
        {
            NetworkSession session = new NetworkSession(sessionType, maxGamers, privateGamerSlots, sessionProperties);
            bool first = true;
            foreach (SignedInGamer gamer in localGamers)
            {
                byte id = nextGamerId++;
                if (first)
                    session.hostGamerId = id;
                first = false;
                session.AddGamer(new LocalNetworkGamer(session, id, gamer.Gamertag));
            }
            hostedSessions.Add(session);
            return CompletedAsyncResult.Complete(session, callback, asyncState);
        }

        public static NetworkSession EndCreate(IAsyncResult result)
        {
            return (NetworkSession)End(result);
        }

        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            foreach (NetworkSession session in hostedSessions)
            {
                if (session.sessionType == sessionType && session.OpenPublicGamerSlots > 0 && session.sessionProperties.Matches(searchProperties))
                    found.Add(new AvailableNetworkSession(session, new List<SignedInGamer>(localGamers)));
            }
            return CompletedAsyncResult.Complete(new AvailableNetworkSessionCollection(found), callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return (AvailableNetworkSessionCollection)End(result);
        }

        /// <summary>Joins with the gamers that searched; fails (at EndJoin) if the session has ended or is full.</summary>
        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object asyncState)
        {
            NetworkSession host = availableSession.Session;
            // Failure completes with an InvalidOperationException that EndJoin throws; XNA's
            // EndJoin throws NetworkSessionJoinException instead.
            if (hostedSessions.Contains(host) == false || host.OpenPublicGamerSlots < availableSession.LocalGamers.Count)
                return CompletedAsyncResult.Complete(new InvalidOperationException("The session has ended or is full."), callback, asyncState);

            NetworkSession side = new NetworkSession(host);
            foreach (NetworkGamer gamer in host.allGamers)
                side.AddGamer(new NetworkGamer(gamer.Id, gamer.Gamertag, false));
            foreach (SignedInGamer gamer in availableSession.LocalGamers)
            {
                byte id = nextGamerId++;
                foreach (NetworkSession other in host.sides)
                    other.AddGamer(new NetworkGamer(id, gamer.Gamertag, false));
                side.AddGamer(new LocalNetworkGamer(side, id, gamer.Gamertag));
            }
            host.sides.Add(side);
            return CompletedAsyncResult.Complete(side, callback, asyncState);
        }

        public static NetworkSession EndJoin(IAsyncResult result)
        {
            return (NetworkSession)End(result);
        }

        public NetworkGamer FindGamerById(byte gamerId)
        {
            foreach (NetworkGamer gamer in allGamers)
            {
                if (gamer.Id == gamerId)
                    return gamer;
            }
            return null;
        }

        /// <summary>
        /// Any side may call this, in any state, and EndGame likewise; XNA lets only the host start
        /// or end the game, and only from the matching state.
        /// </summary>
        public void StartGame()
        {
            foreach (NetworkSession side in hostSide.sides)
            {
                side.SessionState = NetworkSessionState.Playing;
                side.Raise(() => side.GameStarted?.Invoke(side, new GameStartedEventArgs()));
            }
        }

        public void EndGame()
        {
            foreach (NetworkSession side in hostSide.sides)
            {
                side.SessionState = NetworkSessionState.Lobby;
                side.Raise(() => side.GameEnded?.Invoke(side, new GameEndedEventArgs()));
            }
        }

        /// <summary>Raises the events that happened since the last Update.</summary>
        public void Update()
        {
            Action[] events = pendingEvents.ToArray();
            pendingEvents.Clear();
            foreach (Action raise in events)
            {
                if (IsDisposed)
                    break;
                raise();
            }
        }

        /// <summary>Leaves the session; when the host leaves, the session ends for every side.</summary>
        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;

            List<NetworkSession> others = hostSide.sides;
            if (others.Remove(this) == false)
                return;

            if (IsHost)
            {
                hostedSessions.Remove(this);
                foreach (NetworkSession side in others)
                {
                    side.SessionState = NetworkSessionState.Ended;
                    side.Raise(() => side.SessionEnded?.Invoke(side, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession)));
                }
                others.Clear();
                return;
            }

            foreach (NetworkSession side in others)
            {
                foreach (LocalNetworkGamer gamer in localGamers)
                    side.RemoveGamer(gamer.Id);
            }
        }

        /// <summary>
        /// The packet enters the recipient's queue during the send, so it can be read before any
        /// Update; XNA moves packets during Update.
        /// </summary>
        internal void Deliver(LocalNetworkGamer sender, byte[] data, NetworkGamer recipient)
        {
            if (hostSide.sides.Contains(this) == false)
                return;

            foreach (NetworkSession side in hostSide.sides)
            {
                LocalNetworkGamer target = side.FindGamerById(recipient.Id) as LocalNetworkGamer;
                if (target != null)
                    target.Receive(data, side.FindGamerById(sender.Id));
            }
        }

        private void AddGamer(NetworkGamer gamer)
        {
            allGamers.Add(gamer);
            if (gamer.IsLocal)
                localGamers.Add((LocalNetworkGamer)gamer);
            else
                remoteGamers.Add(gamer);
            Raise(() => GamerJoined?.Invoke(this, new GamerJoinedEventArgs(gamer)));
        }

        private void RemoveGamer(byte id)
        {
            NetworkGamer gamer = FindGamerById(id);
            allGamers.Remove(gamer);
            remoteGamers.Remove(gamer);
            Raise(() => GamerLeft?.Invoke(this, new GamerLeftEventArgs(gamer)));
        }

        private void Raise(Action raise)
        {
            pendingEvents.Add(raise);
        }

        /// <summary>A failure is kept as the completed result and thrown here.</summary>
        private static object End(IAsyncResult result)
        {
            object value = ((CompletedAsyncResult)result).Result;
            Exception error = value as Exception;
            if (error != null)
                throw error;
            return value;
        }
    }
}
