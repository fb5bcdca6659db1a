// Stand-in for the engine's how-to-play screen: a plain screen with its title (the pages are
// missing art); A or B goes back to the return section.
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;
using Quasar.Language;

namespace Quasar.GameUtils.Sections
{
    public class HowToPlaySection : Quasar.GameUtils.Sections.GUISection
    {
        private readonly int returnSectionId;

        public HowToPlaySection(int returnSectionId, string templateName)
            : base(16, new Layout("HowToPlay", LanguageExtender.Translate("HOW_TO_PLAY"), templateName))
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
