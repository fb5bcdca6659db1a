/*
 * Shares highscores with other players by running a repeating cycle of XNA PlayerMatch sessions
 * from Update. The cycle searches for sessions carrying the game's identifier and joins one whose
 * host hasn't been met before; if none is joinable, it hosts a session for a single joiner. Once
 * connected, each side queues its non-fake highscores per remote gamer. SendData ships them in
 * version-tagged packets of up to eight, and UpdateLocalGamers feeds the records it receives into
 * AddScore. Errors, an end marker arriving at the joiner, or SESSION_MAX_LENGTH end the session
 * once queues drain, and session__SessionEnded then sets the back-offs. Network work waits for
 * base tasks to be idle, and CanStartTasks blocks tasks while networking.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quasar.GameUtils.Scores;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

using Exception = System.Exception;
using Quasar.Utils;
using Quasar.GameUtils.Tasks;

namespace Quasar.GameUtils.XBLIG.Scores
{
    /// <summary>
    /// An online score manager based on a XBLIG network session. Both simple highscore and 
    ///  state highscore sessions are managed, but only one session by game is allowed: chose
    ///  the tables carefully for faster updates.
    /// </summary>
    /// <typeparam name="T">The highscore type to use. Must have databear on: Highscore (for storing sessions), 
    ///  IComparable, IEquable, Type (for instancing)</typeparam>
    public abstract class XBLIGScoreManager<T> : ScoreManager<T>
        where T : XBLIGHighscore, IEquatable<T>, IComparable<T>, new()
    {
        /// <summary>
        /// Waits counted in the units of Timer.DefaultTimer.LastInterval: BACKOFF_TIME follows a
        /// failed or fruitless round and BACKOFF_TIME_SUCCESS a session that met a remote gamer.
        /// SESSION_MAX_LENGTH is how long a session runs before it is flagged to close, and
        /// NET_BACKOFF_TIME is the extra wait after any session ends.
        /// </summary>
        private const uint BACKOFF_TIME = 30 * 1000;
        private const uint BACKOFF_TIME_SUCCESS = 15 * 60 * 1000;
        private const uint SESSION_MAX_LENGTH = 5 * 60 * 1000;
        private const uint NET_BACKOFF_TIME = 5000;
        private const NetworkSessionType SessionType = NetworkSessionType.PlayerMatch;
        /// <summary>
        /// Records per outgoing packet; a receiver accepts at most 32 records from one packet.
        /// </summary>
        private const int PACKET_GROUP = 8;
        /// <summary>
        /// Starts non-zero, so the first search waits until 60 000 has counted down.
        /// </summary>
        private long backoffTime = 60 * 1000;
        /// <summary>
        /// Single-slot property table, used as the BeginFind filter and as a hosted session's
        /// properties, and compared with a joined session's properties. When it is null, null is
        /// passed to both calls and the comparison is skipped.
        /// </summary>
        private NetworkSessionProperties identifier;
        /// <summary>
        /// Reused for every packet. PacketReader and PacketWriter derive from BinaryReader and
        /// BinaryWriter, so highscore Read and Write take them directly.
        /// </summary>
        private PacketReader reader = new PacketReader();
        private PacketWriter writer = new PacketWriter();
        private bool enabled = true;
        /// <summary>
        /// isJoin and isCreate tell CheckAsyncStatus which End call matches async; with neither
        /// set, async is a find.
        /// </summary>
        private bool isJoin = false;
        private bool isCreate = false;
        /// <summary>
        /// Set once the session passes SESSION_MAX_LENGTH, or on a joined session when a packet
        /// starts with a byte other than Version; SendData ends the session when its queue is
        /// empty.
        /// </summary>
        private bool timeToDisconnect = false;
        /// <summary>
        /// First byte of every record packet; a packet starting with any other byte, including the
        /// lone zero SendData sends as an end marker, is not parsed.
        /// </summary>
        private const byte Version = 5;
        private long sessionDuration = 0;
        private long netBackoffTime = 0;
        /// <summary>
        /// Gamertags of hosts this instance joined and of remote gamers that joined its own
        /// sessions; a found session whose host is listed is never joined. This class only adds
        /// entries.
        /// </summary>
        private Dictionary<string, bool> previousHosts = new Dictionary<string, bool>();
        /// <summary>
        /// Per remote gamer, the records still to send, taken from the end of each list; the lists
        /// come from Pool and go back to it when removed.
        /// </summary>
        private Dictionary<NetworkGamer, List<T>> toSend = new Dictionary<NetworkGamer, List<T>>();
        private List<NetworkGamer> toRemoveList = new List<NetworkGamer>();
        /// <summary>
        /// One-element list reused as the local gamer argument to BeginFind and BeginCreate.
        /// </summary>
        private List<SignedInGamer> hostGamer = new List<SignedInGamer>(1);
        private StringBuilder receiveBuilder = new StringBuilder(64);
        /// <summary>
        /// Selects the back-off after a session ends: BACKOFF_TIME_SUCCESS if a remote gamer was
        /// met, otherwise BACKOFF_TIME.
        /// </summary>
        private bool usersConnected = false;
        private IAsyncResult async = null;
        private NetworkSession session = null;

        public bool IsJoin
        {
            get { return isJoin; }
        }

        public bool IsCreate
        {
            get { return isCreate; }
        }

        public long SessionDuration
        {
            get { return sessionDuration; }
        }

        public long BackoffTime
        {
            get { return backoffTime; }
        }

        public bool Enabled
        {
            get { return enabled; }
            // Turning it off tears down any pending call or session first; while it is false,
            // Update starts no network work.
            set
            {
                if (value != enabled)
                {
                    if (value == false)
                        StopImmediately();

                    enabled = value;
                }
            }
        }

        public bool UsingNetwork
        {
            get { return (session != null || async != null); }
        }

        public IAsyncResult Async
        {
            get { return async; }
        }

        public NetworkSession Session
        {
            get { return session; }
        }

        public Dictionary<string, bool> PreviousHosts
        {
            get { return previousHosts; }
        }

        public Dictionary<NetworkGamer, List<T>> ToSend
        {
            get { return toSend; }
        }

        /// <summary>
        /// Creates a new score manager for the especified game ids.
        /// </summary>
        /// <param name="identifier">The (key, value) identifer to store the global highscores in. key is the properties table id.
        /// value is the game identifier.</param>
        /// <param name="organizer">The organizer to use.</param>
        protected XBLIGScoreManager(KeyValuePair<int, int> identifier, ScoreOrganizer<T> organizer)
            :base(organizer)
        {
            // The table gets one slot: Key picks the property index and Value is stored there,
            // e.g. (0, 42) sets property 0 to 42.
            this.identifier = new NetworkSessionProperties();
            this.identifier[identifier.Key] = identifier.Value;

            this.storeGlobalData = true;
        }

        /// <summary>
        /// Creates a new score manager for the especified game ids.
        /// </summary>
        /// <param name="organizer">The organizer to use.</param>
        protected XBLIGScoreManager(ScoreOrganizer<T> organizer)
            : base(organizer)
        {
            this.identifier = null;

            this.storeGlobalData = true;
        }

        /// <summary>
        /// Finishes any pending asynchronous call with the End method that matches it, then tears
        /// down the active session through session__SessionEnded, which also sets the back-offs.
        /// Exceptions from either step are swallowed so disabling and disposal can complete.
        /// </summary>
        private void StopImmediately()
        {
            if (async != null)
            {
                try
                {
                    // A session created or joined meanwhile is left at once.
                    if (isCreate)
                        NetworkSession.EndCreate(async).Dispose();
                    else
                        if (isJoin)
                            NetworkSession.EndJoin(async).Dispose();
                        else
                            NetworkSession.EndFind(async);
                }
                catch (Exception)
                {
                }

                async = null;
                isJoin = false;
                isCreate = false;
            }

            if (session != null)
            {
                try
                {
                    session__SessionEnded(null, null);
                }
                catch (Exception)
                {
                }

                session = null;
            }
        }

        /// <summary>
        /// Tasks may start only with no session, no pending call and the network cool-down at zero.
        /// netBackoffTime counts down only after backoffTime, so tasks stay blocked for the whole
        /// back-off plus NET_BACKOFF_TIME after a session ends.
        /// </summary>
        protected override bool CanStartTasks
        {
            get 
            {
                return session == null && async == null && netBackoffTime == 0;
            }
        }
        public override void Update()
        {
            base.Update();

            if (session != null)
            {
                // Accumulates session time; past SESSION_MAX_LENGTH the session closes once the
                // send queue is empty.
                sessionDuration += Timer.DefaultTimer.LastInterval;
                if (sessionDuration > SESSION_MAX_LENGTH)
                    timeToDisconnect = true;
            }

            // The two waits run one after the other: after a session that met a remote gamer,
            // backoffTime drains 900 000 first, then netBackoffTime drains 5000, and only then
            // does the search logic run again.
            if (backoffTime > 0)
            {
                backoffTime = Math.Max(0, backoffTime - Timer.DefaultTimer.LastInterval);
                return;
            }
            if (netBackoffTime > 0)
            {
                netBackoffTime = Math.Max(0, netBackoffTime - Timer.DefaultTimer.LastInterval);
                return;
            }

            // No search starts before scores are loaded, although the countdowns above still run.
            if (dataLoaded == false)
                return;

            if (enabled == false)
                return;

            try
            {
                CheckFindOrCreate();
                CheckAsyncStatus();
            }
            catch (Exception)
            {
                // Any failure in the find, join or create handling drops the pending call and the
                // session reference and retries after BACKOFF_TIME.
                async = null;
                session = null;
                backoffTime = BACKOFF_TIME;
            }

            if (session != null)
            {
                try
                {
                    // The session pump and the data exchange run in UpdateSession through
                    // TaskManager.Exec on each Update while a session exists.
                    TaskManager.Exec(UpdateSession, null, (int)NET_BACKOFF_TIME);
                }
                catch (Exception)
                {
                    session = null;
                }
            }
        }

        /// <summary>
        /// session.Update raises the session's events, and session__SessionEnded may null the field
        /// during it, hence the second null check. Any exception from pumping, receiving or sending
        /// is handled as the session ending.
        /// </summary>
        private void UpdateSession(object parameters)
        {
            try
            {
                if (session == null)
                    return;

                if (session.IsDisposed == false)
                    session.Update();

                if (session == null)
                    return;

                UpdateLocalGamers();
                SendData();
            }
            catch (Exception)
            {
                session__SessionEnded(null, null);
            }
        }

        /// <summary>
        /// Starts a search only when fully idle. BACKOFF_TIME is set first and cleared only if a
        /// signed-in gamer may use online sessions, so with no such gamer the check repeats after a
        /// back-off; the first eligible gamer runs the search.
        /// </summary>
        private void CheckFindOrCreate()
        {
            if (session == null && async == null && AreTasksRunning == false && AreNewScoresPending == false)
            {
                backoffTime = BACKOFF_TIME;

                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    if (gamer.Privileges.AllowOnlineSessions)
                    {
                        hostGamer.Clear();
                        hostGamer.Add(gamer);

                        async = NetworkSession.BeginFind(SessionType, hostGamer, identifier, null, null);
                        backoffTime = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Completes the pending call once it has finished: a join, a create, or otherwise a find,
        /// which may in turn start a join or a create. Each branch clears async so later Updates
        /// see the new state.
        /// </summary>
        private void CheckAsyncStatus()
        {
            if (async != null && async.IsCompleted)
            {
                if (isJoin)
                {
                    isJoin = false;
                    session = NetworkSession.EndJoin(async);
                    async = null;
                    // The host is recorded before the property check, so a rejected session's host
                    // isn't joined again either.
                    previousHosts.Add(session.Host.Gamertag, true);

                    bool equals = true;
                    // Compares only the slots set in identifier, up to the shorter table: with
                    // identifier[0] = 42, a session whose property 0 is 42 passes, while null or
                    // 43 there fails.
                    for (int i = 0; identifier != null && i < Math.Min(identifier.Count, session.SessionProperties.Count); i++)
                    {
                        if (identifier[i] != null)
                        {
                            if (session.SessionProperties[i] != null)
                                equals = identifier[i] == session.SessionProperties[i];
                            else
                                equals = false;

                            if (equals == false)
                                break;
                        }
                    }
                    // A mismatch drops the session without the end handler, so no back-off
                    // applies: backoffTime is still 0 from BeginJoin, and the next Update searches
                    // again.
                    if (equals == false)
                    {
                        if (session.IsDisposed == false)
                            session.Dispose();
                        session = null;
                        return;
                    }

                    // The joiner queues every non-fake record of every period for the host.
                    List<T> new_list = Pool<List<T>>.Fetch();
                    new_list.Clear();
                    for (int k = 0; k < (int)ScorePeriod.Max; k++)
                    {
                        foreach (T highscore in AggregateHighscores((ScorePeriod)k))
                        {
                            if (highscore.IsFake == false)
                                new_list.Add(highscore);
                        }
                    }
                    toSend.Add(session.Host, new_list);

                    session.SessionEnded += session__SessionEnded;
                    session.GamerJoined += session_Join_GamerJoined;

                    // Voice is switched off from each local gamer to each remote one;
                    // session_Join_GamerJoined does the same for gamers arriving later.
                    foreach (LocalNetworkGamer local in session.LocalGamers)
                    {
                        foreach (NetworkGamer remote in session.RemoteGamers)
                            local.EnableSendVoice(remote, false);
                    }
                    usersConnected = true;
                    return;
                }
                if (isCreate)
                {
                    isCreate = false;
                    // As host, GamerJoined queues records for each joiner and GamerLeft drops
                    // them; usersConnected stays false until a remote gamer joins.
                    session = NetworkSession.EndCreate(async);
                    async = null;
                    session.GamerJoined += session__GamerJoined;
                    session.GamerLeft += session__GamerLeft;
                    session.SessionEnded += session__SessionEnded;
                    usersConnected = false;
                    return;
                }
                // BACKOFF_TIME stays in force unless a join or create is started below.
                backoffTime = BACKOFF_TIME;
                AvailableNetworkSessionCollection collection = NetworkSession.EndFind(async);
                async = null;

                foreach (AvailableNetworkSession availableSession in collection)
                {
                    if (previousHosts.ContainsKey(availableSession.HostGamertag) == false)
                    {
                        isJoin = true;
                        async = NetworkSession.BeginJoin(availableSession, null, null);
                        backoffTime = 0;
                        break;
                    }
                }

                // Hosts only when nothing was joinable and the Total period holds scores; the
                // session allows two gamers, the host and one joiner, with no private slots.
                if (isJoin == false && AggregateHighscores(ScorePeriod.Total).Count > 0)
                {
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        if (gamer.Privileges.AllowOnlineSessions)
                        {
                            hostGamer.Clear();
                            hostGamer.Add(gamer);

                            async = NetworkSession.BeginCreate(SessionType, hostGamer, 2, 0, identifier, null, null);
                            isCreate = true;
                            backoffTime = 0;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drains up to 20 packets per local gamer per call, reading records from each until it
        /// ends, at most 32 per packet. A record whose Read fails stops that packet; an exception
        /// stops reading for this local gamer and leaves further packets for the next call.
        /// </summary>
        private void UpdateLocalGamers()
        {
            foreach (LocalNetworkGamer localGamer in session.LocalGamers)
            {
                NetworkGamer sender = null;
                const int max_loops = 20;
                int k = 0;

                while (localGamer.IsDataAvailable)
                {
                    localGamer.ReceiveData(reader, out sender);

                    byte version = reader.ReadByte();

                    // A wrong first byte, such as the zero end marker, flags a joiner to
                    // disconnect and sets the flag to false on the host.
                    if (version != Version)
                        timeToDisconnect = !session.IsHost;
                    else
                    {
                        try
                        {
                            uint j = 0;
                            while (reader.Position < reader.Length)
                            {
                                const uint MAX_SUCCESIVE_PACKETS = 32;

                                T pack = CreateEmptyHighScore();

                                if (pack.Read(reader) == false)
                                    break;

                                // Records reach AddScore already marked non-local and non-fake by
                                // XBLIGHighscore.Read.
                                AddScore(pack);
                                j++;

                                if (j >= MAX_SUCCESIVE_PACKETS)
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                    if (++k >= max_loops)
                        break;
                }
            }
        }

        /// <summary>
        /// Each call sends at most one packet per queued gamer through the first local gamer, so at
        /// least one local gamer must exist. A list of 19 records goes out as 8, 8 and 3 on three
        /// calls; the fourth finds it empty, sends the zero end marker and removes it. A flagged
        /// disconnect waits until no queue remains.
        /// </summary>
        private void SendData()
        {
            if (toSend.Count > 0)
            {
                toRemoveList.Clear();
                foreach (var kvp in toSend)
                {
                    if (kvp.Value.Count == 0)
                    {
                        writer.Write((byte)0);
                        session.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder, kvp.Key);
                        toRemoveList.Add(kvp.Key);
                    }
                    else
                    {
                        int rem = Math.Min(PACKET_GROUP, kvp.Value.Count);

                        if (rem > 0)
                        {
                            writer.Write(Version);
                            for (int k = 0; k < rem; k++)
                            {
                                var score = kvp.Value[kvp.Value.Count - 1];
                                score.Write(writer);
                                kvp.Value.RemoveAt(kvp.Value.Count - 1);
                            }
                            try
                            {
                                session.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder, kvp.Key);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                // Entries are removed after the loop because a dictionary can't change while it is
                // enumerated.
                foreach (var remove in toRemoveList)
                {
                    List<T> list = toSend[remove];
                    list.Clear();
                    Pool<List<T>>.Insert(list);
                    toSend.Remove(remove);
                }
            }
            else
                if (timeToDisconnect == true)
                session__SessionEnded(null, null);
        }

        /// <summary>
        /// Joined side: switches voice off from the local gamers to each remote gamer arriving
        /// after the join.
        /// </summary>
        void session_Join_GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            if (e.Gamer.IsLocal == false)
            {
                foreach (LocalNetworkGamer local in session.LocalGamers)
                    local.EnableSendVoice(e.Gamer, false);
            }
        }

        /// <summary>
        /// Handles the XNA event and is also called directly with nulls. It unhooks the GamerJoined
        /// handler matching the session's role, resets the duration and flag, disposes the session,
        /// returns queued lists to Pool and sets both back-offs. Teardown errors are ignored so the
        /// back-offs still get set.
        /// </summary>
        void session__SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            try
            {
                if (session != null)
                {
                    if (session.IsHost)
                        session.GamerJoined -= session__GamerJoined;
                    else
                        session.GamerJoined -= session_Join_GamerJoined;

                    session.SessionEnded -= session__SessionEnded;

                    sessionDuration = 0;
                    timeToDisconnect = false;

                    if (session.IsDisposed == false)
                        session.Dispose();

                    session = null;
                }
            }
            catch { }

            foreach (var kvp in toSend)
            {
                kvp.Value.Clear();
                Pool<List<T>>.Insert(kvp.Value);
            }
            toSend.Clear();

            if (usersConnected == true)
                backoffTime = BACKOFF_TIME_SUCCESS;
            else
                backoffTime = BACKOFF_TIME;

            netBackoffTime = NET_BACKOFF_TIME;
        }

        /// <summary>
        /// Drops the departed gamer's queue so SendData no longer addresses them, returning the
        /// list to Pool.
        /// </summary>
        void session__GamerLeft(object sender, GamerLeftEventArgs e)
        {
            if (toSend.ContainsKey(e.Gamer))
            {
                var scores = toSend[e.Gamer];
                scores.Clear();

                Pool<List<T>>.Insert(scores);
                toSend.Remove(e.Gamer);
            }
        }

        /// <summary>
        /// Host side: for a remote joiner, voice is switched off, the gamertag is recorded so this
        /// instance won't join a session it hosts, and every non-fake record is queued for it. A
        /// local gamer joining changes nothing.
        /// </summary>
        void session__GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            if (e.Gamer.IsLocal == false)
            {
                foreach (LocalNetworkGamer local in session.LocalGamers)
                    local.EnableSendVoice(e.Gamer, false);

                if (previousHosts.ContainsKey(e.Gamer.Gamertag) == false)
                    previousHosts.Add(e.Gamer.Gamertag, true);
            }
            else
                return;

            usersConnected = true;

            List<T> new_list = Pool<List<T>>.Fetch();
            new_list.Clear();
            int capacity = 0;
            for (int k = 0; k < (int)ScorePeriod.Max; k++)
                capacity += AggregateHighscores((ScorePeriod)k).Count;

            // The capacity counts fake records too, so it is an upper bound on what is added.
            new_list.Capacity = capacity;
            for (int k = 0; k < (int)ScorePeriod.Max; k++)
            {
                foreach (T highscore in AggregateHighscores((ScorePeriod)k))
                {
                    if (highscore.IsFake == false)
                        new_list.Add(highscore);
                }
            }
            toSend.Add(e.Gamer, new_list);
        }

        /// <summary>
        /// Pending calls and the session are stopped before the base disposes.
        /// </summary>
        public override void Dispose()
        {
            StopImmediately();

            base.Dispose();
        }
    }
}
