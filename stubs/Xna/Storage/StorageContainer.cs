// SKELETON (generated from the inventory; to be filled in)
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer : System.IDisposable
    {
        public void Dispose() { throw new NotImplementedException(); }
        public void DeleteFile(string file) { throw new NotImplementedException(); }
        public bool FileExists(string file) { throw new NotImplementedException(); }
        public Stream OpenFile(string file, FileMode fileMode) { throw new NotImplementedException(); }
    }
}
