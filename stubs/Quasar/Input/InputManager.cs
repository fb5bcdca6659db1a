// Stand-in for the engine's input manager: menu polls over the four pads (MonoGame's GamePad, with
// the keyboard on pad One), the pads that menus listen to, and the gamepad groups of the players.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Quasar.Input
{
    public class InputManager
    {
        private static readonly InputManager instance = new InputManager();
        private static readonly List<PlayerIndex> playerIndices = new List<PlayerIndex>();
        private static readonly GamePadState[] states = new GamePadState[4];
        private static readonly PadTracker[] menuPads = new PadTracker[4];
        private static readonly List<DefaultXboxGamepadGroup> groups = new List<DefaultXboxGamepadGroup>();
        private static bool hasForcedIndex;
        private static PlayerIndex forcedIndex;

        /// <summary>
        /// Where the pads' states come from: the devices, unless a test puts its own source here.
        /// </summary>
        internal static Func<PlayerIndex, GamePadState> StateSource = ReadDevice;

        public static bool Enabled { get; set; } = true;

        public static InputManager Instance
        {
            get { return instance; }
        }

        /// <summary>The pads menus listen to; empty means every pad.</summary>
        public static List<PlayerIndex> PlayerIndices
        {
            get { return playerIndices; }
        }

        /// <summary>Reads the pads once a frame; the game loop calls this before the sections run.</summary>
        internal static void Update(float seconds)
        {
            for (int i = 0; i < 4; i++)
            {
                states[i] = StateSource((PlayerIndex)i);
                if (menuPads[i] == null)
                    menuPads[i] = new PadTracker(states[i]);
                else
                    menuPads[i].Update(states[i], seconds);

                Gamepad.Instance((PlayerIndex)i).Update();
            }

            foreach (DefaultXboxGamepadGroup group in groups.ToArray())
                group.Update(seconds);
        }

        /// <summary>The state of a pad as read this frame.</summary>
        internal static GamePadState GetState(PlayerIndex index)
        {
            return states[(int)index];
        }

        public void AddInputGroup(DefaultXboxGamepadGroup group)
        {
            if (!groups.Contains(group))
                groups.Add(group);
        }

        public DefaultXboxGamepadGroup CreateXboxGamepadGroup(PlayerIndex index)
        {
            return new DefaultXboxGamepadGroup(index);
        }

        public static void ClearForcedPlayerIndex()
        {
            hasForcedIndex = false;
        }

        public static void SetForcedPlayerIndex(PlayerIndex index)
        {
            forcedIndex = index;
            hasForcedIndex = true;
        }

        public static void ClearIndices()
        {
            playerIndices.Clear();
        }

        public static void SetIndex(PlayerIndex index)
        {
            playerIndices.Clear();
            playerIndices.Add(index);
        }

        public static void SetIndices(List<PlayerIndex> indices)
        {
            playerIndices.Clear();
            playerIndices.AddRange(indices);
        }

        public static bool MenuBack()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.Back, out who);
        }

        public static bool MenuCancel()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.B, out who);
        }

        public static bool MenuCancel(out PlayerIndex who)
        {
            return MenuPressed(PadButton.B, out who);
        }

        public static bool MenuInteract()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.A, out who);
        }

        public static bool MenuInteract(out PlayerIndex who)
        {
            return MenuPressed(PadButton.A, out who);
        }

        public static bool MenuSecondary()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.X, out who);
        }

        public static bool MenuTerciary(out PlayerIndex who)
        {
            return MenuPressed(PadButton.Y, out who);
        }

        public static bool MenuStart()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.Start, out who);
        }

        /// <summary>Start on one given pad, whichever pads the menus listen to.</summary>
        public static bool MenuStart(PlayerIndex who)
        {
            return IsPressed(who, PadButton.Start);
        }

        public static bool MenuGoToFirst()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.LeftTrigger, out who);
        }

        public static bool MenuGoToLast()
        {
            PlayerIndex who;
            return MenuPressed(PadButton.RightTrigger, out who);
        }

        public static bool MenuUpRepeat()
        {
            return MenuRepeat(PadButton.Up);
        }

        public static bool MenuDownRepeat()
        {
            return MenuRepeat(PadButton.Down);
        }

        public static bool MenuLeftRepeat()
        {
            return MenuRepeat(PadButton.Left);
        }

        public static bool MenuRightRepeat()
        {
            return MenuRepeat(PadButton.Right);
        }

        public static bool MenuPrevPageRepeat()
        {
            return MenuRepeat(PadButton.LeftShoulder);
        }

        public static bool MenuNextPageRepeat()
        {
            return MenuRepeat(PadButton.RightShoulder);
        }

        /// <summary>A button pressed this frame on a pad, whether or not the menus listen to it.</summary>
        internal static bool IsPressed(PlayerIndex index, PadButton button)
        {
            return Enabled && menuPads[(int)index] != null && menuPads[(int)index].Pressed(button);
        }

        private static bool IsRepeat(PlayerIndex index, PadButton button)
        {
            return Enabled && menuPads[(int)index] != null && menuPads[(int)index].Repeat(button);
        }

        private static bool MenuPressed(PadButton button, out PlayerIndex who)
        {
            for (int i = 0; i < 4; i++)
            {
                who = (PlayerIndex)i;
                if (Listens(who) && IsPressed(who, button))
                    return true;
            }

            who = PlayerIndex.One;
            return false;
        }

        private static bool MenuRepeat(PadButton button)
        {
            for (int i = 0; i < 4; i++)
            {
                if (Listens((PlayerIndex)i) && IsRepeat((PlayerIndex)i, button))
                    return true;
            }

            return false;
        }

        /// <summary>A forced pad (the one that paused a match) wins over the menus' pads.</summary>
        private static bool Listens(PlayerIndex index)
        {
            if (hasForcedIndex)
                return index == forcedIndex;

            return playerIndices.Count == 0 || playerIndices.Contains(index);
        }

        private static readonly Buttons[] padButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick, Buttons.RightStick,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        private static readonly Keys[] keyboardKeys =
        {
            Keys.Enter, Keys.Escape, Keys.X, Keys.Y, Keys.Space, Keys.Tab, Keys.Q, Keys.E,
            Keys.Up, Keys.Down, Keys.Left, Keys.Right,
        };

        private static readonly Buttons[] keyboardButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back,
            Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        /// <summary>
        /// A pad as MonoGame reads it; the keyboard plays pad One too (arrows = d-pad and left
        /// stick, Enter = A, Escape = B, X, Y, Space = Start, Tab = Back, Q/E = shoulders,
        /// 1/3 = triggers), which keeps pad One connected.
        /// </summary>
        private static GamePadState ReadDevice(PlayerIndex index)
        {
            GamePadState pad = GamePad.GetState(index);
            if (index != PlayerIndex.One)
                return pad;

            KeyboardState keyboard = Keyboard.GetState();
            List<Buttons> buttons = new List<Buttons>();
            foreach (Buttons button in padButtons)
            {
                if (pad.IsButtonDown(button))
                    buttons.Add(button);
            }

            for (int i = 0; i < keyboardKeys.Length; i++)
            {
                if (keyboard.IsKeyDown(keyboardKeys[i]) && !buttons.Contains(keyboardButtons[i]))
                    buttons.Add(keyboardButtons[i]);
            }

            Vector2 stick = pad.ThumbSticks.Left;
            if (keyboard.IsKeyDown(Keys.Left)) stick.X = -1f;
            if (keyboard.IsKeyDown(Keys.Right)) stick.X = 1f;
            if (keyboard.IsKeyDown(Keys.Up)) stick.Y = 1f;
            if (keyboard.IsKeyDown(Keys.Down)) stick.Y = -1f;

            float leftTrigger = keyboard.IsKeyDown(Keys.D1) ? 1f : pad.Triggers.Left;
            float rightTrigger = keyboard.IsKeyDown(Keys.D3) ? 1f : pad.Triggers.Right;

            return new GamePadState(stick, pad.ThumbSticks.Right, leftTrigger, rightTrigger, buttons.ToArray());
        }

        /// <summary>The buttons a button legend names (several spellings are in use).</summary>
        public enum MenuInputCodes
        {
            Accept,
            ACCEPT,
            Cancel,
            MenuCancel,
            Back,
            BACK,
            Interact,
            Select,
            MenuSelect,
            Up,
            Stick,
            PrimaryFire,
            SecondaryFire,
            Secondary,
            MenuTertiary,
            MenuSecondaryNext,
            MenuSecondaryPrevious,
            MenuSecondaryUp,
            MenuSecondaryDown,
            MenuSelectorNext,
            MenuSelectorPrevious,
        }
    }
}
