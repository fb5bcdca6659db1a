// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkGamer : Microsoft.Xna.Framework.GamerServices.Gamer
    {
        public bool IsLocal { get; }
    }
}
