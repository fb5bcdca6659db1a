// Stand-in for the engine's template manager: where the game registers its GUI templates.
namespace Quasar.GUI
{
    public static class TemplateManager
    {
        private static readonly TemplateCollection templates = new TemplateCollection();

        public static TemplateCollection Templates
        {
            get { return templates; }
        }
    }
}
