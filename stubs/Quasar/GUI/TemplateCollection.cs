// Stand-in for the engine's template list: the GUI templates by name.
using System.Collections.Generic;

namespace Quasar.GUI
{
    public class TemplateCollection
    {
        private readonly Dictionary<string, GUITemplate> templates = new Dictionary<string, GUITemplate>();
        private string defaultName;

        public void AddTemplate(string name, GUITemplate template)
        {
            templates[name] = template;
            if (defaultName == null)
                defaultName = name;
        }

        /// <summary>The first template added: the one the engine's own screens use.</summary>
        internal string DefaultName
        {
            get { return defaultName; }
        }

        internal GUITemplate Get(string name)
        {
            GUITemplate template;
            if (!templates.TryGetValue(name, out template))
                throw new KeyNotFoundException("No GUI template is called \"" + name + "\".");

            return template;
        }
    }
}
