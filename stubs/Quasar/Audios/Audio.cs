// Stand-in for the engine's sound: silent. It keeps the settings the game reads back, and reports
// each start to Started (for tests that follow what would be heard).
using System;
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class Audio : IDisposable
    {
        public bool Loop { get; set; }

        public static float MusicVolume { get; set; } = 1f;

        public float Pan { get; set; }

        public static float SoundVolume { get; set; } = 1f;

        public float Speed { get; set; } = 1f;

        public float Volume { get; set; } = 1f;

        /// <summary>Raised with the sound effect that would start playing.</summary>
        internal static event Action<SoundEffect> Started;

        public void Dispose()
        {
        }

        public void Start()
        {
            Start(0f);
        }

        /// <summary>Starts after a delay in seconds; being silent, it starts at once.</summary>
        public void Start(float delay)
        {
            SoundEffect effect = NextEffect();
            if (effect != null && Started != null)
            {
                Started(effect);
            }
        }

        /// <summary>The effect the next start plays.</summary>
        internal virtual SoundEffect NextEffect()
        {
            return null;
        }
    }
}
