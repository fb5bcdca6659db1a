// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Quasar.GameUtils.Storage
{
    public class StorageManager
    {
        public static StorageManager Instance { get; }
        public bool SaveEnabled { get; set; }
        public void Exec(PlayerIndex player, Action<StorageContainer, object> operation, object parameters, StorageManager.IOType type) { throw new NotImplementedException(); }
        public void Exec(Action<GlobalStorageFile, object> operation, object parameters, StorageManager.IOType type) { throw new NotImplementedException(); }
        public void Post(PlayerIndex player, Action<StorageContainer, object> operation, object parameters, StorageManager.IOType type) { throw new NotImplementedException(); }
        public void Post(Action<GlobalStorageFile, object> operation, object parameters, StorageManager.IOType type) { throw new NotImplementedException(); }

        public enum IOType
        {
            Read,
            Write,
            HIGH_PRIORITY,
            LOW_PRIORITY,
        }
    }
}
