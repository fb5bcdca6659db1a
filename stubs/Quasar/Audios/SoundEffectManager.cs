// Stand-in for the engine's sound effect manager: a silent placeholder effect for any name. It is
// a real SoundEffect of 0.6 s of silence when the audio system can start (MonoGame needs an
// OpenAL device; ALSOFT_DRIVERS=null gives one on a machine without sound); else, as in tests,
// an effect object made without the audio system, whose Duration is zero.
using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Audio;
using Quasar.Textures;

namespace Quasar.Audios
{
    public static class SoundEffectManager
    {
        private const int SampleRate = 8000;
        private const float Seconds = 0.6f;

        private static readonly PlaceholderDictionary<SoundEffect> soundEffects = new PlaceholderDictionary<SoundEffect>(CreateSilent);
        private static bool audioAvailable = true;

        public static PlaceholderDictionary<SoundEffect> SoundEffects
        {
            get { return soundEffects; }
        }

        private static SoundEffect CreateSilent(string name)
        {
            SoundEffect effect = null;
            if (audioAvailable)
            {
                try
                {
                    // 16-bit mono samples, all zero.
                    effect = new SoundEffect(new byte[(int)(SampleRate * Seconds) * 2], SampleRate, AudioChannels.Mono);
                }
                catch (Exception)
                {
                    // Any failure here means there is no audio system; do not try again.
                    audioAvailable = false;
                }
            }

            if (effect == null)
            {
                effect = (SoundEffect)RuntimeHelpers.GetUninitializedObject(typeof(SoundEffect));
                // It holds no audio resource, so there is nothing to finalize.
                GC.SuppressFinalize(effect);
            }

            effect.Name = name;
            return effect;
        }
    }
}
