// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSession : System.IDisposable
    {
        public GamerCollection<NetworkGamer> AllGamers { get; }
        public bool AllowHostMigration { get; set; }
        public bool AllowJoinInProgress { get; set; }
        public NetworkGamer Host { get; }
        public bool IsDisposed { get; }
        public bool IsEveryoneReady { get; }
        public bool IsHost { get; }
        public GamerCollection<LocalNetworkGamer> LocalGamers { get; }
        public int MaxGamers { get; }
        public GamerCollection<NetworkGamer> RemoteGamers { get; }
        public NetworkSessionProperties SessionProperties { get; }
        public NetworkSessionState SessionState { get; }
        public TimeSpan SimulatedLatency { get; set; }
        public float SimulatedPacketLoss { get; set; }
        public event EventHandler<GameEndedEventArgs> GameEnded;
        public event EventHandler<GameStartedEventArgs> GameStarted;
        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<HostChangedEventArgs> HostChanged;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;
        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
        public static NetworkSession EndCreate(IAsyncResult result) { throw new NotImplementedException(); }
        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result) { throw new NotImplementedException(); }
        public void EndGame() { throw new NotImplementedException(); }
        public static NetworkSession EndJoin(IAsyncResult result) { throw new NotImplementedException(); }
        public NetworkGamer FindGamerById(byte gamerId) { throw new NotImplementedException(); }
        public void StartGame() { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
    }
}
