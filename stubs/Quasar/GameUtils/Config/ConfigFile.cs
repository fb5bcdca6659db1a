// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Config
{
    public abstract class ConfigFile
    {
        protected ConfigFile(string fileName, string rootName) { throw new NotImplementedException(); }
        public void AddItem(ConfigItem item) { throw new NotImplementedException(); }
        public ConfigParameter<T> GetItem<T>(string name) { throw new NotImplementedException(); }
        public void Load() { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
    }
}
