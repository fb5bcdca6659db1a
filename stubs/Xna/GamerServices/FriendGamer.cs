// Stand-in for XNA's friend gamer. Nobody is signed in to an online service, so there are none.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendGamer : Gamer
    {
    }
}
