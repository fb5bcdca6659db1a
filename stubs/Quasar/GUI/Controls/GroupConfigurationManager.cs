// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GUI.Controls
{
    public class GroupConfigurationManager
    {
        public static GroupConfigurationManager Config { get; }
        public void AddConfig(string name, GroupConfiguration configuration) { throw new NotImplementedException(); }
    }
}
