// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;

namespace Quasar.Input
{
    public class Gamepad
    {
        public bool Connected { get; }
        public static bool VibrationEnabled { get; set; }
        public static Gamepad Instance(PlayerIndex index) { throw new NotImplementedException(); }
        public void vibrateFor(float left, float right, int milliseconds) { throw new NotImplementedException(); }

        public class DeadZoneSetting
        {
            public DeadZoneSetting(Gamepad.DeadZoneTypes type, float inner, float outer) { throw new NotImplementedException(); }
        }

        public enum DeadZoneTypes
        {
            Radial,
        }
    }
}
