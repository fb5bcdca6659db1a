// Stand-in for the engine's content directory listing: the files of a folder under Content/,
// named without their extension so that they can be loaded by that name.
using System;
using System.IO;
using System.Linq;
using Quasar.Global;

namespace Quasar.ContentPipeline
{
    public static class DirectoryManager
    {
        public static DirectoryManager.DirectoryInfo GetDirectory(string path)
        {
            return new DirectoryInfo(Path.Combine(Engine.ContentManager.RootDirectory, path));
        }

        public class DirectoryInfo
        {
            private readonly string path;

            internal DirectoryInfo(string path)
            {
                this.path = path;
            }

            public DirectoryManager.FileInfo[] GetFiles()
            {
                if (!Directory.Exists(path))
                    return new FileInfo[0];

                return Directory.GetFiles(path).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => new FileInfo(Path.GetFileNameWithoutExtension(f))).ToArray();
            }
        }

        public class FileInfo
        {
            private readonly string name;

            internal FileInfo(string name)
            {
                this.name = name;
            }

            public string Name
            {
                get { return name; }
            }
        }
    }
}
