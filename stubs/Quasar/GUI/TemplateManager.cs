// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI
{
    public static class TemplateManager
    {
        public static TemplateCollection Templates { get; }
    }
}
