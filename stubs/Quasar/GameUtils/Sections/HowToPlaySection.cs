// Stand-in for the engine's how-to-play screen: a plain screen with its title (the pages are
// missing art).
using Quasar.GUI;
using Quasar.Language;

namespace Quasar.GameUtils.Sections
{
    public class HowToPlaySection : ReturnSection
    {
        public HowToPlaySection(int returnSectionId, string templateName)
            : base(16, returnSectionId, new Layout("HowToPlay", LanguageExtender.Translate("HOW_TO_PLAY"), templateName))
        {
        }
    }
}
