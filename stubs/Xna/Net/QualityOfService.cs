// Stand-in for XNA's quality of service of a found session: sessions are in this process, so it is
// known at once and the round trip takes no time.
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class QualityOfService
    {
        public bool IsAvailable
        {
            get { return true; }
        }

        public TimeSpan MinimumRoundtripTime
        {
            get { return TimeSpan.Zero; }
        }
    }
}
