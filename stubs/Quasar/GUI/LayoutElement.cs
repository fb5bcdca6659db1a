// Stand-in for the engine's layout element: the element a layout is drawn with, one child per
// control plus what the template adds.
using System.Collections.Generic;

namespace Quasar.GUI
{
    public class LayoutElement : Quasar.Global.RenderItem
    {
        private readonly Dictionary<Control, Element> controlElements = new Dictionary<Control, Element>();

        internal LayoutElement()
        {
        }

        public void insertChild(int index, Element child)
        {
            addChildAt(index, child);
        }

        internal void AddControlElement(Control control, Element element)
        {
            // The game's own controls draw their texts themselves, whichever template made their
            // element: they show like the HUD's.
            element.ShowsTexts = control.GetType().Assembly != typeof(Control).Assembly;
            controlElements.Add(control, element);
            addChild(element);
        }

        /// <summary>Controls added to the layout later get an element; removed ones lose theirs.</summary>
        internal void Sync(Layout layout, GUITemplate template)
        {
            foreach (Control control in layout.Controls)
            {
                if (!controlElements.ContainsKey(control))
                    AddControlElement(control, template.CreateControl(control));
            }

            foreach (Control control in new List<Control>(controlElements.Keys))
            {
                if (!layout.Controls.Contains(control))
                {
                    Element element = controlElements[control];
                    controlElements.Remove(control);
                    Children.Remove(element);
                    element.Dispose();
                }
            }
        }
    }
}
