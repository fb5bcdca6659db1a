// Stand-in for the engine's button legend: which button does what on a screen (not drawn).
using Quasar.Input;

namespace Quasar.GUI.Controls
{
    public class ButtonInstructions : Quasar.GUI.Control
    {
        public ButtonInstructions(Layout layout)
            : base(layout)
        {
        }

        public void AddInstructions(InputManager.MenuInputCodes code, string text)
        {
        }

        public void AddInstructions(InputManager.MenuInputCodes code1, InputManager.MenuInputCodes code2, string text)
        {
        }
    }
}
