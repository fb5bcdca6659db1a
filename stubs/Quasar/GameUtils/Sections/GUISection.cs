// Stand-in for the engine's menu section: a section showing a GUI layout, which it updates (input,
// dialogs) every frame and draws through a layout scene.
using Quasar.GUI;

namespace Quasar.GameUtils.Sections
{
    public abstract class GUISection : Quasar.GameUtils.Sections.GameSection
    {
        private readonly Layout layout;
        private LayoutScene layoutScene;

        protected GUISection(int id, Layout layout)
            : base(id)
        {
            this.layout = layout;
        }

        public Layout Layout
        {
            get { return layout; }
        }

        protected override void initScenes()
        {
            base.initScenes();
            layoutScene = new LayoutScene(layout);
            AddScene(layoutScene);
        }

        public override void MainLoop()
        {
            layout.Update();
            base.MainLoop();
        }

        public override void Dispose()
        {
            layout.DisposeControls();
            if (layoutScene != null)
            {
                layoutScene.Dispose();
                layoutScene = null;
            }

            base.Dispose();
        }
    }
}
