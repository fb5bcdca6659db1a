// Stand-in for XNA's storage container: a player's folder of save files on disk.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Empty here; XNA's Dispose commits the container's writes and closes it.
        /// </summary>
        public void Dispose()
        {
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return new FileStream(Path.Combine(folder, file), fileMode);
        }
    }
}
