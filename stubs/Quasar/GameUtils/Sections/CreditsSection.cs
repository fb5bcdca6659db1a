// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Sections
{
    public class CreditsSection : Quasar.GameUtils.Sections.GUISection
    {
        public CreditsSection(int returnSectionId, string templateName) : base(returnSectionId, null) { throw new NotImplementedException(); }
    }
}
