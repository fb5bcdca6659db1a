// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public static class SoundEffectManager
    {
        public static Dictionary<string, SoundEffect> SoundEffects { get; }
    }
}
