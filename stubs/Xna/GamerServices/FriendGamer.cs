// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendGamer : Microsoft.Xna.Framework.GamerServices.Gamer
    {
    }
}
