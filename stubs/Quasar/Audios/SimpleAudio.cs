// Stand-in for the engine's sound of one effect (silent).
using Microsoft.Xna.Framework.Audio;

namespace Quasar.Audios
{
    public class SimpleAudio : Quasar.Audios.Audio
    {
        private readonly SoundEffect effect;

        public SimpleAudio(SoundEffect effect)
        {
            this.effect = effect;
        }

        internal override SoundEffect NextEffect()
        {
            return effect;
        }
    }
}
