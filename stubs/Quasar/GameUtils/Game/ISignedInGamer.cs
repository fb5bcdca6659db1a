// Stand-in for the engine's signed-in gamer: a profile on a pad, maybe signed in to an online service.
using System.Collections.Generic;

namespace Quasar.GameUtils.Game
{
    public interface ISignedInGamer : IGamer
    {
        bool IsSignedInToService { get; }
        IEnumerable<IFriendGamer> GetFriends();
    }
}
