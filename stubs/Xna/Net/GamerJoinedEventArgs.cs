// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public class GamerJoinedEventArgs : System.EventArgs
    {
        public NetworkGamer Gamer { get; }
    }
}
