// Stand-in for the engine's GUI template: it makes the elements a layout is drawn with (nothing is
// drawn here, but the game's template items run).
using Quasar.Global;
using Quasar.GUI.Controls;
using Quasar.GUI.Elements;

namespace Quasar.GUI
{
    public abstract class GUITemplate
    {
        /// <summary>Self-drawing controls make their own element; a group gets one per item; others a blank one.</summary>
        public virtual Element CreateControl(Control control)
        {
            IAutoTemplate auto = control as IAutoTemplate;
            if (auto != null)
                return auto.CreateElement();

            RenderItem item = new RenderItem();
            Group group = control as Group;
            if (group != null)
            {
                foreach (GroupControl groupControl in group.GroupControls)
                    item.addChild(CreateGroupControl(groupControl, group));
            }

            return item;
        }

        public virtual GroupControlElement CreateGroupControl(GroupControl control, Group group)
        {
            return new GroupControlElement(control);
        }

        /// <summary>Adds what the layout itself shows (title, background) once its controls have elements.</summary>
        protected virtual void CreateElement(Layout layout, LayoutElement element)
        {
        }

        internal LayoutElement BuildElement(Layout layout)
        {
            LayoutElement element = new LayoutElement();
            foreach (Control control in layout.Controls)
                element.AddControlElement(control, CreateControl(control));

            CreateElement(layout, element);
            return element;
        }
    }
}
