// Stand-in for the engine's horizontal placement of a group's entries.
namespace Quasar.GUI.Controls
{
    public enum GroupHorizontalLayoutMode
    {
        Center,
    }
}
