// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionEndedEventArgs : System.EventArgs
    {
        public NetworkSessionEndReason EndReason { get; }
    }
}
