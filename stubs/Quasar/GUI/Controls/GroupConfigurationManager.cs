// Stand-in for the engine's group configurations: registered by name, taken by Group.SetId.
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    public class GroupConfigurationManager
    {
        private static readonly GroupConfigurationManager config = new GroupConfigurationManager();

        private readonly Dictionary<string, GroupConfiguration> configurations = new Dictionary<string, GroupConfiguration>();

        public static GroupConfigurationManager Config
        {
            get { return config; }
        }

        public void AddConfig(string name, GroupConfiguration configuration)
        {
            configurations[name] = configuration;
        }

        /// <summary>The configuration of that name, or null.</summary>
        internal GroupConfiguration Get(string name)
        {
            GroupConfiguration configuration;
            configurations.TryGetValue(name, out configuration);
            return configuration;
        }
    }
}
