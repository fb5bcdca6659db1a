// Stand-in for the engine's game-wide storage: the game's own folder of files on disk, shared by
// every player.
using System.IO;

namespace Quasar.GameUtils.Storage
{
    public class GlobalStorageFile
    {
        private readonly string folder;

        internal GlobalStorageFile(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(Path.Combine(folder, path));
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(Path.Combine(folder, path));
        }

        public bool FileExists(string path)
        {
            return File.Exists(Path.Combine(folder, path));
        }

        public Stream OpenFile(string path, FileMode mode)
        {
            return new FileStream(Path.Combine(folder, path), mode);
        }
    }
}
