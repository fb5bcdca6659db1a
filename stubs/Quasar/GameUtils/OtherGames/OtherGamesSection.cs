// Stand-in for the engine's other-games screen (promoting another title by name): a plain screen
// with its title.
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using Quasar.Language;
using Quasar.Render;

namespace Quasar.GameUtils.OtherGames
{
    public class OtherGamesSection : ReturnSection
    {
        public OtherGamesSection(int returnSectionId, RenderPass2D renderPass, string gameName)
            : base(17, returnSectionId, new Layout("OtherGames", LanguageExtender.Translate("OTHER_GAMES"), TemplateManager.Templates.DefaultName))
        {
        }
    }
}
