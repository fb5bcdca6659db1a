// Stand-in for the engine's sound of one effect that several starts may overlap (silent, so the
// pool size changes nothing).
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class PooledAudio : Quasar.Audios.SimpleAudio
    {
        public PooledAudio(SoundEffect effect, int poolSize)
            : base(effect)
        {
        }
    }
}
