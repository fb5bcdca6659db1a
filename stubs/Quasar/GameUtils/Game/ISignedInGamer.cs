// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Quasar.GameUtils.Game
{
    public interface ISignedInGamer : Quasar.GameUtils.Game.IGamer
    {
        bool IsSignedInToService { get; }
        IEnumerable<IFriendGamer> GetFriends();
    }
}
