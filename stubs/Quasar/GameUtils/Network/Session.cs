// Stand-in for the engine's network session: what a platform's session offers (its gamers, state and
// packets), filled in by the platform's subclass, which reports the session's events through On*.
using System;
using System.Text;

namespace Quasar.GameUtils.Network
{
    public abstract class Session : IDisposable
    {
        protected ISessionProperties sessionProperties;

        public event EventHandler<GameEndedEventArgs> GameEnded;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<HostChangedEventArgs> HostChanged;
        public event EventHandler<SessionEndedEventArgs> SessionEnded;

        public abstract int AllGamersCount { get; }
        public abstract bool AllowHostMigration { get; set; }
        public abstract bool AllowJoinInProgress { get; set; }
        public abstract INetworkGamer Host { get; }
        public abstract bool IsDisposed { get; }
        public abstract bool IsEveryoneReady { get; }
        public abstract bool IsHost { get; }
        public abstract int LocalGamersCount { get; }
        public abstract int MaxGamers { get; }
        public abstract SessionState SessionState { get; }
        public abstract float SimulatedLatency { get; set; }
        public abstract float SimulatedPacketLoss { get; set; }

        public abstract IPacketReader CreatePacketReader();
        public abstract IPacketWriter CreatePacketWriter();
        public abstract void EndGame();
        public abstract INetworkGamer FindGamerById(byte id);
        public abstract INetworkGamer GetGamer(int index);
        public abstract void GetHostAddress(StringBuilder builder);
        public abstract ILocalNetworkGamer GetLocalGamer(int index);
        public abstract void StartGame();
        public abstract void Update();

        public virtual void Dispose()
        {
        }

        protected void OnGameEnded(GameEndedEventArgs e)
        {
            GameEnded?.Invoke(this, e);
        }

        protected void OnGameStarted(GameStartedEventArgs e)
        {
            GameStarted?.Invoke(this, e);
        }

        protected void OnGamerJoined(GamerJoinedEventArgs e)
        {
            GamerJoined?.Invoke(this, e);
        }

        protected void OnGamerLeft(GamerLeftEventArgs e)
        {
            GamerLeft?.Invoke(this, e);
        }

        protected void OnHostChanged(HostChangedEventArgs e)
        {
            HostChanged?.Invoke(this, e);
        }

        protected void OnSessionEnded(SessionEndedEventArgs e)
        {
            SessionEnded?.Invoke(this, e);
        }
    }
}
