// SKELETON (generated from the inventory; to be filled in)
using System;
using System.IO;

namespace Quasar.GameUtils.Storage
{
    public class GlobalStorageFile
    {
        public void CreateDirectory(string path) { throw new NotImplementedException(); }
        public bool DirectoryExists(string path) { throw new NotImplementedException(); }
        public bool FileExists(string path) { throw new NotImplementedException(); }
        public Stream OpenFile(string path, FileMode mode) { throw new NotImplementedException(); }
    }
}
