// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Input;

namespace Quasar.GUI.Controls
{
    public class ButtonInstructions : Quasar.GUI.Control
    {
        public ButtonInstructions(Layout layout) : base(layout) { throw new NotImplementedException(); }
        public void AddInstructions(InputManager.MenuInputCodes code, string text) { throw new NotImplementedException(); }
        public void AddInstructions(InputManager.MenuInputCodes code1, InputManager.MenuInputCodes code2, string text) { throw new NotImplementedException(); }
    }
}
