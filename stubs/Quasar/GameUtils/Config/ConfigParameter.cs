// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Config
{
    public class ConfigParameter : Quasar.GameUtils.Config.ConfigItem
    {
        public static ConfigParameter<int> CreateIntParameter(string name, int defaultValue) { throw new NotImplementedException(); }
    }
}
