// Stand-in for the engine's group item: one entry (button or selector) of a group.
namespace Quasar.GUI.Controls
{
    public abstract class GroupControl
    {
        private readonly Group group;

        internal GroupControl(Group group)
        {
            this.group = group;
        }

        /// <summary>The name templates pick the item's element by.</summary>
        public virtual string ControlType
        {
            get { return GetType().Name; }
        }

        internal Group Group
        {
            get { return group; }
        }

        internal abstract string FocusText { get; }
    }
}
