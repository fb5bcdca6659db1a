// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Material
{
    public enum Priority
    {
        AlphaTest,
        Particles2Background,
    }
}
