// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class GroupedAudio : Quasar.Audios.Audio
    {
        public GroupedAudio() { throw new NotImplementedException(); }
        public void AddAudio(SoundEffect effect) { throw new NotImplementedException(); }
    }
}
