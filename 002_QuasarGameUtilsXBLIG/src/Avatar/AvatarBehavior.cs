/*
 * Hooks an avatar into the behavior system: each DoUpdate call runs the wrapped avatar's Update
 * and ignores the element passed in.
 */
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.XBLIG.Avatar
{
    public class AvatarBehavior : Behavior
    {
        Avatar avatar;

        public AvatarBehavior(Avatar avatar)
        {
            this.avatar = avatar;
        }

        public override void DoUpdate(Element element)
        {
            avatar.Update();
        }
    }
}
