// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public class HostChangedEventArgs : System.EventArgs
    {
        public NetworkGamer NewHost { get; }
    }
}
