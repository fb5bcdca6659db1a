// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.Render;

namespace Quasar.GameUtils.OtherGames
{
    public class OtherGamesSection : Quasar.GameUtils.Sections.GUISection
    {
        public OtherGamesSection(int returnSectionId, RenderPass2D renderPass, string gameName) : base(returnSectionId, null) { throw new NotImplementedException(); }
    }
}
