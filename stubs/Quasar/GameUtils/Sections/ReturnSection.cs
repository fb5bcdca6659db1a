// Stand-in for the engine's plain screens (how to play, credits, other games): a layout with its
// title whose A or B goes back to the return section.
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;

namespace Quasar.GameUtils.Sections
{
    public abstract class ReturnSection : GUISection
    {
        private readonly int returnSectionId;

        internal ReturnSection(int id, int returnSectionId, Layout layout)
            : base(id, layout)
        {
            this.returnSectionId = returnSectionId;
            Layout.OnCancel += (l, who) => { Back(); return true; };
        }

        public override void MainLoop()
        {
            if (InputManager.MenuInteract())
                Back();

            base.MainLoop();
        }

        private void Back()
        {
            BaseGame.Instance.NextGameSectionId = returnSectionId;
        }
    }
}
