// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class SimpleAudio : Quasar.Audios.Audio
    {
        public SimpleAudio(SoundEffect effect) { throw new NotImplementedException(); }
    }
}
