// Stand-in for the engine's layout scene: the 2D scene that shows a layout through its template.
namespace Quasar.GUI
{
    public class LayoutScene : Quasar.Scenes.Scene2D
    {
        private readonly Layout layout;
        private readonly GUITemplate template;
        private readonly LayoutElement element;

        public LayoutScene(Layout layout)
        {
            this.layout = layout;
            template = TemplateManager.Templates.Get(layout.TemplateName);
            element = template.BuildElement(layout);
            Add(element);
        }

        /// <summary>The GUI prints its titles, focus and dialogs itself; only the game's own controls show their texts here.</summary>
        protected override bool PrintsAllTexts
        {
            get { return false; }
        }

        public override void Update()
        {
            element.Sync(layout, template);
            base.Update();
        }
    }
}
