// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public class AvailableNetworkSession
    {
        public int CurrentGamerCount { get; }
        public string HostGamertag { get; }
        public int OpenPrivateGamerSlots { get; }
        public int OpenPublicGamerSlots { get; }
        public QualityOfService QualityOfService { get; }
        public NetworkSessionProperties SessionProperties { get; }
    }
}
