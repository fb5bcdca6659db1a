// Stand-in for the engine's other-games screen (promoting another title by name): a plain screen
// with its title; A or B goes back to the return section.
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Input;
using Quasar.Language;
using Quasar.Render;

namespace Quasar.GameUtils.OtherGames
{
    public class OtherGamesSection : Quasar.GameUtils.Sections.GUISection
    {
        private readonly int returnSectionId;

        public OtherGamesSection(int returnSectionId, RenderPass2D renderPass, string gameName)
            : base(17, new Layout("OtherGames", LanguageExtender.Translate("OTHER_GAMES"), TemplateManager.Templates.DefaultName))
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
