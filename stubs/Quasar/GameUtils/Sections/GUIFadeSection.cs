// Stand-in for the engine's fading menu section: it fades in when it starts and fades out before
// handing over to the next section; its layout takes no input while it fades out.
using System;
using Quasar.GameUtils.Game;
using Quasar.GUI;
using Quasar.Global;

namespace Quasar.GameUtils.Sections
{
    public abstract class GUIFadeSection : Quasar.GameUtils.Sections.GUISection
    {
        private const float FadeInSeconds = 1f;
        private const float FadeOutSeconds = 0.5f;

        private GUIFadeSection.FadeState state = FadeState.Visible;
        private float fadeProgress;
        private GameSection nextSection;

        protected GUIFadeSection(int id, Layout layout)
            : base(id, layout)
        {
        }

        /// <summary>From 0 to 1 through the fade in (state Visible) and again through the fade out.</summary>
        public float FadeProgress
        {
            get { return fadeProgress; }
        }

        public bool IsFading
        {
            get { return state == FadeState.FadingOut || fadeProgress < 1f; }
        }

        public GUIFadeSection.FadeState State
        {
            get { return state; }
        }

        /// <summary>Fades out, then makes the section the next one.</summary>
        protected void SetNextSection(GameSection section)
        {
            nextSection = section;
            state = FadeState.FadingOut;
            fadeProgress = 0f;
        }

        public override void MainLoop()
        {
            if (state != FadeState.FadingOut)
                base.MainLoop();

            float length = state == FadeState.FadingOut ? FadeOutSeconds : FadeInSeconds;
            fadeProgress = Math.Min(1f, fadeProgress + Timer.DefaultTimer.LastIntervalSeconds / length);

            if (state == FadeState.FadingOut && fadeProgress >= 1f && nextSection != null)
            {
                BaseGame.Instance.NextGameSection = nextSection;
                nextSection = null;
            }
        }

        public enum FadeState
        {
            Visible,
            FadingOut,
        }
    }
}
