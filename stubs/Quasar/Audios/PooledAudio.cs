// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class PooledAudio : Quasar.Audios.Audio
    {
        public PooledAudio(SoundEffect effect, int poolSize) { throw new NotImplementedException(); }
    }
}
