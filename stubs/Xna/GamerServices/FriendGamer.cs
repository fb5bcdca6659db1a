// Stand-in for XNA's friend gamer. No profile has friends, so there are none.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class FriendGamer : Gamer
    {
    }
}
