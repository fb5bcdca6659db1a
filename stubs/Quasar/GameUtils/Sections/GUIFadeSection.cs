// SKELETON (generated from the inventory; to be filled in)
using System;
using Quasar.GUI;

namespace Quasar.GameUtils.Sections
{
    public abstract class GUIFadeSection : Quasar.GameUtils.Sections.GUISection
    {
        protected GUIFadeSection(int id, Layout layout) : base(id, layout) { throw new NotImplementedException(); }
        public float FadeProgress { get; }
        public bool IsFading { get; }
        public GUIFadeSection.FadeState State { get; }
        protected void SetNextSection(GameSection section) { throw new NotImplementedException(); }

        public enum FadeState
        {
            Visible,
            FadingOut,
        }
    }
}
