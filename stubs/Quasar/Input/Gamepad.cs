// Stand-in for the engine's gamepad: whether a pad is there (pad One always is, the keyboard plays
// it) and timed vibration through MonoGame's GamePad.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.Global;

namespace Quasar.Input
{
    public class Gamepad
    {
        private static readonly Gamepad[] pads =
        {
            new Gamepad(PlayerIndex.One), new Gamepad(PlayerIndex.Two),
            new Gamepad(PlayerIndex.Three), new Gamepad(PlayerIndex.Four),
        };

        private readonly PlayerIndex index;
        private bool vibrating;
        private long vibrationEnd;

        private Gamepad(PlayerIndex index)
        {
            this.index = index;
        }

        public bool Connected
        {
            get { return InputManager.GetState(index).IsConnected; }
        }

        public static bool VibrationEnabled { get; set; } = true;

        public static Gamepad Instance(PlayerIndex index)
        {
            return pads[(int)index];
        }

        /// <summary>Shakes the pad for a while; a new call replaces the running one.</summary>
        public void vibrateFor(float left, float right, int milliseconds)
        {
            if (!VibrationEnabled)
                return;

            GamePad.SetVibration(index, left, right);
            vibrating = true;
            vibrationEnd = Timer.DefaultTimer.TotalTime + milliseconds;
        }

        /// <summary>Stops the vibration when its time is up; run once a frame by the input manager.</summary>
        internal void Update()
        {
            if (vibrating && Timer.DefaultTimer.TotalTime >= vibrationEnd)
            {
                GamePad.SetVibration(index, 0f, 0f);
                vibrating = false;
            }
        }

        public class DeadZoneSetting
        {
            public DeadZoneSetting(Gamepad.DeadZoneTypes type, float inner, float outer)
            {
                Inner = inner;
                Outer = outer;
            }

            internal float Inner { get; private set; }

            internal float Outer { get; private set; }
        }

        public enum DeadZoneTypes
        {
            Radial,
        }
    }
}
