// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public class SignedOutEventArgs : System.EventArgs
    {
        public SignedInGamer Gamer { get; }
    }
}
