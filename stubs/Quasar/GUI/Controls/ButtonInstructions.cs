// Stand-in for the engine's button legend: which button does what on a screen (kept, not drawn).
using System.Collections.Generic;
using Quasar.Input;

namespace Quasar.GUI.Controls
{
    public class ButtonInstructions : Quasar.GUI.Control
    {
        private readonly List<KeyValuePair<InputManager.MenuInputCodes[], string>> instructions =
            new List<KeyValuePair<InputManager.MenuInputCodes[], string>>();

        public ButtonInstructions(Layout layout)
            : base(layout)
        {
        }

        public void AddInstructions(InputManager.MenuInputCodes code, string text)
        {
            instructions.Add(new KeyValuePair<InputManager.MenuInputCodes[], string>(new[] { code }, text));
        }

        public void AddInstructions(InputManager.MenuInputCodes code1, InputManager.MenuInputCodes code2, string text)
        {
            instructions.Add(new KeyValuePair<InputManager.MenuInputCodes[], string>(new[] { code1, code2 }, text));
        }
    }
}
