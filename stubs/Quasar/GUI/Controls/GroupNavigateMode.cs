// Stand-in for the engine's way of moving between a group's entries.
namespace Quasar.GUI.Controls
{
    public enum GroupNavigateMode
    {
        Free,
    }
}
