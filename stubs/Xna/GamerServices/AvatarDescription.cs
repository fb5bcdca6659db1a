// Stand-in for XNA's avatar description. Descriptions from data keep their bytes as given (the game's
// are blank placeholders); the stand-in reads nothing from them, and every avatar has one height.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class AvatarDescription
    {
        private const float StandardHeight = 1.75f;

        private readonly byte[] data;

        public AvatarDescription(byte[] data)
        {
            this.data = data;
            Height = StandardHeight;
        }

        private AvatarDescription(AvatarBodyType bodyType)
        {
            BodyType = bodyType;
            Height = StandardHeight;
        }

        public AvatarBodyType BodyType { get; }

        public float Height { get; }

        /// <summary>Completes at once with the gamer's own avatar.</summary>
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(gamer.Avatar, callback, state);
        }

        public static AvatarDescription CreateRandom()
        {
            return CreateRandom(Random.Shared.Next(2) == 0 ? AvatarBodyType.Female : AvatarBodyType.Male);
        }

        public static AvatarDescription CreateRandom(AvatarBodyType bodyType)
        {
            return new AvatarDescription(bodyType);
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result)
        {
            return (AvatarDescription)((CompletedAsyncResult)result).Result;
        }
    }
}
