// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.GUI.Controls
{
    public abstract class GroupControl
    {
        public virtual string ControlType { get; }
    }
}
