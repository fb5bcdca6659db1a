/*
 * Wraps an XNA AvailableNetworkSession as an IAvailableSession. The host gamertag and slot counts
 * are read straight from the session, while its properties are wrapped once when the wrapper is
 * built.
 */
using Microsoft.Xna.Framework.Net;
using Quasar.GameUtils.Network;

namespace Quasar.GameUtils.XBLIG.Network
{
    class XNAAvailableSession : IAvailableSession
    {
        XBLIGSessionProperties properties;
        AvailableNetworkSession session;

        public XNAAvailableSession(AvailableNetworkSession session)
        {
            this.session = session;
            properties = new XBLIGSessionProperties(session.SessionProperties);
        }

        public Microsoft.Xna.Framework.Net.AvailableNetworkSession Session
        {
            get { return session; }
        }

        public string HostGamertag
        {
            get { return session.HostGamertag; }
        }

        public int CurrentGamerCount
        {
            get { return session.CurrentGamerCount; }
        }

        public int OpenPrivateGamerSlots
        {
            get { return session.OpenPrivateGamerSlots; }
        }

        public int OpenPublicGamerSlots
        {
            get { return session.OpenPublicGamerSlots; }
        }

        public ISessionProperties SessionProperties
        {
            get { return properties; }
        }

        /// <summary>
        /// Despite the name, reports the minimum roundtrip time, cut to whole milliseconds: 42.7 ms
        /// gives 42.
        /// </summary>
        public int AverageRoundtripTime // in ms
        {
            get
            {
                // Returns -1 while quality-of-service data is not yet available;
                // IsAverageRoundtripTimeAvailable tells callers which case applies.
                if (!session.QualityOfService.IsAvailable)
                    return -1;

                return (int)session.QualityOfService.MinimumRoundtripTime.TotalMilliseconds;
            }
        }

        public bool IsAverageRoundtripTimeAvailable
        {
            get { return session.QualityOfService.IsAvailable; }
        }
    }
}
