// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Input
{
    public class DefaultXboxGamepadGroup
    {
        public bool BackReleased() { throw new NotImplementedException(); }
        public bool ButtonA() { throw new NotImplementedException(); }
        public bool ButtonB() { throw new NotImplementedException(); }
        public bool ButtonX() { throw new NotImplementedException(); }
        public bool ButtonY() { throw new NotImplementedException(); }
        public bool DownRepeat() { throw new NotImplementedException(); }
        public bool LeftRepeat() { throw new NotImplementedException(); }
        public bool LeftShoulderRepeat() { throw new NotImplementedException(); }
        public bool LeftTriggerRepeat() { throw new NotImplementedException(); }
        public Vector2 Movement() { throw new NotImplementedException(); }
        public bool RightRepeat() { throw new NotImplementedException(); }
        public bool RightShoulderRepeat() { throw new NotImplementedException(); }
        public bool RightTriggerRepeat() { throw new NotImplementedException(); }
        public void SetDeadZone(Gamepad.DeadZoneSetting setting) { throw new NotImplementedException(); }
        public bool UpRepeat() { throw new NotImplementedException(); }
        public void Update() { throw new NotImplementedException(); }
    }
}
