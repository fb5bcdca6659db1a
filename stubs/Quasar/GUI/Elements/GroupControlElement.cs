// Stand-in for the engine's group item element: the element of one button or selector of a group
// (the game's template items derive from it).
using Quasar.GUI.Controls;

namespace Quasar.GUI.Elements
{
    public class GroupControlElement : Quasar.Global.RenderItem
    {
        public GroupControlElement(GroupControl control)
        {
        }
    }
}
