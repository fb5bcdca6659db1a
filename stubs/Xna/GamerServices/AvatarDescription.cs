// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class AvatarDescription
    {
        public AvatarDescription(byte[] data) { throw new NotImplementedException(); }
        public AvatarBodyType BodyType { get; }
        public float Height { get; }
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state) { throw new NotImplementedException(); }
        public static AvatarDescription CreateRandom() { throw new NotImplementedException(); }
        public static AvatarDescription CreateRandom(AvatarBodyType bodyType) { throw new NotImplementedException(); }
        public static AvatarDescription EndGetFromGamer(IAsyncResult result) { throw new NotImplementedException(); }
    }
}
