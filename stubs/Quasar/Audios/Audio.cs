// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Audios
{
    public class Audio : System.IDisposable
    {
        public bool Loop { get; set; }
        public static float MusicVolume { get; set; }
        public float Pan { get; set; }
        public static float SoundVolume { get; set; }
        public float Speed { get; set; }
        public float Volume { get; set; }
        public void Dispose() { throw new NotImplementedException(); }
        public void Start() { throw new NotImplementedException(); }
        public void Start(float volume) { throw new NotImplementedException(); }
    }
}
