// Part of the input stand-in: the buttons of one pad seen frame by frame (pressed, released, held,
// and the menu repeat of a held button).
using Microsoft.Xna.Framework.Input;

namespace Quasar.Input
{
    internal enum PadButton
    {
        A,
        B,
        X,
        Y,
        Start,
        Back,
        Up,
        Down,
        Left,
        Right,
        LeftShoulder,
        RightShoulder,
        LeftTrigger,
        RightTrigger,
    }

    internal class PadTracker
    {
        private const int ButtonCount = 14;

        /// <summary>A held button repeats after this many seconds...</summary>
        private const float RepeatDelay = 0.4f;

        /// <summary>...and then once every this many seconds.</summary>
        private const float RepeatInterval = 0.1f;

        private readonly bool[] down = new bool[ButtonCount];
        private readonly bool[] wasDown = new bool[ButtonCount];
        private readonly bool[] repeat = new bool[ButtonCount];
        private readonly float[] heldSeconds = new float[ButtonCount];

        /// <summary>Starts from a state, so buttons already held count as neither pressed nor repeating.</summary>
        internal PadTracker(GamePadState state)
        {
            Update(state, 0f);
            Update(state, 0f);
        }

        internal void Update(GamePadState state, float seconds)
        {
            for (int i = 0; i < ButtonCount; i++)
            {
                wasDown[i] = down[i];
                down[i] = IsDown(state, (PadButton)i);

                float before = heldSeconds[i];
                bool pressed = down[i] && !wasDown[i];
                heldSeconds[i] = down[i] && !pressed ? before + seconds : 0f;
                repeat[i] = pressed || (down[i] && RepeatTicks(heldSeconds[i]) > RepeatTicks(before));
            }
        }

        internal bool Pressed(PadButton button)
        {
            return down[(int)button] && !wasDown[(int)button];
        }

        internal bool Released(PadButton button)
        {
            return !down[(int)button] && wasDown[(int)button];
        }

        internal bool Repeat(PadButton button)
        {
            return repeat[(int)button];
        }

        private static int RepeatTicks(float held)
        {
            return held < RepeatDelay ? 0 : 1 + (int)((held - RepeatDelay) / RepeatInterval);
        }

        /// <summary>Directions come from the d-pad or the left stick pushed past half way.</summary>
        private static bool IsDown(GamePadState state, PadButton button)
        {
            switch (button)
            {
                case PadButton.A: return state.Buttons.A == ButtonState.Pressed;
                case PadButton.B: return state.Buttons.B == ButtonState.Pressed;
                case PadButton.X: return state.Buttons.X == ButtonState.Pressed;
                case PadButton.Y: return state.Buttons.Y == ButtonState.Pressed;
                case PadButton.Start: return state.Buttons.Start == ButtonState.Pressed;
                case PadButton.Back: return state.Buttons.Back == ButtonState.Pressed;
                case PadButton.Up: return state.DPad.Up == ButtonState.Pressed || state.ThumbSticks.Left.Y > 0.5f;
                case PadButton.Down: return state.DPad.Down == ButtonState.Pressed || state.ThumbSticks.Left.Y < -0.5f;
                case PadButton.Left: return state.DPad.Left == ButtonState.Pressed || state.ThumbSticks.Left.X < -0.5f;
                case PadButton.Right: return state.DPad.Right == ButtonState.Pressed || state.ThumbSticks.Left.X > 0.5f;
                case PadButton.LeftShoulder: return state.Buttons.LeftShoulder == ButtonState.Pressed;
                case PadButton.RightShoulder: return state.Buttons.RightShoulder == ButtonState.Pressed;
                case PadButton.LeftTrigger: return state.Triggers.Left > 0.5f;
                default: return state.Triggers.Right > 0.5f;
            }
        }
    }
}
