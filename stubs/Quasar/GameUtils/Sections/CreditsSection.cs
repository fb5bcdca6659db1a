// Stand-in for the engine's credits screen: a plain screen with its title.
using Quasar.GUI;
using Quasar.Language;

namespace Quasar.GameUtils.Sections
{
    public class CreditsSection : ReturnSection
    {
        public CreditsSection(int returnSectionId, string templateName)
            : base(19, returnSectionId, new Layout("Credits", LanguageExtender.Translate("CREDITS"), templateName))
        {
        }
    }
}
