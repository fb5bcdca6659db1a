// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GUI
{
    public class TemplateCollection
    {
        public void AddTemplate(string name, GUITemplate template) { throw new NotImplementedException(); }
    }
}
