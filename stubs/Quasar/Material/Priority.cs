// Stand-in for the engine's render priorities (the order in which materials would be drawn).
namespace Quasar.Material
{
    public enum Priority
    {
        AlphaTest,
        Particles2Background,
    }
}
