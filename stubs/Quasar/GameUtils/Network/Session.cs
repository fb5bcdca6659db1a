// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Text;

namespace Quasar.GameUtils.Network
{
    public abstract class Session : System.IDisposable
    {
        protected ISessionProperties sessionProperties;
        public virtual int AllGamersCount { get; }
        public virtual bool AllowHostMigration { get; set; }
        public virtual bool AllowJoinInProgress { get; set; }
        public virtual INetworkGamer Host { get; }
        public virtual bool IsDisposed { get; }
        public virtual bool IsEveryoneReady { get; }
        public virtual bool IsHost { get; }
        public virtual int LocalGamersCount { get; }
        public virtual int MaxGamers { get; }
        public virtual SessionState SessionState { get; }
        public virtual float SimulatedLatency { get; set; }
        public virtual float SimulatedPacketLoss { get; set; }
        public virtual IPacketReader CreatePacketReader() { throw new NotImplementedException(); }
        public virtual IPacketWriter CreatePacketWriter() { throw new NotImplementedException(); }
        public virtual void Dispose() { throw new NotImplementedException(); }
        public virtual void EndGame() { throw new NotImplementedException(); }
        public virtual INetworkGamer FindGamerById(byte id) { throw new NotImplementedException(); }
        public virtual INetworkGamer GetGamer(int index) { throw new NotImplementedException(); }
        public virtual void GetHostAddress(StringBuilder builder) { throw new NotImplementedException(); }
        public virtual ILocalNetworkGamer GetLocalGamer(int index) { throw new NotImplementedException(); }
        protected void OnGameEnded(GameEndedEventArgs e) { throw new NotImplementedException(); }
        protected void OnGameStarted(GameStartedEventArgs e) { throw new NotImplementedException(); }
        protected void OnGamerJoined(GamerJoinedEventArgs e) { throw new NotImplementedException(); }
        protected void OnGamerLeft(GamerLeftEventArgs e) { throw new NotImplementedException(); }
        protected void OnHostChanged(HostChangedEventArgs e) { throw new NotImplementedException(); }
        protected void OnSessionEnded(SessionEndedEventArgs e) { throw new NotImplementedException(); }
        public virtual void StartGame() { throw new NotImplementedException(); }
        public virtual void Update() { throw new NotImplementedException(); }
    }
}
