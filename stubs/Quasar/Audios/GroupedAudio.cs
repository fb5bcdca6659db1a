// Stand-in for the engine's sound that plays one effect of a group, picked at random (silent).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class GroupedAudio : Quasar.Audios.Audio
    {
        private readonly List<SoundEffect> effects = new List<SoundEffect>();
        private readonly Random random = new Random();

        public GroupedAudio()
        {
        }

        public void AddAudio(SoundEffect effect)
        {
            effects.Add(effect);
        }

        internal override SoundEffect NextEffect()
        {
            return effects.Count > 0 ? effects[random.Next(effects.Count)] : null;
        }
    }
}
