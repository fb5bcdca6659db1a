// Stand-in for the engine's horizontal text alignments.
namespace Quasar.Meshes.Text
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
    }
}
