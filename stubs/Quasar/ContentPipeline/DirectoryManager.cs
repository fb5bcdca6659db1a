// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.ContentPipeline
{
    public static class DirectoryManager
    {
        public static DirectoryManager.DirectoryInfo GetDirectory(string path) { throw new NotImplementedException(); }

        public class DirectoryInfo
        {
            public DirectoryManager.FileInfo[] GetFiles() { throw new NotImplementedException(); }
        }

        public class FileInfo
        {
            public string Name { get; }
        }
    }
}
