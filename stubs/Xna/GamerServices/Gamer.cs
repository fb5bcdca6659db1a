// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        public string Gamertag { get; }
        public static SignedInGamerCollection SignedInGamers { get; }
        public object Tag { get; set; }
    }
}
