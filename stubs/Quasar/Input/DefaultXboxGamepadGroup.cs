// Stand-in for the engine's gamepad group: one player's pad seen on its own (buttons pressed this
// frame, held directions that repeat, the left stick with its dead zone).
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Quasar.Input
{
    public class DefaultXboxGamepadGroup
    {
        private readonly PlayerIndex index;
        private readonly PadTracker tracker;
        private Gamepad.DeadZoneSetting deadZone;

        internal DefaultXboxGamepadGroup(PlayerIndex index)
        {
            this.index = index;
            tracker = new PadTracker(InputManager.GetState(index));
        }

        public bool BackReleased()
        {
            return Enabled && tracker.Released(PadButton.Back);
        }

        public bool ButtonA()
        {
            return Pressed(PadButton.A);
        }

        public bool ButtonB()
        {
            return Pressed(PadButton.B);
        }

        public bool ButtonX()
        {
            return Pressed(PadButton.X);
        }

        public bool ButtonY()
        {
            return Pressed(PadButton.Y);
        }

        public bool UpRepeat()
        {
            return Repeat(PadButton.Up);
        }

        public bool DownRepeat()
        {
            return Repeat(PadButton.Down);
        }

        public bool LeftRepeat()
        {
            return Repeat(PadButton.Left);
        }

        public bool RightRepeat()
        {
            return Repeat(PadButton.Right);
        }

        public bool LeftShoulderRepeat()
        {
            return Repeat(PadButton.LeftShoulder);
        }

        public bool RightShoulderRepeat()
        {
            return Repeat(PadButton.RightShoulder);
        }

        public bool LeftTriggerRepeat()
        {
            return Repeat(PadButton.LeftTrigger);
        }

        public bool RightTriggerRepeat()
        {
            return Repeat(PadButton.RightTrigger);
        }

        /// <summary>
        /// The left stick (y up), or the d-pad when the stick rests. With a radial dead zone, a
        /// push shorter than the inner size counts as none and the last outer part as full.
        /// </summary>
        public Vector2 Movement()
        {
            if (!Enabled)
                return Vector2.Zero;

            GamePadState state = InputManager.GetState(index);
            Vector2 movement = state.ThumbSticks.Left;
            if (movement == Vector2.Zero)
            {
                if (state.DPad.Left == ButtonState.Pressed) movement.X -= 1f;
                if (state.DPad.Right == ButtonState.Pressed) movement.X += 1f;
                if (state.DPad.Up == ButtonState.Pressed) movement.Y += 1f;
                if (state.DPad.Down == ButtonState.Pressed) movement.Y -= 1f;
            }

            if (deadZone != null)
            {
                float length = movement.Length();
                if (length <= deadZone.Inner)
                    return Vector2.Zero;

                float scaled = Math.Min(1f, (length - deadZone.Inner) / (1f - deadZone.Outer - deadZone.Inner));
                movement *= scaled / length;
            }

            return movement;
        }

        public void SetDeadZone(Gamepad.DeadZoneSetting setting)
        {
            deadZone = setting;
        }

        /// <summary>Takes the pad's state as read this frame (the input manager does it for added groups).</summary>
        public void Update()
        {
            Update(0f);
        }

        internal void Update(float seconds)
        {
            tracker.Update(InputManager.GetState(index), seconds);
        }

        private static bool Enabled
        {
            get { return InputManager.Enabled; }
        }

        private bool Pressed(PadButton button)
        {
            return Enabled && tracker.Pressed(button);
        }

        private bool Repeat(PadButton button)
        {
            return Enabled && tracker.Repeat(button);
        }
    }
}
