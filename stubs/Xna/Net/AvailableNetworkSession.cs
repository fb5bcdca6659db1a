// Stand-in for XNA's found session: what a search saw of a session hosted in this process, and whom it
// would join with.
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class AvailableNetworkSession
    {
        internal AvailableNetworkSession(NetworkSession session, List<SignedInGamer> localGamers)
        {
            Session = session;
            LocalGamers = localGamers;
            CurrentGamerCount = session.AllGamers.Count;
            HostGamertag = session.Host.Gamertag;
            // Holds all the private slots; XNA counts only the open ones.
            OpenPrivateGamerSlots = session.PrivateGamerSlots;
            OpenPublicGamerSlots = session.OpenPublicGamerSlots;
            QualityOfService = new QualityOfService();
            SessionProperties = new NetworkSessionProperties(session.SessionProperties);
        }

        internal NetworkSession Session { get; }

        internal List<SignedInGamer> LocalGamers { get; }

        public int CurrentGamerCount { get; }

        public string HostGamertag { get; }

        public int OpenPrivateGamerSlots { get; }

        public int OpenPublicGamerSlots { get; }

        public QualityOfService QualityOfService { get; }

        public NetworkSessionProperties SessionProperties { get; }
    }
}
