// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.Input
{
    public class InputManager
    {
        public static bool Enabled { get; set; }
        public static InputManager Instance { get; }
        public static List<PlayerIndex> PlayerIndices { get; }
        public void AddInputGroup(DefaultXboxGamepadGroup group) { throw new NotImplementedException(); }
        public static void ClearForcedPlayerIndex() { throw new NotImplementedException(); }
        public static void ClearIndices() { throw new NotImplementedException(); }
        public DefaultXboxGamepadGroup CreateXboxGamepadGroup(PlayerIndex index) { throw new NotImplementedException(); }
        public static bool MenuBack() { throw new NotImplementedException(); }
        public static bool MenuCancel() { throw new NotImplementedException(); }
        public static bool MenuCancel(out PlayerIndex who) { throw new NotImplementedException(); }
        public static bool MenuDownRepeat() { throw new NotImplementedException(); }
        public static bool MenuGoToFirst() { throw new NotImplementedException(); }
        public static bool MenuGoToLast() { throw new NotImplementedException(); }
        public static bool MenuInteract() { throw new NotImplementedException(); }
        public static bool MenuInteract(out PlayerIndex who) { throw new NotImplementedException(); }
        public static bool MenuLeftRepeat() { throw new NotImplementedException(); }
        public static bool MenuNextPageRepeat() { throw new NotImplementedException(); }
        public static bool MenuPrevPageRepeat() { throw new NotImplementedException(); }
        public static bool MenuRightRepeat() { throw new NotImplementedException(); }
        public static bool MenuSecondary() { throw new NotImplementedException(); }
        public static bool MenuStart() { throw new NotImplementedException(); }
        public static bool MenuStart(PlayerIndex who) { throw new NotImplementedException(); }
        public static bool MenuTerciary(out PlayerIndex who) { throw new NotImplementedException(); }
        public static bool MenuUpRepeat() { throw new NotImplementedException(); }
        public static void SetForcedPlayerIndex(PlayerIndex index) { throw new NotImplementedException(); }
        public static void SetIndex(PlayerIndex index) { throw new NotImplementedException(); }
        public static void SetIndices(List<PlayerIndex> indices) { throw new NotImplementedException(); }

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
