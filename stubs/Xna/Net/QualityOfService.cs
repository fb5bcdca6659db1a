// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.Net
{
    public class QualityOfService
    {
        public bool IsAvailable { get; }
        public TimeSpan MinimumRoundtripTime { get; }
    }
}
