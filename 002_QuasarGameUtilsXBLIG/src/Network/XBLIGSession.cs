/*
 * Wraps an XNA NetworkSession behind the library's Session abstraction. Properties and calls such
 * as StartGame, Update and the gamer counts pass straight through to the XNA session. The
 * constructor hooks six XNA session events, and their handlers re-raise them as the library's own
 * event types. Every gamer this class hands out goes through GetGamerFor, which creates one
 * wrapper per XNA gamer and caches it in the gamer's Tag, so repeated lookups return the same
 * object. Dispose disposes the inner session and nulls it, after which IsDisposed reports true.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    class XBLIGSession : Session
    {
        /// <summary>
        /// The wrapped XNA session; Dispose sets it to null, so every member except IsDisposed and
        /// Dispose needs it to still be set.
        /// </summary>
        private NetworkSession session;

        public XBLIGSession(NetworkSession session)
        {
            this.session = session;

            session.GameEnded += session_GameEnded;
            session.GamerJoined += session_GamerJoined;
            session.GamerLeft += session_GamerLeft;
            session.GameStarted += session_GameStarted;
            session.HostChanged += session_HostChanged;
            session.SessionEnded += session_SessionEnded;

            // The property table is wrapped once here, around the XNA session's own
            // SessionProperties, and stored in the base's sessionProperties field.
            sessionProperties = new XBLIGSessionProperties(session.SessionProperties);
        }

        private void session_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            // XBLIGNetworkInterface.EndReason maps XNA's end reason to the library's value.
            OnSessionEnded(new SessionEndedEventArgs(XBLIGNetworkInterface.EndReason(e.EndReason)));
        }

        private void session_HostChanged(object sender, Microsoft.Xna.Framework.Net.HostChangedEventArgs e)
        {
            // The new host goes through GetGamerFor, so handlers receive the same cached wrapper
            // that Host returns.
            OnHostChanged(new Quasar.GameUtils.Network.HostChangedEventArgs(GetGamerFor(e.NewHost)));
        }

        private void session_GameStarted(object sender, Microsoft.Xna.Framework.Net.GameStartedEventArgs e)
        {
            OnGameStarted(new Quasar.GameUtils.Network.GameStartedEventArgs());
        }

        private void session_GamerLeft(object sender, Microsoft.Xna.Framework.Net.GamerLeftEventArgs e)
        {
            OnGamerLeft(new Quasar.GameUtils.Network.GamerLeftEventArgs(GetGamerFor(e.Gamer)));
        }

        private void session_GamerJoined(object sender, Microsoft.Xna.Framework.Net.GamerJoinedEventArgs e)
        {
            OnGamerJoined(new Quasar.GameUtils.Network.GamerJoinedEventArgs(GetGamerFor(e.Gamer)));
        }

        private void session_GameEnded(object sender, Microsoft.Xna.Framework.Net.GameEndedEventArgs e)
        {
            OnGameEnded(new Quasar.GameUtils.Network.GameEndedEventArgs());
        }

        public override IPacketReader CreatePacketReader()
        {
            return new XNAPacketReader(new PacketReader());
        }

        public override IPacketWriter CreatePacketWriter()
        {
            return new XNAPacketWriter(new PacketWriter());
        }

        /// <summary>
        /// Picks the wrapper type by the gamer's runtime type: a LocalNetworkGamer gets an
        /// XBLIGLocalNetworkGamer, so the LocalNetworkGamer overload can later cast the same Tag
        /// back. Tag must hold only wrappers made here, or the casts throw InvalidCastException. A
        /// null gamer yields null.
        /// </summary>
        public XBLIGNetworkGamer GetGamerFor(NetworkGamer gamer)
        {
            if (gamer == null)
                return null;

            if (gamer.Tag != null)
                return (XBLIGNetworkGamer)gamer.Tag;

            if (gamer is LocalNetworkGamer)
            {
                XBLIGLocalNetworkGamer new_xblig_gamer = new XBLIGLocalNetworkGamer(this, (LocalNetworkGamer)gamer);
                gamer.Tag = new_xblig_gamer;
                return new_xblig_gamer;
            }

            XBLIGNetworkGamer xblig_gamer = new XBLIGNetworkGamer(this, gamer);
            gamer.Tag = xblig_gamer;
            return xblig_gamer;
        }

        /// <summary>
        /// Overload resolution picks this one when the argument's static type is LocalNetworkGamer,
        /// as in GetLocalGamer. It shares the Tag cache with the other overload, so either path
        /// returns one wrapper per gamer.
        /// </summary>
        public XBLIGLocalNetworkGamer GetGamerFor(LocalNetworkGamer gamer)
        {
            if (gamer == null)
                return null;

            if (gamer.Tag != null)
                return (XBLIGLocalNetworkGamer)gamer.Tag;

            XBLIGLocalNetworkGamer xblig_gamer = new XBLIGLocalNetworkGamer(this, gamer);
            gamer.Tag = xblig_gamer;
            return xblig_gamer;
        }

        public override bool IsEveryoneReady
        {
	        get 
	        {
                return session.IsEveryoneReady;
	        }
        }

        public override int MaxGamers
        {
            get
            {
                return session.MaxGamers;
            }
        }

        public override bool IsHost
        {
            get
            {
                return session.IsHost;
            }
        }

        /// <summary>
        /// A null result from the XNA lookup passes through GetGamerFor and comes back as null.
        /// </summary>
        public override INetworkGamer FindGamerById(byte id)
        {
            NetworkGamer gamer = session.FindGamerById(id);

            return GetGamerFor(gamer);
        }

        public override SessionState SessionState
        {
            get 
            {
                return XBLIGNetworkInterface.SessionState(session.SessionState);
            }
        }

        public override void StartGame()
        {
            session.StartGame();
        }

        public override void EndGame()
        {
            session.EndGame();
        }

        public override void Update()
        {
            session.Update();
        }

        public override INetworkGamer Host
        {
            get 
            {
                return GetGamerFor(session.Host);
            }
        }

        public override void GetHostAddress(System.Text.StringBuilder builder)
        {
        }

        public override bool AllowHostMigration
        {
            get
            {
                return session.AllowHostMigration;
            }
            set
            {
                session.AllowHostMigration = value;
            }
        }

        public override bool AllowJoinInProgress
        {
            get
            {
                return session.AllowJoinInProgress;
            }
            set
            {
                session.AllowJoinInProgress = value;
            }
        }

        /// <summary>
        /// index must lie below AllGamersCount; the wrapper comes from the same Tag cache.
        /// </summary>
        public override INetworkGamer GetGamer(int index)
        {
            NetworkGamer gamer = session.AllGamers[index];
            return GetGamerFor(gamer);
        }

        public override int AllGamersCount
        {
            get
            {
                return session.AllGamers.Count;
            }
        }

        public override ILocalNetworkGamer GetLocalGamer(int index)
        {
            LocalNetworkGamer gamer = session.LocalGamers[index];
            return GetGamerFor(gamer);
        }

        public override float SimulatedPacketLoss
        {
            get
            {
                return session.SimulatedPacketLoss;
            }
            set
            {
                session.SimulatedPacketLoss = value;
            }
        }

        /// <summary>
        /// Exposed as a float count of milliseconds: setting 150 stores
        /// TimeSpan.FromMilliseconds(150), and reading it back gives 150.
        /// </summary>
        public override float SimulatedLatency
        {
            get
            {
                return (float)session.SimulatedLatency.TotalMilliseconds;
            }
            set
            {
                session.SimulatedLatency = TimeSpan.FromMilliseconds(value);
            }
        }

        public override int LocalGamersCount
        {
            get
            {
                return session.LocalGamers.Count;
            }
        }

        public override bool IsDisposed
        {
            get
            {
                // Also true once Dispose has nulled the field, so it can still be queried after
                // disposal.
                return session == null || session.IsDisposed;
            }
        }

        public override void Dispose()
        {
            // The null check makes a second Dispose skip straight to base.Dispose.
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
            base.Dispose();
        }
    }
}
