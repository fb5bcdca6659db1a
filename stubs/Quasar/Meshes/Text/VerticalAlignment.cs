// Stand-in for the engine's vertical text alignments.
namespace Quasar.Meshes.Text
{
    public enum VerticalAlignment
    {
        Top,
        Center,
        Middle,
        Bottom,
    }
}
