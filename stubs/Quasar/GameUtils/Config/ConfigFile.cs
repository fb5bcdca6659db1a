// Stand-in for the engine's config file: its items saved together as one XML file in the global
// storage (StorageManager).
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Quasar.GameUtils.Storage;

namespace Quasar.GameUtils.Config
{
    public abstract class ConfigFile
    {
        private readonly string fileName;
        private readonly string rootName;
        private readonly List<ConfigItem> items = new List<ConfigItem>();

        protected ConfigFile(string fileName, string rootName)
        {
            this.fileName = fileName;
            this.rootName = rootName;
        }

        public void AddItem(ConfigItem item)
        {
            items.Add(item);
        }

        /// <summary>The value item of that name and type, or null.</summary>
        public ConfigParameter<T> GetItem<T>(string name)
        {
            foreach (ConfigItem item in items)
            {
                ConfigParameter<T> parameter = item as ConfigParameter<T>;
                if (parameter != null && parameter.Name == name)
                    return parameter;
            }

            return null;
        }

        /// <summary>Reads the file; a missing or unreadable file gives every item its default.</summary>
        public void Load()
        {
            StorageManager.Instance.Exec(ReadFile, null, StorageManager.IOType.HIGH_PRIORITY);
        }

        public void Save()
        {
            StorageManager.Instance.Exec(WriteFile, null, StorageManager.IOType.HIGH_PRIORITY);
        }

        private void ReadFile(GlobalStorageFile storage, object parameters)
        {
            XElement root = null;
            if (storage.FileExists(fileName))
            {
                try
                {
                    using (Stream stream = storage.OpenFile(fileName, FileMode.Open))
                        root = XDocument.Load(stream).Root;
                }
                catch (XmlException)
                {
                    root = null;
                }
            }

            if (root != null && root.Name.LocalName != rootName)
                root = null;

            foreach (ConfigItem item in items)
                item.Read(root);
        }

        private void WriteFile(GlobalStorageFile storage, object parameters)
        {
            XElement root = new XElement(rootName);
            foreach (ConfigItem item in items)
                item.Write(root);

            using (Stream stream = storage.OpenFile(fileName, FileMode.Create))
                new XDocument(root).Save(stream);
        }
    }
}
