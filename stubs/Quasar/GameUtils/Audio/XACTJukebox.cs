// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Audio
{
    public class XACTJukebox
    {
        public static XACTJukebox Instance { get; }
        public float Volume { get; set; }
        public void StartSonglist(string name) { throw new NotImplementedException(); }
        public void Stop() { throw new NotImplementedException(); }
        public void UpdateVolume() { throw new NotImplementedException(); }
    }
}
