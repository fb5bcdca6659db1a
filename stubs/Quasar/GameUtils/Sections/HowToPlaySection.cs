// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Sections
{
    public class HowToPlaySection : Quasar.GameUtils.Sections.GUISection
    {
        public HowToPlaySection(int returnSectionId, string templateName) : base(returnSectionId, null) { throw new NotImplementedException(); }
    }
}
