// Stand-in for the engine's credits screen: a plain screen with its title; A or B goes back to
// the return section.
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;
using Quasar.Language;

namespace Quasar.GameUtils.Sections
{
    public class CreditsSection : Quasar.GameUtils.Sections.GUISection
    {
        private readonly int returnSectionId;

        public CreditsSection(int returnSectionId, string templateName)
            : base(19, new Layout("Credits", LanguageExtender.Translate("CREDITS"), templateName))
        {
            this.returnSectionId = returnSectionId;
            Layout.OnCancel += (layout, who) => { Back(); return true; };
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
