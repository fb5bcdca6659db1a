// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.GUI;

namespace Quasar.GameUtils.Sections
{
    public abstract class GUISection : Quasar.GameUtils.Sections.GameSection
    {
        protected GUISection(int id, Layout layout) : base(id) { throw new NotImplementedException(); }
        public Layout Layout { get; }
    }
}
